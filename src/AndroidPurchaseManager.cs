/*
 * Lazily created singleton that connects the game to Android in-app billing. GetInstance builds a
 * persistent object carrying this component plus the billing manager and listener components, then
 * initializes billing. The billing layer reports back through the app* callbacks. purchaseProduct
 * remembers the object that started a purchase so success or cancel can be messaged back to it.
 * Success or refund adds or removes the coin amount tied to each known product id, and debugStr
 * accumulates a comma-separated trace of the callbacks.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class AndroidPurchaseManager : MonoBehaviour
{
    private static AndroidPurchaseManager Instance;

    /// <summary>
    /// Starts true, so purchases are attempted before the support callback arrives;
    /// appBillingSupported overwrites it.
    /// </summary>
    public bool isInAppBillingAvailable;

    private int isDebugChecked;

    /// <summary>
    /// Object that started the pending purchase; it receives purchaseCompleted or purchaseCanceled
    /// messages.
    /// </summary>
    private UnityEngine.GameObject purchaseTargetObject;

    private string debugStr;

    public AndroidPurchaseManager()
    {
        this.isInAppBillingAvailable = true;
        this.debugStr = "start";
    }

    private void init()
    {
        this.debugStr = this.debugStr + ", init";
        String text2 = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
        IABAndroid.init(text2);
    }

    public virtual void appBillingSupported(System.Boolean isBillingSupported)
    {
        this.debugStr = this.debugStr + ", billingSupported:" + isBillingSupported;
        this.isDebugChecked = 1;
        this.isInAppBillingAvailable = isBillingSupported;
        // When billing is supported, asks the billing layer to restore previous transactions.
        if (this.isInAppBillingAvailable)
        {
            IABAndroid.restoreTransactions();
        }
    }

    public virtual void purchaseProduct(String id, UnityEngine.GameObject targetObject)
    {
        // Reads the singleton's flag, not this instance's. Without billing, an alert is shown and
        // no target is stored.
        if (AndroidPurchaseManager.GetInstance().isInAppBillingAvailable)
        {
            this.purchaseTargetObject = targetObject;
            IABAndroid.purchaseProduct(id);
        }
        else
        {
            EtceteraAndroid.showAlert("In-App Billing", "Sorry, In-App Billing is not currently available on this device", "OK");
        }
    }

    public virtual void appPurchaseSuccess(String id)
    {
        this.debugStr = this.debugStr + ", purchaseSuccess:" + id;
        // Product ids map to fixed coin amounts, e.g. coinstack3 adds 60000; an unknown id grants
        // nothing but still notifies and clears the target.
        if (id == "com.renrorel.dunerider.coinstack1")
        {
            ShopCenter.DefaultCenter().addCoins(10000);
            EtceteraAndroid.showAlert("Congratulations", String.Concat("You have just purchased ", 10000, " Coins!"), "OK");
        }
        else if (id == "com.renrorel.dunerider.coinstack3")
        {
            ShopCenter.DefaultCenter().addCoins(60000);
            EtceteraAndroid.showAlert("Congratulations", String.Concat("You have just purchased ", 60000, " Coins!"), "OK");
        }
        else if (id == "com.renrorel.dunerider.coinstack4")
        {
            ShopCenter.DefaultCenter().addCoins(150000);
            EtceteraAndroid.showAlert("Congratulations", String.Concat("You have just purchased ", 150000, " Coins!"), "OK");
        }
        else if (id == "com.renrorel.dunerider.coinstack6")
        {
            ShopCenter.DefaultCenter().addCoins(400000);
            EtceteraAndroid.showAlert("Congratulations", String.Concat("You have just purchased ", 400000, " Coins!"), "OK");
        }
        // The target is cleared after every success, so a later callback cannot message a stale
        // object.
        if (this.purchaseTargetObject != null)
        {
            this.purchaseTargetObject.SendMessage("purchaseCompleted");
        }
        this.purchaseTargetObject = null;
    }

    public virtual void appPurchaseCancelled(String id)
    {
        this.debugStr = this.debugStr + ", purchaseCancelled:" + id;
        if (this.purchaseTargetObject != null)
        {
            this.purchaseTargetObject.SendMessage("purchaseCanceled");
        }
    }

    public virtual void appPurchaseRefunded(String id)
    {
        this.debugStr = this.debugStr + ", purchaseRefunded:" + id;
        // A refund removes the same amount the matching purchase granted, e.g. coinstack4 takes
        // back 150000 coins.
        if (id == "com.renrorel.dunerider.coinstack1")
        {
            ShopCenter.DefaultCenter().SpendCoins(10000);
            EtceteraAndroid.showAlert("Refund", "Your purchase of 10,000 Coins has been refunded.", "OK");
        }
        else if (id == "com.renrorel.dunerider.coinstack3")
        {
            ShopCenter.DefaultCenter().SpendCoins(60000);
            EtceteraAndroid.showAlert("Refund", "Your purchase of 60,000 Coins has been refunded.", "OK");
        }
        else if (id == "com.renrorel.dunerider.coinstack4")
        {
            ShopCenter.DefaultCenter().SpendCoins(150000);
            EtceteraAndroid.showAlert("Refund", "Your purchase of 150,000 Coins has been refunded.", "OK");
        }
        else if (id == "com.renrorel.dunerider.coinstack6")
        {
            ShopCenter.DefaultCenter().SpendCoins(400000);
            EtceteraAndroid.showAlert("Refund", "Your purchase of 400,000 Coins has been refunded.", "OK");
        }
    }

    public virtual void appPurchaseFailed(String id)
    {
        // Failures are only recorded in the trace; the purchase target is not notified.
        this.debugStr = this.debugStr + ", purchaseFailed:" + id;
    }

    public virtual void appTransactionsRestored()
    {
        this.debugStr = this.debugStr + ", transactionsRestored";
    }

    public virtual void appTransactionsRestoreFailed(String error)
    {
        this.debugStr = this.debugStr + ", transactionsRestoreFailed:" + error;
    }

    public static AndroidPurchaseManager GetInstance()
    {
        if (AndroidPurchaseManager.Instance == null)
        {
            // The billing manager and listener are attached to the same persistent object, and
            // init runs once, on first access.
            UnityEngine.GameObject gameObject = new UnityEngine.GameObject("AndroidPurchaseManager");
            AndroidPurchaseManager.Instance = (AndroidPurchaseManager)gameObject.AddComponent(typeof(AndroidPurchaseManager));
            gameObject.AddComponent(typeof(IABAndroidManager));
            gameObject.AddComponent(typeof(IABAndroidEventListener));
            AndroidPurchaseManager.Instance.init();
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
        }
        return AndroidPurchaseManager.Instance;
    }

    public virtual void OnApplicationPause(System.Boolean isPause)
    {
        if (isPause)
        {
        }
    }
}
