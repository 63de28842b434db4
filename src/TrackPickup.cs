/*
 * Base class for track collectibles. Start registers the pickup in the game engine's list and
 * caches the score manager. A trigger entered by a buggy or the "bumberBall" object calls
 * itemCollected once. That call plays any attached sound, removes the pickup from the score and
 * engine lists, shrinks it over 0.6 s, broadcasts DestroyMe and destroys it a second later.
 * Subclasses override itemCollected to score the item, then call this base version.
 */
using System;
using UnityEngine;

[Serializable]
public class TrackPickup : MonoBehaviour {
	public virtual void Start() {
		GameObject go_gameEngine = GameObject.Find("_GameEngine");
		this.buggyEngine = (BuggyEngine)go_gameEngine.GetComponent(typeof(BuggyEngine));
		this.scoreManagement = this.buggyEngine.inGameScoreDisplay.scoreManagement;
		Debug.Log(this.buggyEngine + " init pick up " + this.gameObject.name + " " + this.buggyEngine.pickups);
		this.buggyEngine.pickups.Add(this);
	}
	
	public virtual void enforceLocation() {
		// Records the current position, then moves the pickup under ExtraBits if that object
		// exists; assigning the parent keeps the world position.
		startLoc = this.transform.position;
		GameObject extraBits = GameObject.Find("ExtraBits");
		if (extraBits != null) {
			this.transform.parent = extraBits.transform;
		}
	}
	
	public virtual void StoreLoc(Vector3 loc) {
		this.startLoc = loc;
	}
	
	public virtual void initialize(Vector2 loc) {
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		if (!isUsed) {
			BuggyController targetVehicle = (BuggyController)other.gameObject.GetComponent(typeof(BuggyController));
			if (targetVehicle != null || other.gameObject.name == "bumberBall") {
				this.itemCollected(targetVehicle);
				// Set only on a collection, so the trigger collects at most once.
				isUsed = true;
			}
		}
	}
	
	public virtual void itemCollected(BuggyController buggy) {
		AudioSource audioS = (AudioSource)this.gameObject.GetComponent(typeof(AudioSource));
		if (audioS != null) {
			audioS.Play();
		}
		scoreManagement.removeFromList(this);
		buggyEngine.pickups.Remove(this);
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(0.01f, 0.01f, 0.01f), "time", 0.6f, "easetype", "easeOutBack"));
		this.gameObject.BroadcastMessage("DestroyMe");
		// Destruction is delayed by one second, which is after the 0.6 s shrink tween ends.
		UnityEngine.Object.Destroy(this.gameObject, 1);
	}
	
	public TrackPickup() {
		this.forceLocation = true;
	}
	protected BuggyEngine buggyEngine;
	protected ScoreManagement scoreManagement;
	protected bool isUsed;
	public bool forceLocation;
	public Vector3 startLoc;
}
