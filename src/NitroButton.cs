/*
 * A button that fires a nitro boost from the count held in ScoreManagement. A tap with nitros left
 * spends one through useNOS, posts OnNitroStart with nitroTime as text and refreshes the count
 * display. Further taps are ignored until unuse runs nitroTime seconds later.
 */
using UnityEngine;

[System.Serializable]
public class NitroButton : RollOverButton{

	public TextDisplay nitroDisplay;
	
	private bool isUsed=false;
	
		private float nitroTime=1.5f;
	public ScoreManagement scoreManagement;
	
	
	// Use this for initialization
	public override void Start () {
		updateNitroDisplay();
		base.Start();
	}
	
	public override void doAction(){
		if(!isUsed){
			if(scoreManagement.nitros>0){
				base.doAction();
				InterfaceSounds.DefaultCenter().playSmallClick();
				isUsed=true;
				startNitro();
			}
			else{
				Invoke("unuse",1f);
			}
		}
	}
	
	public virtual void startNitro(){
		scoreManagement.useNOS();
		NotificationCenter.DefaultCenter().PostNotification(this.gameObject,"OnNitroStart",""+nitroTime);
		Invoke("unuse",nitroTime);
		updateNitroDisplay();
	}
	
	public virtual void updateNitroDisplay(){
		int nitroCount=scoreManagement.nitros;
		nitroDisplay.DrawText("a"+nitroCount);
	}
	
	public virtual void unuse(){
		isUsed=false;
	}
	
			public override void Main(){}
}
