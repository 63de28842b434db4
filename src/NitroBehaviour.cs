/*
 * Gives the buggy timed forward boosts. Start builds a particle display and subscribes to
 * OnNitroStart (level 0.75) and OnRampStart (level 1.5), whose data is the duration as text.
 * StartNitro either starts a boost or, while one runs, keeps the higher level and adds to the
 * duration. It then registers with UpdateCenter for fixed and late updates. Each fixed update
 * pushes the rigidbody forward and sets the controller's NOS until the duration elapses; then it
 * hides the boost effect and unregisters. Late updates keep the particles aimed at the camera.
 */
using System;
using UnityEngine;

[Serializable]
public class NitroBehaviour : MonoBehaviour {
	public virtual void createNitro() {
		GameObject displayObject = (GameObject)Instantiate(Resources.Load("NitroBoosterDisplay"), this.targetTransform.position, Quaternion.identity);
		displayObject.transform.parent = this.targetTransform;
		this.nitroDisplay = (NitroDisplay)displayObject.GetComponent(typeof(NitroDisplay));
		this.nitroDisplay.deactivate();
	}
	
	public virtual void Start() {
		nitrousLevel = 0.5f;
		// The target rigidbody and transform fall back to this object's own when left unset.
		if (this.targetRigidbody == null) {
			this.targetRigidbody =  this.rigidbody;
		}
		if (this.targetTransform == null) {
			this.targetTransform = this.transform;
		}
		this.buggyController = (BuggyController)this.gameObject.GetComponent(typeof(BuggyController));
		this.cameraTransform = this.buggyController.buggyCamera.transform;
		createNitro();
		NotificationCenter.DefaultCenter().AddObserver(this.gameObject, "OnNitroStart");
		NotificationCenter.DefaultCenter().AddObserver(this.gameObject, "OnRampStart");
	}
	
	public virtual void OnNitroStart(Notification notification) {
		// float.Parse throws if the posted data is not a number.
		float duration = float.Parse(notification.data);
		Debug.Log("nitro time " + duration);
		StartNitro(0.75f, duration);
	}
	
	public virtual void OnRampStart(Notification notification) {
		float duration = float.Parse(notification.data);
		Debug.Log("nitro time " + duration);
		StartNitro(1.5f, duration);
	}
	
	public virtual void StartNitro(float boostLevel, float duration) {
		this.buggyController.driveSounds.doNitro();
		// A new boost restarts the clock, while an overlapping one only adds time. Two 0.5 s ramp
		// hits in a row give 1.0 s measured from the first.
		if (!nitroInUse) {
			nitroStartTime = Time.time;
			nosDuration = duration;
			this.nitrousLevel = boostLevel;
		} else {
			if (boostLevel > nitrousLevel) {
				nitrousLevel = boostLevel;
			}
			nosDuration += duration;
		}
		nitroInUse = true;
		// These flags prevent registering twice with UpdateCenter when boosts overlap.
		if (!useFixedUpdate) {
			useFixedUpdate = true;
			UpdateCenter.DefaultCenter().addFixedUpdateObject(this.gameObject);
		}
		if (!useLateUpdate) {
			useLateUpdate = true;
			UpdateCenter.DefaultCenter().addLateUpdateObject(this.gameObject);
		}
		if (raceEffects == null) {
			raceEffects = (RaceEffects)this.gameObject.GetComponent(typeof(RaceEffects));
		}
		if (raceEffects != null) {
			raceEffects.showBoost();
		}
	}
	
	public virtual void addExplosion() {
		Vector3 backward = -this.targetTransform.forward;
		Vector3 downward = -this.targetTransform.up;
		float speed = 50;
		// The explosion centre is 5 units behind the buggy and 2 units up along its own axes, with
		// radius 10.
		this.targetRigidbody.AddExplosionForce(speed * 1000, this.targetTransform.position + 5f * backward - 2f * downward, 10f, 3.0f);
	}
	
	public virtual void performLateUpdate() {
		nitroDisplay.lookAtCamera(cameraTransform);
	}

	public virtual void performFixedUpdate() {
		float elapsed = Time.time - nitroStartTime;
		if (elapsed > nosDuration) {
			if (raceEffects != null) {
				raceEffects.hideBoost();
			}
			useFixedUpdate = false;
			useLateUpdate = false;
			UpdateCenter.DefaultCenter().removeFixedUpdateObject(this.gameObject);
			UpdateCenter.DefaultCenter().removeLateUpdateObject(this.gameObject);
			nitroInUse = false;
		} else {
			// progress runs 0 to 1 over the boost; NOS peaks at 4 halfway through (sin(pi/2) = 1) and
			// returns to 1 at the end.
			float progress = elapsed / nosDuration;
			applyNitro(1 - progress);
			this.buggyController.NOS = 1 + Mathf.Sin(progress * Mathf.PI) * 3f;
		}
	}
	
	public virtual void applyNitro(float factor) {
		factor = 1;
		Vector3 force = this.targetTransform.forward;
		float speed = 50;
		// Force is forward * 5000 * nitrousLevel, so a ramp boost at level 1.5 pushes 7500 on each
		// fixed step.
		force = force * speed * 100f * this.nitrousLevel * factor;
		this.targetRigidbody.AddForce(force.x, force.y, force.z);
	}
	
	public float nitrousLevel;
	private float nitroInterval;
	private float nitroStartTime;
	public Transform targetTransform;
	public Rigidbody targetRigidbody;
	public Transform cameraTransform;
	private NitroDisplay nitroDisplay;
	private RaceEffects raceEffects;
	private BuggyController buggyController;
	public bool useFixedUpdate;
	public bool useLateUpdate;
	private bool nitroInUse;
	private float nosDuration;
	
	/// <summary>
	/// Start replaces nitrousLevel with 0.5, and StartNitro overwrites the timing fields before
	/// they are used.
	/// </summary>
	public NitroBehaviour() {
		this.nitrousLevel = 1f;
		this.nitroInterval = 2f;
		this.nitroStartTime = 2f;
		this.nosDuration = 2;
	}
}
