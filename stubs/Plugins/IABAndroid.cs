// Stand-in for IABAndroid (the Android in-app billing plug-in's calls): billing is reported supported (a setting a
// test may change), a restore brings nothing and every purchase goes unpaid (cancelled). Only a test's own call of
// the simulate methods makes a purchase succeed, fail or be refunded.
using UnityEngine;

public static class IABAndroid
{
    // Stand-in setting: what init reports.
    public static bool billingSupported = true;

    // Stand-in record: the key passed to init.
    public static string publicKey;

    public static void init(string publicKey)
    {
        IABAndroid.publicKey = publicKey;
        IABAndroidManager.RaiseBillingSupported(billingSupported);
    }

    public static void restoreTransactions()
    {
        IABAndroidManager.RaiseTransactionsRestored();
    }

    public static void purchaseProduct(string productId)
    {
        Debug.Log("IABAndroid.purchaseProduct " + productId + ": not paid, cancelled");
        IABAndroidManager.RaisePurchaseCancelled(productId);
    }

    // Stand-in only: a test's own call.
    public static void simulatePurchaseSucceeded(string productId)
    {
        IABAndroidManager.RaisePurchaseSucceeded(productId);
    }

    // Stand-in only: a test's own call.
    public static void simulatePurchaseFailed(string productId)
    {
        IABAndroidManager.RaisePurchaseFailed(productId);
    }

    // Stand-in only: a test's own call.
    public static void simulatePurchaseRefunded(string productId)
    {
        IABAndroidManager.RaisePurchaseRefunded(productId);
    }
}
