/*
 * Plays the buggy's audio. startSounds starts the looping engine and floor sources muted.
 * updateSounds is given the throttle state, a speed factor and an airborne flag, and eases the
 * loops' volume and pitch toward targets on each call. Crash, congratulation, coin, nitro, swipe
 * and pickup effects play on demand, with crash and congratulation sounds each limited to once per
 * 0.5 s. On low display quality the idle and floor loops are neither started nor updated.
 */
using System;
using UnityEngine;

[Serializable]
public class DriveSoundsController : MonoBehaviour {
	public virtual void startSounds() {
		this.lastCrash = Time.time;
		this.lastCongrats = Time.time;
		// Quality is read only here, and updateSounds relies on the cached flag.
		if (QualityController.DefaultController().getQuality() == DisplayQuality.LOW) {
			lowQuality = true;
		}
		engineStart.Play();
		if (!lowQuality) {
			engineIdle.volume = 0.0f;
			engineIdle.Play();
			floorSound.volume = 0.0f;
			floorSound.Play();
		}
		engineLoop.volume = 0.0f;
		engineLoop.Play();
	}
	
	public virtual void newBonus(int cnt) {
		// Coin pitch rises with the count: cnt 0 gives 0.5 and cnt 3 gives 1.1.
		float pitch = 0.5f + cnt * 0.2f;
		coinSound.pitch = pitch;
		coinSound.Play();
	}
	
	public virtual void hitFloor(float fact) {
		if (Time.time - lastCrash > 0.5f) {
			int i = UnityEngine.Random.Range(0, crashSounds.Length);
			crashSounds[i].volume = fact;
			// The float overload of Random.Range gives a pitch between 0.5 and 1.4.
			crashSounds[i].pitch = 0.5f + UnityEngine.Random.Range(0, 0.9f);
			crashSounds[i].Play();
			lastCrash = Time.time;
		}
	}
	
	public virtual void congrats() {
		if (Time.time - lastCongrats > 0.5f) {
			int i = UnityEngine.Random.Range(0, congratsSounds.Length);
			congratsSounds[i].volume = 1f;
			congratsSounds[i].pitch = 0.5f + UnityEngine.Random.Range(0, 0.9f);
			congratsSounds[i].Play();
			lastCongrats = Time.time;
		}
	}
	
	public virtual void playSwipe() {
		swipeSound.Play();
	}
	
	public virtual void doNitro() {
		Debug.Log("play nitro sound");
		boostSound.volume = 1f;
		boostSound.Play();
	}
	
	public virtual void doPickup() {
		pickUp.Play();
	}
	
	public virtual void updateSounds(bool accel, float speedFactor, bool inAir) {
		if (inAir) {
			floorVol = 0;
		} else {
			if (!accel) {
				// Each easing step closes a fixed fraction of the gap to the target. With floorVol
				// 0 and speedFactor 1, one step gives 0.18.
				floorVol += (-floorVol + speedFactor * 0.9f) / 5;
				floorVol = (floorVol <= 1) ? floorVol : 1;
			} else {
				floorVol += -floorVol / 10;
			}
		}
		if (accel) {
			accelVol += (-accelVol + 1) / 10;
			pitchFactor += (-pitchFactor + speedFactor) / 10;
			idleVol += (-idleVol + (1 - pitchFactor)) / 10;
		} else {
			pitchFactor += -pitchFactor / 5;
			accelVol += (-accelVol + speedFactor * 0.2f) / 10;
			idleVol += (-idleVol + 0.75f) / 10;
			
		}
		float volumeFactor = 1;
		float pitchModifier = 1;
		if (inAir) {
			volumeFactor = 0.8f;
			pitchModifier = 1.3f;
		}
		// Pitch is 0.3 when pitchFactor is 0. At pitchFactor 1 it reaches 1.8 on the ground and
		// 2.34 in the air.
		engineLoop.pitch = (0.3f + pitchFactor * 1.5f) * pitchModifier;
		engineLoop.volume = 1 * speedFactor * volumeFactor;
		if (!lowQuality) {
			engineIdle.volume = idleVol * volumeFactor;
			floorSound.volume = floorVol;
		}
	}
	
	public DriveSoundsController() {
	}
	public AudioSource engineIdle;
	public AudioSource engineLoop;
	public AudioSource engineRev;
	public AudioSource engineEnd;
	public AudioSource engineStart;
	public AudioSource floorSound;
	public AudioSource pickUp;
	public AudioSource boostSound;
	public AudioSource coinSound;
	public AudioSource[] crashSounds;
	public AudioSource[] congratsSounds;
	private float idleVol;
	private float accelVol;
	private float pitchFactor;
	private float floorVol;
	private bool lowQuality;
	private float lastCrash;
	private float lastCongrats;
	public AudioSource swipeSound;
}
