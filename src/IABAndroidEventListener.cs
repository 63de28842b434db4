/*
 * Passes each in-app billing event the billing manager raises to the matching method of the
 * AndroidPurchaseManager on this object, with one handler per event. The handlers are attached to
 * the manager's static events in OnEnable and detached in OnDisable, so the listener hears events
 * only while it is enabled. Each handler adds nothing of its own: it passes its single argument,
 * or none, straight on.
 */
using System;
using UnityEngine;

/// <summary>
/// Sits beside the billing manager and hands each outcome it reports to the
/// AndroidPurchaseManager on the same object.
/// </summary>
[Serializable]
public class IABAndroidEventListener : MonoBehaviour
{
	public virtual void OnEnable ()
	{
		IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
		IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailedEvent;
	}
	
	
	/// <summary>
	/// Detaching is needed because a static event keeps a reference to this instance. Without it, a
	/// disabled or destroyed listener would still be called.
	/// </summary>
	public virtual void OnDisable ()
	{
		IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
		IABAndroidManager.purchaseRefundedEvent -= purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent -= transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent -= transactionRestoreFailedEvent;
	}
	
	
	/// <summary>
	/// The manager is looked up again on every event rather than kept, so an AndroidPurchaseManager
	/// must sit on this same object whenever an event arrives.
	/// </summary>
	private AndroidPurchaseManager purchaseManager ()
	{
		return (AndroidPurchaseManager)GetComponent (typeof(AndroidPurchaseManager));
	}
	
	
	public virtual void billingSupportedEvent (bool isSupported)
	{
		purchaseManager ().appBillingSupported (isSupported);
	}
	
	public virtual void purchaseSucceededEvent (string productId)
	{
		purchaseManager ().appPurchaseSuccess (productId);
	}
	
	public virtual void purchaseCancelledEvent (string productId)
	{
		purchaseManager ().appPurchaseCancelled (productId);
	}
	
	public virtual void purchaseRefundedEvent (string productId)
	{
		purchaseManager ().appPurchaseRefunded (productId);
	}
	
	public virtual void purchaseFailedEvent (string productId)
	{
		purchaseManager ().appPurchaseFailed (productId);
	}
	
	public virtual void transactionsRestoredEvent ()
	{
		purchaseManager ().appTransactionsRestored ();
	}
	
	public virtual void transactionRestoreFailedEvent (string error)
	{
		purchaseManager ().appTransactionsRestoreFailed (error);
	}
}
