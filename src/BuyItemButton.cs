/*
 * A button that buys purchaseType+purchaseID with in-game coins. Start shows the ShopCenter price
 * for that key. doAction checks isUsed before handing the purchase and this object to ShopCenter,
 * and cancelAction restores the caption for another try. itemPurchased posts redrawWithNewParams;
 * for a hire it also stores purchaseID under prefId and queues destinationScene.
 */
using UnityEngine;

[System.Serializable]
public class BuyItemButton : DynamicTextRolloverButton{

	public string purchaseType="hire_";
	public string purchaseID="buggy_1";
	public string prefId="selectedBuggy";
	public TextDisplay costDisplay;
	
	
	public string destinationScene="DuneRiderSelectStage";
	
	protected bool isUsed=false;

	// Use this for initialization
	public override void Start () {
		base.Start();
		// The price lookup and the purchase use the same joined key, for example "hire_" +
		// "buggy_1" = "hire_buggy_1".
		int currentPrice=ShopCenter.DefaultCenter().getPrice(purchaseType+purchaseID);
		updateCoinDisplay(currentPrice);
	}
	
	public override void doAction(){
		if(!isUsed){
			
			InterfaceSounds.DefaultCenter().playSmallClick();
			base.doAction();
			isUsed=true;
			BuyObject();
		}
	}
	
	public virtual void BuyObject(){
		displayText.DrawText("<");
		ShopCenter.DefaultCenter().PurchaseItemWithCoins(purchaseType+purchaseID,this.gameObject);
		
	}
	
	public virtual void cancelAction(){
		displayText.DrawText(copyText);
		isUsed=false;
	}
	
	public virtual void itemPurchased(){
		NotificationCenter.DefaultCenter().PostNotification(this.gameObject,"redrawWithNewParams");
		// A hire is not kept, so the hired item is taken for this run at once.
		if(purchaseType=="hire_") GoScene();
	}
	
	public virtual void GoScene(){
		PlayerPrefs.SetString(prefId,purchaseID);
		
		SceneHopper.DefaultCenter().QueueNextScene(destinationScene);
	}
	
	public virtual void updateCoinDisplay( int cost){
		if(costDisplay!=null){
			costDisplay.DrawText(cost.ToString("n0"));
		}
	}
	
			public override void Main(){}
}
