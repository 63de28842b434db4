/*
 * An in-game exit button that plays a click and opens a native Android alert offering Resume or
 * Exit Game. confirmExit posts OnGameOver to end the run, and onlyCancel does nothing. setOn and
 * setOff draw onText or offText before the base state change.
 */
using UnityEngine;

[System.Serializable]
public class ResetSceneButton : StandardButton {
	public string offText="0";
	public string onText="a";
	public TextDisplay displayText;
		
	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	public override void doAction(){
		base.doAction();
		InterfaceSounds.DefaultCenter().playSmallClick();
		EtceteraAndroid.showAlert("Exit Game", "Are you sure you want to return to the menu?\nAdded POWER UPS will be lost", "Resume", "Exit Game");
	
	
	}
	
	
	
	public virtual void confirmExit(){
		NotificationCenter.DefaultCenter().PostNotification(this.gameObject,"OnGameOver");
	}
	
	public virtual void onlyCancel(){
		
	}
	
	public override void setOn(){
		displayText.DrawText(onText);
		base.setOn();
	}
	
	public override void setOff(){
		displayText.DrawText(offText);
		
		base.setOff();
	}
	
			public override void Main(){}
}
