/*
 * When pref is set, spawns pref and pref2 at the world origin on any left mouse press, or on a
 * mouse-up over this object's collider.
 */
using UnityEngine;

[System.Serializable]
public class createInstance : MonoBehaviour {
	public GameObject pref;
	public GameObject pref2;
	
	public virtual void OnMouseUp() {
		if (pref != null) {
			Instantiate(pref, new Vector3(0,0,0),Quaternion.identity);			
			Instantiate(pref2, new Vector3(0,0,0),Quaternion.identity);
		}						
	}
	public virtual void Update() {
		if ( Input.GetMouseButtonDown (0) ){
			OnMouseUp();
		}
	}
}
