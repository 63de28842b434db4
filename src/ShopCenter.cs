/*
 * Runs the coin shop. A lazily created singleton holds a table of store items keyed by id, the
 * coin balance in PlayerPrefs under _localCoinBank, and a PlayerPrefs unlock flag for each item. A
 * coin purchase goes from PurchaseItemWithCoins to purchaseRequest, which asks for confirmation at
 * 500 coins or more, and then to ConfirmPurchase, which deducts the price, unlocks the item and
 * notifies listeners. responseTarget is the object that started the latest purchase and receives
 * SendMessage callbacks: purchaseCompleted, purchaseCanceled, itemPurchased and cancelAction.
 * Real-money purchases are passed to AndroidPurchaseManager, and StoreKit product data is
 * collected into purchaseInfo for price display.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class ShopCenter : MonoBehaviour
{
 public ShopCenter()
    {
        // The tables are created here so that store and purchaseInfo exist before initStore fills
        // the store.
        store = new Hashtable();
				purchaseInfo = new Hashtable();
    }

    /// <summary>
    /// Unity's bool test on this field treats a destroyed component as missing, so DefaultCenter
    /// rebuilds the shop in that case.
    /// </summary>
    static private ShopCenter defaultCenter ;

    public ShopListener listener ;



    public EtceteraAndroidEventListener etceteraAndroidEventListener;

    /// <summary>
    /// Maps each item id string to its StoreItem.
    /// </summary>
    public Hashtable store;
    /// <summary>
    /// Maps a product identifier to its StoreKitProduct. updateProduct fills it and requestProducts
    /// clears it.
    /// </summary>
    public Hashtable purchaseInfo;
    /// <summary>
    /// Every purchase callback sends its message here, so this must be set before any callback
    /// arrives. A later purchase replaces it.
    /// </summary>
    public GameObject responseTarget ;
    /// <summary>
    /// Holds the item awaiting confirmation. purchaseRequest sets it and ConfirmPurchase reads it.
    /// </summary>
    public StoreItem selectedItem;

    public MoneySoundBoard moneySounds ;



    public static ShopCenter DefaultCenter()
    {
              if (!defaultCenter)
        {
   			GameObject newCenter = new GameObject("Shop Center");
            defaultCenter = newCenter.AddComponent(typeof(ShopCenter)) as ShopCenter;
			// The event listener is added to the same GameObject, so it shares the shop's
			// lifetime.
			defaultCenter.etceteraAndroidEventListener = newCenter.AddComponent(typeof(EtceteraAndroidEventListener)) as EtceteraAndroidEventListener;
		 	// initStore must run only once per instance. Hashtable.Add throws ArgumentException on
		 	// a duplicate id, so a second call would fail at the first item.
		 	defaultCenter.initStore();


        }

        return defaultCenter;
    }

    public virtual void initStore()
    {


		// The MoneySounds prefab supplies moneySounds, which addCoins and ConfirmPurchase call
		// without a null check.
		GameObject audioBoardObject = GameObject.Instantiate(Resources.Load("MoneySounds"), 
            new Vector3(0,0,0), Quaternion.identity) as GameObject;
        moneySounds = audioBoardObject.GetComponent(typeof(MoneySoundBoard)) as MoneySoundBoard;

        // Each block below sets an id, a coin price, a tier price and a name, calls syncSettings,
        // then adds the item under its id. Items with oneHit set false can be bought again and
        // again, because unlockItem never marks them and isAlreadyUnlocked always reports them
        // unlocked.
        StoreItem item = null;

        item = new StoreItem();
        item.id = "buy_buggy_1";
        item.pointPrice = 0;
        item.tierPrice = 0;
        item.descriptionName = "Light Buggy";
        item.syncSettings();
        store.Add(item.id, item);

        item = new StoreItem();
        item.id = "buy_buggy_2";
        item.pointPrice = 5500;
        item.tierPrice = 1;
        item.descriptionName = "Dune Jumper";
        item.syncSettings();
        store.Add(item.id, item);

        item = new StoreItem();
        item.id = "buy_buggy_3";
        item.pointPrice = 20000;
        item.tierPrice = 1;
        item.descriptionName = "Fast Buggy";
        item.syncSettings();
        store.Add(item.id, item);

        item = new StoreItem();
        item.id = "buy_buggy_4";
        item.pointPrice = 75000;
        item.tierPrice = 1;
        item.descriptionName = "Speedy Racer";
        item.syncSettings();
        store.Add(item.id, item);

        item = new StoreItem();
        item.id = "buy_buggy_5";
        item.pointPrice = 150000;
        item.tierPrice = 1;
        item.descriptionName = "Monster Truck";
        item.syncSettings();
        store.Add(item.id, item);
		
		item = new StoreItem();
        item.id = "buy_buggy_6";
        item.pointPrice = 3000;
        item.tierPrice = 1;
        item.descriptionName = "jelly car";
        item.syncSettings();
        store.Add(item.id, item);
		
		item = new StoreItem();
        item.id = "buy_buggy_7";
        item.pointPrice = 9000;
        item.tierPrice = 1;
        item.descriptionName = "Geek car";
        item.syncSettings();
        store.Add(item.id, item);
		
		item = new StoreItem();
        item.id = "buy_buggy_8";
        item.pointPrice = 1000;
        item.tierPrice = 1;
        item.descriptionName = "School bus";
        item.syncSettings();
        store.Add(item.id, item);
		
		item = new StoreItem();
        item.id = "buy_buggy_9";
        item.pointPrice = 1000;
        item.tierPrice = 1;
        item.descriptionName = "london bus";
        item.syncSettings();
        store.Add(item.id, item);
		
		item = new StoreItem();
        item.id = "buy_buggy_10";
        item.pointPrice = 200000;
        item.tierPrice = 1;
        item.descriptionName = "jet car";
        item.syncSettings();
        store.Add(item.id, item);

		

        item = new StoreItem();
        item.id = "hire_buggy_2";
        item.pointPrice = 100;
        item.tierPrice = 0;
        item.descriptionName = "Dune Jumper";
        item.oneHit = false;
        item.syncSettings();
        store.Add(item.id, item);

        item = new StoreItem();
        item.id = "hire_buggy_3";
        item.pointPrice = 500;
        item.tierPrice = 1;
        item.descriptionName = "Fast Buggy";
        item.oneHit = false;
        item.syncSettings();
        store.Add(item.id, item);

        item = new StoreItem();
        item.id = "buy_stage_2";
        item.pointPrice = 2500;
        item.tierPrice = 1;
        item.descriptionName = "Zone 2";
        item.syncSettings();
        store.Add(item.id, item);

        item = new StoreItem();
        item.id = "buy_stage_3";
        item.pointPrice = 7500;
        item.tierPrice = 1;
        item.descriptionName = "Zone 3";
        item.syncSettings();
        store.Add(item.id, item);

        item = new StoreItem();
        item.id = "buy_stage_4";
        item.pointPrice = 15000;
        item.tierPrice = 1;
        item.descriptionName = "Zone 4";
        item.syncSettings();
        store.Add(item.id, item);

        item = new StoreItem();
        item.id = "buy_stage_5";
        item.pointPrice = 30000;
        item.tierPrice = 1;
        item.descriptionName = "Zone 5";
        item.syncSettings();
        store.Add(item.id, item);

        item = new StoreItem();
        item.id = "buy_stage_6";
        item.pointPrice = 60000;
        item.tierPrice = 1;
        item.descriptionName = "Zone 6";
        item.syncSettings();
        store.Add(item.id, item);



        item = new StoreItem();
        item.id = "buy_nitro";
        item.pointPrice = 5;
        item.tierPrice = 1;
        item.oneHit = false;
        item.descriptionName = "Nitro";
        item.syncSettings();
        store.Add(item.id, item);


        item = new StoreItem();
        item.id = "buy_fuel";
        item.pointPrice = 20;
        item.tierPrice = 1;
        item.oneHit = false;
        item.descriptionName = "Fuel";
        item.syncSettings();
        store.Add(item.id, item);

        item = new StoreItem();
        item.id = "buy_multiplier";
        item.pointPrice = 50;
        item.tierPrice = 1;
        item.oneHit = false;
        item.descriptionName = "Multiplier";
        item.syncSettings();
        store.Add(item.id, item);
    }

    /// <summary>
    /// Remembers target for the later callbacks, then hands the product id and the target to
    /// AndroidPurchaseManager.
    /// </summary>
    public virtual void makeInAppPurchase(string id, GameObject target)
    {
        responseTarget = target;

        AndroidPurchaseManager.GetInstance().purchaseProduct(id, target);

    }


    public virtual void appPurchaseSuccess(Hashtable hash)
    {
        // Both success handlers send only purchaseCompleted, with no purchase details.
        responseTarget.SendMessage("purchaseCompleted");
    }


    public virtual void appAndroidPurchaseSuccess()
    {
        responseTarget.SendMessage("purchaseCompleted");
    }
    /// <summary>
    /// A failure shows an alert with the error, then sends purchaseCanceled, the same message a
    /// user cancel sends.
    /// </summary>
    public virtual void appPurchaseFailed(string error)
    {
        Debug.Log("appPurchaseFailed - error:" + error);

        EtceteraAndroid.showAlert("Purchase failed", error, "OK");

        responseTarget.SendMessage("purchaseCanceled");
    }


    public virtual void appPurchaseCanceled(string error)
    {
        Debug.Log("appPurchaseCanceled - error:" + error);

        responseTarget.SendMessage("purchaseCanceled");
    }




    /// <summary>
    /// The balance is 0 when the key has never been written.
    /// </summary>
    public virtual int currentCoins() {  return PlayerPrefs.GetInt("_localCoinBank",0);     }

    public virtual void addCoins(int tot)
    {

        // A positive amount plays the big gain sound. Zero or a negative amount, which lowers the
        // balance, plays the smaller one. For example, addCoins(5000) on a balance of 1200 plays
        // the big sound and stores 6200.
        if (tot > 0)
        {
            moneySounds.playBigGainSound();
        }
        else moneySounds.playGainSound();


        Debug.Log("add coins " + tot);
        int coins = currentCoins();
        coins+=tot;
        PlayerPrefs.SetInt("_localCoinBank", coins);

        // Posted after the write, so listeners that read currentCoins see the new total.
        NotificationCenter.DefaultCenter().PostNotification(this.gameObject, "OnUpdateCoinDisplay");


    }

    public virtual void PurchaseItemWithCoins(string item, GameObject target)
    {
        responseTarget = target;

            // An unknown id does nothing: no alert and no message to target. For example, with
            // 3000 coins, buy_stage_2 at 2500 goes on to purchaseRequest, while buy_stage_3 at
            // 7500 goes to notEnoughCoins.
            if (store.Contains(item))
        {
            StoreItem sItem = store[item] as StoreItem;
            Debug.Log("store item " + sItem);
            int points = currentCoins();

            if (points >= sItem.pointPrice)
            {
                purchaseRequest(sItem);
            }
            else
            {
                notEnoughCoins(sItem);
            }
        }
    }


    /// <summary>
    /// Shows a two-button alert. Its text does not depend on storeItem.
    /// </summary>
    public virtual void notEnoughCoins(StoreItem storeItem)
    {
        string alertMessage = "You need more Coins. Would you like to buy some more now?";

        EtceteraAndroid.showAlert(
            "Not Enough Coins",
            alertMessage,
            "No Thanks",
            "Yes Please");
    }

    public virtual void purchaseRequest(StoreItem storeItem)
    {
        selectedItem = storeItem;

        // Prices of 500 or more ask for confirmation first and leave selectedItem set for a later
        // ConfirmPurchase. Cheaper items, such as buy_nitro at 5, go straight to ConfirmPurchase.
        if (storeItem.pointPrice >= 500)
        {
            string alertMessage = "You are about use " + storeItem.pointPrice + " coins to unlock this. Would you like to proceed?";

            EtceteraAndroid.showAlert(
                "Purchase Item",
                alertMessage,
                "Cancel",
                "Confirm");
        }
        else ConfirmPurchase();
    }

    /// <summary>
    /// Depends on selectedItem and responseTarget from an earlier purchaseRequest. For example,
    /// 8000 coins and buy_stage_3 at 7500 leave 500.
    /// </summary>
    public virtual void ConfirmPurchase()
    {

        moneySounds.playSpendSound();

        int coins = currentCoins() ;
        coins-=selectedItem.pointPrice;

        // The item is unlocked before the new balance is written. For repeatable items unlockItem
        // changes nothing.
        unlockItem(selectedItem.id);

        PlayerPrefs.SetInt("_localCoinBank", coins);

        // let listeners know the point total has changed
        NotificationCenter.DefaultCenter().PostNotification(this.gameObject, "OnUpdateCoinDisplay");

        // DontRequireReceiver lets a target without an itemPurchased method ignore the message.
        responseTarget.SendMessage("itemPurchased",SendMessageOptions.DontRequireReceiver);

    }

    /// <summary>
    /// Plays no sound, posts no display update and does not check the balance. For example, 100
    /// coins minus 250 stores -150.
    /// </summary>
    public virtual void SpendCoins(int amount)
    {
        int coins = currentCoins();
        coins -= amount;
        PlayerPrefs.SetInt("_localCoinBank", coins);
    }

    public virtual void cancelPurchase()
    {
        responseTarget.SendMessage("cancelAction",SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Goes to the coin-buying scene by way of SceneHopper's loading scene.
    /// </summary>
    public virtual void yesPlease()
    {
        string nextScene = "DuneRiderBuyCoins";
        SceneHopper.DefaultCenter().QueueNextScene(nextScene);
    }

    public virtual void noThanks()
    {
        responseTarget.SendMessage("cancelAction",SendMessageOptions.DontRequireReceiver);
    }

    public virtual bool isAlreadyUnlocked(string item)
    {
        // Unknown ids and repeatable items both return true. Only a oneHit item reads its
        // PlayerPrefs flag, and any stored value other than "false" counts as unlocked.
        bool ret = true;
        if (store.Contains(item))
        {
            StoreItem sItem = store[item] as StoreItem;
            if (sItem.oneHit == true)
            {
                int unlocked = 0;
                if (PlayerPrefs.GetString(sItem.id + "_isUnlocked", "false") == "false") unlocked = 0;
                else unlocked = 1;

                ret = (unlocked == 1) ? true : false;
            }
            else
            {
                ret = true;
            }
            
            
        }

        return ret;
    }

    public virtual int getPrice(string item)
    {

        // An unknown id gives a price of 0.
        if (store.Contains(item))
        {
            StoreItem sItem = store[item] as StoreItem;
            return (sItem.pointPrice);
        }
        else return 0;

    }

    public virtual void unlockItem(string item)
    {

        if (store.Contains(item))
        {
            StoreItem sItem = store[item] as StoreItem;
            // Only oneHit items are marked. The flag is stored as "<id>_isUnlocked" = "true",
            // which isAlreadyUnlocked reads back.
            if (sItem.oneHit == true)
            {
                sItem.isUnlocked = true;
                PlayerPrefs.SetString(sItem.id + "_isUnlocked", "true");
            }
        }
    }


    public virtual void requestProducts()
    {
        // Clears the cached product info, then requests five product ids in one comma-separated
        // string.
        purchaseInfo.Clear();
        string strProducts = String.Empty;
        strProducts += "com.renrorel.dunerider.coinstack1,";
        strProducts += "com.renrorel.dunerider.coinstack2,";
        strProducts += "com.renrorel.dunerider.coinstack3,";
        strProducts += "com.renrorel.dunerider.coinstack4,";
        strProducts += "com.renrorel.dunerider.coinstack6";

        StoreKitBinding.requestProductData(strProducts);
    }

    public virtual void updateProduct(StoreKitProduct product)
    {
        // Hashtable.Add throws on a repeated identifier, so each product can be stored only once
        // between requestProducts calls.
        purchaseInfo.Add(product.productIdentifier, product);

    }

    public virtual string requestPrice(string id)
    {
        // Returns the currency symbol joined to the price, or an empty string until that product
        // has been stored.
        if (purchaseInfo.Contains(id))
        {
            StoreKitProduct prod = purchaseInfo[id] as StoreKitProduct;

            return prod.currencySymbol + prod.price;

        }
        else return string.Empty;

    }

}
