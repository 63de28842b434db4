/*
 * Spins its object every frame about a world-space axis through its own position, at speedFactor
 * degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class RotateModel : MonoBehaviour {
	public float speedFactor = 1;
	public Vector3 rAxis = new Vector3(0,1,0);
	private Transform trans;
	
	public virtual void Start() {
		trans = transform;
	}
	
	public virtual void Update() {
		trans.RotateAround(trans.position, rAxis, speedFactor * Time.deltaTime);
	} 
	
}
