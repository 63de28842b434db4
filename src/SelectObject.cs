/*
 * A button that stores objectId under prefId in PlayerPrefs and queues destinationScene. isUsed is
 * set on the first tap and never cleared here, so later taps do nothing.
 */
using UnityEngine;

[System.Serializable]
public class SelectObject : DynamicTextRolloverButton{
	public string destinationScene="navigation";
	
	public string objectId="buggy_1";
	public string prefId="selectedBuggy";
	
	private bool isUsed=false;
	
	

	public override void doAction(){
		if(!isUsed){
			base.doAction();
			isUsed=true;
			GoScene();
		}
	}
	
	public virtual void GoScene(){
		InterfaceSounds.DefaultCenter().playSmallClick();
		
		PlayerPrefs.SetString(prefId,objectId);
		SceneHopper.DefaultCenter().QueueNextScene(destinationScene);
	}
	
	public virtual void Update(){}
	
			public override void Main(){}
}
