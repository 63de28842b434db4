/*
 * Has only an empty Update, so the component has no runtime effect.
 */
using UnityEngine;

[System.Serializable]
public class SeeSaw : MonoBehaviour {
	
	public virtual void Update() {
		
		
	}
	
}
