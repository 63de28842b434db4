using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class NotificationCenter : MonoBehaviour
{
	// Static singleton property
	private static NotificationCenter defaultCenter;

	// One HashArray of observer GameObjects per notification name.
	private Hashtable notifications = new Hashtable();
	
	
	/// <summary>
	/// Creates the host object on first use. Like the update center, it is not marked
	/// DontDestroyOnLoad, so it and its observers end with the scene.
	/// </summary>
	public static NotificationCenter DefaultCenter ()
	{
		if (!NotificationCenter.defaultCenter) {
			GameObject go = new GameObject ("Default Notification Center");
			defaultCenter = (NotificationCenter)go.AddComponent (typeof(NotificationCenter));
		}	
		
		return defaultCenter;
	}


	public virtual void AddObserver (GameObject observer, string name)
	{
		HashArray observers = notifications [name] as HashArray;
		if (observers == null) {
			observers = new HashArray ();
			notifications [name] = observers;
		}
		// An observer is listed once per name, so a second registration gets no second call.
		if (!observers.Contains (observer))
			observers.Add (observer);
	}
	
	
	public virtual void RemoveObserver (GameObject observer, string name)
	{
		HashArray observers = notifications [name] as HashArray;
		if (observers != null)
			observers.Remove (observer);
	}


	public virtual void PostNotification (GameObject sender, string name)
	{
		Post (new Notification (sender, name));
	}
	
	
	public virtual void PostNotification (GameObject sender, string name, string data)
	{
		Post (new Notification (sender, name, data));
	}
	
	
	private void Post (Notification notification)
	{
		HashArray observers = notifications [notification.name] as HashArray;
		if (observers == null)
			return;
		// The observers are copied first, so a receiver may add or remove observers during the post.
		ArrayList copy = new ArrayList ();
		for (int i=0; i < observers.length; i++)
			copy.Add (observers.Get (i));
		foreach (object o in copy) {
			GameObject observer = o as GameObject;
			// Destroyed observers compare equal to null under Unity's operator; they are dropped.
			// A receiver method without a parameter is called without the notification.
			if (observer != null)
				observer.SendMessage (notification.name, notification, SendMessageOptions.DontRequireReceiver);
			else
				observers.Remove (o);
		}
	}
}
