/*
 * Has only an empty Start, so the component does nothing at runtime.
 */
using UnityEngine;

[System.Serializable]
public class MakePersistent : MonoBehaviour {
	
	public virtual void Start() {
		
	}
	
	

}
