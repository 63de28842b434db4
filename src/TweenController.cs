/*
 * Slides its object with iTween from startLoc plus displaceIn to startLoc, and later out to
 * startLoc plus displaceOut. setup must run first, because it records startLoc and the cached
 * transform the other methods use.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TweenController : MonoBehaviour {
	
	private Vector3 startLoc;
	private Transform message;
	public Vector3 displaceIn = new Vector3(-20, 0,0);
	public Vector3 displaceOut = new Vector3(20, 0,0);	
	public float exitTime = 0.6f;
	public float enterTime = 0.6f;
	
	public bool autoDestruct = false;
	
	public virtual void setup() {
		message = transform;
		startLoc = transform.position;
		// After setup the object is hidden and waiting at its entry point.
		hideDisplay();
	}
	
	public virtual void hideDisplay() {
		gameObject.active = false;
		Component[] objs;
		// Each descendant Transform, inactive ones included, has its object switched too, not just
		// the root.
		objs = gameObject.GetComponentsInChildren(typeof(Transform), true);
		foreach (Transform o in objs) {
			o.gameObject.active = false;
		}
		message.position = startLoc + displaceIn;
		
	}
	public virtual void TweenInOut() {
		TweenInOut(0);  // arbitrary default delay for calls without them...
	}
	
	public virtual void TweenInOut(float delay) {
		
		gameObject.active = true;
		Component[] objs;
		objs = gameObject.GetComponentsInChildren(typeof(Transform), true);
		foreach (Transform o in objs) {
			o.gameObject.active = true;
		}
		// The entry always starts from the offset point, even if the object was still showing.
		message.position = startLoc + displaceIn;
		iTween.MoveTo(gameObject, new Hashtable(){{"delay", delay},{"position", startLoc}, {"time", enterTime}, {"easetype", "easeOutBack"}});
		// With autoDestruct, the exit starts two seconds after the entry ends, e.g. a delay of 0.5
		// and an enterTime of 0.6 call remove after 3.1 seconds.
		if (autoDestruct) Invoke("remove", delay + enterTime + 2);
	}
	
	public virtual void remove(float delay) {
		Invoke("remove", delay);
	}
	
	public virtual void remove() {
		Vector3 newLoc = startLoc + displaceOut;
		// After the exit the object stays active at the displaced position until hideDisplay or
		// TweenInOut puts it back.
		iTween.MoveTo(gameObject, new Hashtable(){{"position", newLoc}, {"time", exitTime}, {"easetype", "easeInBack"}});
	}
	
}
