/*
 * A coin-bought add-on button that counts purchases in PlayerPrefs under addReference. checkLimit
 * runs at Start and again half a second after each purchase; it disables the button once the count
 * reaches limit, and otherwise restores the caption and clears isUsed so the item can be bought
 * again.
 */
using UnityEngine;

[System.Serializable]
public class AddItemButton : BuyItemButton{
	public string addReference="extranitros";
	public int limit=1;
	public bool buttonEnabled=true;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		checkLimit();
	}
	
	public virtual void checkLimit(){
		int currentTotal=PlayerPrefs.GetInt(addReference,0);
		if(currentTotal>=limit){
			disableButton();
		}
		else{
			displayText.DrawText(copyText);
			isUsed=false;
		}
		
	}
	
	public override void doAction(){
		
		// Once disableButton has run, taps stop here and never reach the base purchase.
		if(buttonEnabled){
			displayText.DrawText("<");
			base.doAction();
		}
	}
	
	public virtual void disableButton(){
		displayText.DrawText("?");
		buttonEnabled=false;
	}
	
	public override void itemPurchased(){
		// add to the stored amount

		int currentTotal=PlayerPrefs.GetInt(addReference,0);
		// The count is raised before base.itemPurchased, so anything that redraws on
		// redrawWithNewParams reads the new count.
		currentTotal++;
		PlayerPrefs.SetInt(addReference,currentTotal);
		
		base.itemPurchased();
		Invoke("checkLimit",0.5f);
		
		
	}
	
	public override void updateCoinDisplay( int cost){
		if(costDisplay!=null){
			costDisplay.DrawText(cost.ToString("n0"));
		}
	}
	
			public override void Main(){}
}
