/*
 * Lets GameObjects register for forwarded per-frame calls. A singleton component keeps three
 * HashArray lists, and in Unity's FixedUpdate, Update and LateUpdate it sends performFixedUpdate,
 * performUpdate and performLateUpdate to each listed object. Objects join and leave a list through
 * the matching add and remove methods. Because SendMessage uses DontRequireReceiver, an object
 * without the method is skipped silently.
 */
using System;
using UnityEngine;

[Serializable]
public class UpdateCenter : MonoBehaviour
{
	// Static singleton property
	private static UpdateCenter defaultCenter;

	private HashArray fixedUpdateList = new HashArray();
	private HashArray updateList = new HashArray();
	private HashArray lateUpdateList = new HashArray();
	
	
	public static UpdateCenter DefaultCenter ()
	{
		// The instance is created lazily on the first call, and the new GameObject is not marked
		// DontDestroyOnLoad.
		if (!UpdateCenter.defaultCenter) {
			GameObject go = new GameObject ("Default Update Center");
			defaultCenter = (UpdateCenter)go.AddComponent (typeof(UpdateCenter));
		}	
		
		return defaultCenter;
	}


	public virtual void addFixedUpdateObject (GameObject go)
	{
		
		
	fixedUpdateList.Add(go);
		
	}
	
	
	public virtual void removeFixedUpdateObject (GameObject go)
	{
		
	fixedUpdateList.Remove(go);
		
	}


	public virtual void addUpdateObject (GameObject go)
	{
		
		
	updateList.Add(go);
		
	}
	
	
	public virtual void removeUpdateObject (GameObject go)
	{
		
	updateList.Remove(go);
		
	}	
	
	public virtual void addLateUpdateObject (GameObject go)
	{
	lateUpdateList.Add(go);
		
	}
	
	public virtual void removeLateUpdateObject (GameObject go)
	{
	lateUpdateList.Remove(go);
	}	
	
	public virtual void FixedUpdate ()
	{
		if (fixedUpdateList.length > 0) {
			// length is read again on every iteration, so a receiver that changes the list during
			// dispatch alters how many entries this loop reaches.
			for (int i=0; i < fixedUpdateList.length; i++) {
				GameObject go = fixedUpdateList.Get (i) as GameObject;
				// Under Unity's equality a destroyed GameObject compares equal to null, so a
				// destroyed object that stays registered is logged every frame instead of
				// messaged.
				if (go != null)
					go.SendMessage ("performFixedUpdate", SendMessageOptions.DontRequireReceiver);
				else
					Debug.Log ("Warning :: go was null  UpdateCenter FixedUpdate");
			}
		}
	}


	public virtual void Update ()
	{
		if (updateList.length > 0) {
			for (int i=0; i < updateList.length; i++) {
				GameObject go = updateList.Get (i) as GameObject;
				if (go != null)
					go.SendMessage ("performUpdate", SendMessageOptions.DontRequireReceiver);
				else
					Debug.Log ("Warning :: go was null  UpdateCenter Update");
			}
		}
	}
	
	
	public virtual void LateUpdate ()
	{
		if (lateUpdateList.length > 0) {
			for (int i=0; i < lateUpdateList.length; i++) {
				GameObject go = lateUpdateList.Get (i) as GameObject;
				if (go != null)
					go.SendMessage ("performLateUpdate", SendMessageOptions.DontRequireReceiver);
				else
					Debug.Log ("Warning :: go was null  UpdateCenter LateUpdate");
			}
		}
	}
	
	public virtual void Main ()
	{
	}
}
