// Stand-in for IABAndroidManager (the Android billing plug-in's receiver): static events that report each billing
// outcome to whoever listens.
using System;
using UnityEngine;

/// <summary>
/// In this stub nothing from the device reaches these events: they fire only when a Raise method is
/// called, as IABAndroid's calls do here. The plug-in's manager raises them from the store's native
/// callbacks.
/// </summary>
public class IABAndroidManager : MonoBehaviour
{
    public static event Action<bool> billingSupportedEvent;
    public static event Action<string> purchaseSucceededEvent;
    public static event Action<string> purchaseCancelledEvent;
    public static event Action<string> purchaseRefundedEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action transactionsRestoredEvent;
    public static event Action<string> transactionRestoreFailedEvent;

    internal static void RaiseBillingSupported(bool supported)
    {
        if (billingSupportedEvent != null)
        {
            billingSupportedEvent(supported);
        }
    }

    internal static void RaisePurchaseSucceeded(string productId)
    {
        if (purchaseSucceededEvent != null)
        {
            purchaseSucceededEvent(productId);
        }
    }

    internal static void RaisePurchaseCancelled(string productId)
    {
        if (purchaseCancelledEvent != null)
        {
            purchaseCancelledEvent(productId);
        }
    }

    internal static void RaisePurchaseRefunded(string productId)
    {
        if (purchaseRefundedEvent != null)
        {
            purchaseRefundedEvent(productId);
        }
    }

    internal static void RaisePurchaseFailed(string productId)
    {
        if (purchaseFailedEvent != null)
        {
            purchaseFailedEvent(productId);
        }
    }

    internal static void RaiseTransactionsRestored()
    {
        if (transactionsRestoredEvent != null)
        {
            transactionsRestoredEvent();
        }
    }

    internal static void RaiseTransactionRestoreFailed(string error)
    {
        if (transactionRestoreFailedEvent != null)
        {
            transactionRestoreFailedEvent(error);
        }
    }
}
