/*
 * Turns touch gestures into stunt forces on the buggy's rigidbody. Each touch move adds torque
 * about the camera's right and up axes, scaled by frame time and the buggy's stunt bonus. Starting
 * a touch, or holding still for over 0.3 s, re-anchors the swipe origin and time through
 * resetSwipe. Ending or cancelling the touch lets cleanUp turn the drag from that anchor into an
 * explosion force that fades over half a second, unless the buggy controller is recording a jump.
 * Start must run before any touch callback, since it caches the controller and the stunt bonus.
 */
using System;
using UnityEngine;

[Serializable]
public class BuggyStuntController : MonoBehaviour {
	public virtual void Start() {
		inGameScoreDisplay = GameObject.Find("_JumpScoreHolder");
		GameObject go = GameObject.Find("instructionsController");
		instructionsController = (InGameInstructionsController)go.GetComponent(typeof(InGameInstructionsController));
		lastSwipe = Time.time;
		buggyController = (BuggyController)this.gameObject.GetComponent(typeof(BuggyController));
		stuntXtra = this.buggyController.stuntXtra;
		screenFactor = Screen.width * 1f / 800f;
	}
	
	public virtual void onBeginTouch(InteractionObject io) {
		Debug.Log("swipe started " + UnityEngine.Random.Range(0, 99999));
		resetSwipe(io);
	}
	
	public virtual void onMoveTouch(InteractionObject io) {
		ProxyTouch evt = io.evt;
		Vector2 delta = evt.deltaPosition;
		// The divisors use integer math and shrink as the screen grows past 800x500. For a
		// 1400-wide screen, swipeX = 800 - 600/6 = 700, so each pixel of delta gives more torque.
		int swipeX = 800 - (Screen.width - 800) / 6;
		int swipeY = 500 - (Screen.height - 500) / 6;
		Debug.Log("delta time " + Time.deltaTime);
		// Scaling by deltaTime * 50 gives an offset near (150 + stuntXtra) at 50 fps. With
		// stuntXtra 0 and deltaTime 0.02, offset is 150.
		float offset = (150 + stuntXtra) * Time.deltaTime * 50;
		Vector3 cameraRight = this.cameraTransform.right;
		Vector3 cameraUp = this.cameraTransform.up;
		// Vertical drag spins the buggy about the camera's right axis, and horizontal drag about
		// its up axis with x negated.
		Vector3 result = cameraRight * delta.y / swipeY + cameraUp * -delta.x / swipeX;
		rigidbody.AddTorque(offset * 1500 * result);
		// Any movement restarts the timer that onStationaryTouch checks before re-anchoring.
		stationaryTime = Time.time;
	}
	
	public virtual void onStationaryTouch(InteractionObject io) {
		if (Time.time - stationaryTime > 0.3f) {
			resetSwipe(io);
		}
		Debug.Log("swipe stationary");
	}
	
	public virtual void onEndTouch(InteractionObject io) {
		Debug.Log("swipe finished");
		cleanUp(io);
	}
	
	public virtual void onCancelTouch(InteractionObject io) {
		Debug.Log("swipe canceled");
		cleanUp(io);
	}
	
	public virtual void resetSwipe(InteractionObject io) {
		swipeTime = Time.time;
		ProxyTouch evt = io.evt;
		this.dragLoc.x = evt.position.x;
		this.dragLoc.y = evt.position.y;
	}
	
	public virtual void cleanUp(InteractionObject io) {
		// A swipe fires only when swipeAvailable is set and at least 0.5 s have passed since the
		// last one.
		if (swipeAvailable && Time.time - lastSwipe > 0.5f) {
			this.buggyController.swipeHappened();
			ProxyTouch evt = io.evt;
			// Strength falls linearly from 1 at the anchor time to 0 after 0.5 s. A release 0.2 s
			// after the anchor gives t = 0.4 and strength 0.6.
			float t = (Time.time - swipeTime) / 0.5f;
			t = (t <= 1) ? t : 1;
			float strength = 1 - t;
			Vector3 cameraRight = this.cameraTransform.right;
			Vector3 cameraForward = this.cameraTransform.forward;
			// Flattening the camera axes keeps the drag offset on the ground plane. The explosion
			// centre sits 1 unit below the buggy and up to 3 units opposite the drag, scaled by
			// screen size, so the push goes along the drag and upward.
			cameraRight.y = 0;
			cameraRight.Normalize();
			cameraForward.y = 0;
			cameraForward.Normalize();
			Vector2 extraDrag = -this.dragLoc + evt.position;
			float w = Screen.width * 1f;
			float h = Screen.height * 1f;
			Vector3 explosionV = this.transform.position - 3f * cameraRight * extraDrag.x / w - 3f * cameraForward * extraDrag.y / h + new Vector3(0, -1f, 0);
			lastSwipe = Time.time;
			float speed = 50;
			if (!this.buggyController.recordJump) {
				rigidbody.AddExplosionForce(strength * speed * 1000, explosionV, 10f);
			} else {
				inGameScoreDisplay.SendMessage("swipeOccured");
			}
		}
	}
	
	public BuggyStuntController() {
		this.dragLoc = new Vector2(0f, 0f);
		this.screenFactor = 1f;
	}
	private float swipeTime;
	private float stationaryTime;
	private Vector2 dragLoc;
	public Transform cameraTransform;
	public bool swipeAvailable;
	private BuggyController buggyController;
	private float lastSwipe;
	private float stuntXtra;
	private InGameInstructionsController instructionsController;
	public GameObject inGameScoreDisplay;
	private float screenFactor;
}
