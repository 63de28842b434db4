using System;
using UnityEngine;

/// <summary>
/// Answers the alerts the scripts show: a pressed button is sent to this object as the method
/// it stands for. Other buttons only close their alert.
/// </summary>
[Serializable]
public class EtceteraAndroidEventListener : MonoBehaviour
{
	public virtual void OnEnable ()
	{
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
	}
	
	
	public virtual void OnDisable ()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}
	
	
	public virtual void alertButtonClickedEvent (string buttonText)
	{
		string method = null;
		switch (buttonText) {
		// ShopCenter's alerts
		case "Confirm":
			method = "ConfirmPurchase";
			break;
		case "Cancel":
			method = "cancelPurchase";
			break;
		case "Yes Please":
			method = "yesPlease";
			break;
		case "No Thanks":
			method = "noThanks";
			break;
		// ResetSceneButton's alert
		case "Exit Game":
			method = "confirmExit";
			break;
		case "Resume":
			method = "onlyCancel";
			break;
		}
		if (method != null)
			gameObject.SendMessage (method, SendMessageOptions.DontRequireReceiver);
	}
}
