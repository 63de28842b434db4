/*
 * Trigger pad that fires when a buggy, or an object named "bumberBall", enters it. For a buggy it
 * posts an OnRampStart notification carrying nitroTime as text, then re-arms itself after one
 * second through unUse.
 */
using System;
using UnityEngine;

[Serializable]
public class ExplosivePickup : MonoBehaviour {
	public virtual void Start() {
		this.explosionVector = this.transform.forward;
	}
	
	public virtual void kill() {
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	public virtual void OnTriggerEnter( Collider other) {
		if (!isUsed) {
			BuggyController targetVehicle = (BuggyController)other.gameObject.GetComponent(typeof(BuggyController));
			// A "bumberBall" contact still arms and re-arms the pad, but posts nothing because
			// buggy is null.
			if (targetVehicle != null || other.gameObject.name == "bumberBall") {
				itemCollected(targetVehicle);
				isUsed = true;
			}
		}
	}
	
	public virtual void itemCollected(BuggyController buggy) {
		Debug.Log(buggy);
		if (buggy != null) {
			// The duration travels as a string, and NitroBehaviour.OnRampStart parses it back with
			// float.Parse.
			NotificationCenter.DefaultCenter().PostNotification(this.gameObject, "OnRampStart", string.Empty + nitroTime);
		}
		Invoke("unUse", 1f);
	}
	
	public virtual void unUse() {
		isUsed = false;
	}
	
	public ExplosivePickup() {
		this.explosionAmount = 1f;
		this.usepRampForce = true;
		this.nitroTime = 0.5f;
	}
	private Vector3 explosionVector;
	public float explosionAmount;
	public bool usepRampForce;
	public float nitroTime;
	private bool isUsed;
}
