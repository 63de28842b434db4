/*
 * A button that starts an in-app purchase of purchaseId through ShopCenter and waits for the
 * result. doAction sets isUsed, so repeat taps are ignored until purchaseCompleted or
 * purchaseCanceled schedules nowAvailable, which restores the caption. drawLoadPrice polls
 * ShopCenter for the price string and animates dots in priceDisplay while that string is empty.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BuyCoinsButton : DynamicTextRolloverButton{
	
	public int coinValue=10000;
	public string storeId="10,000 coins";
	public TextDisplay costDisplay;
	public TextDisplay priceDisplay;
	
	private bool isUsed=false;
	private int loadDisplay=0;
	private String displayPrice="";
	public String purchaseId="com.renrorel.dunerider.coinstack1";
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		updateCoinDisplay(coinValue);
		
		// Shifts the caption 0.35 world units down from wherever the base Start left it.
		float newy=displayText.transform.position.y-0.35f;
		
		Vector3 currentPos=displayText.transform.position;
		currentPos.y=newy;
		displayText.transform.position=currentPos;
		
	}
	
	public override void doAction(){
		if(!isUsed){
			InterfaceSounds.DefaultCenter().playSmallClick();
			base.doAction();
			isUsed=true;
			BuyCoins();
		}
	}
	
	public virtual void BuyCoins(){
		displayText.DrawText("<");
		ShopCenter.DefaultCenter().makeInAppPurchase(purchaseId,this.gameObject);
	}
	
	public virtual void nowAvailable(){
		displayText.DrawText(copyText);
		isUsed=false;
	}
	
	public virtual void purchaseCompleted(){
		Invoke("nowAvailable",0.5f);
	}
	
	public virtual void purchaseCanceled(){
		Invoke("nowAvailable",0.5f);
	}
	
	public virtual void itemPurchased(){
	}
	
	public virtual void drawLoadPrice(){
		String requestResult=ShopCenter.DefaultCenter().requestPrice(purchaseId);
		
		if(requestResult==string.Empty){
			// loadDisplay cycles 1, 2, 3, 0, so the dots grow and then blank. The method
			// reschedules itself every 0.3 s until a non-empty price arrives.
			loadDisplay++;
			if(loadDisplay>3){
				loadDisplay=0;
			}
			
			if(loadDisplay==0){
				priceDisplay.DrawText(string.Empty);
			}
			else if(loadDisplay==1){
				priceDisplay.DrawText(".");
			}
			else if(loadDisplay==2){
				priceDisplay.DrawText("...");
			}
			else if(loadDisplay==3){
				priceDisplay.DrawText(".....");
			}
			
			
			Invoke("drawLoadPrice",0.3f);
		}
		else{
			
			priceDisplay.DrawText(requestResult);
		}
		
	}
	
	public virtual void updateCoinDisplay( int cost){
		if(costDisplay!=null){
			costDisplay.DrawText(cost.ToString("n0"));
		}
	}
	
			public override void Main(){}
}
