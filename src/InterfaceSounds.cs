/*
 * Lazily created holder for interface click sounds that survives scene loads. DefaultCenter builds
 * a new object on first use if none exists. Awake lets a scene instance claim the slot first.
 */
using System;
using UnityEngine;

[Serializable]
public class InterfaceSounds : MonoBehaviour {
	public static InterfaceSounds DefaultCenter() {
		if (!defaultCenter) {
			GameObject container = new GameObject("Interface Sounds");
			defaultCenter = (InterfaceSounds)container.AddComponent(typeof(InterfaceSounds));
			UnityEngine.Object.DontDestroyOnLoad(container);
		}
		return defaultCenter;
	}
	
	public virtual void Awake() {
		if (defaultCenter == null) {
			defaultCenter = this;
			UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
		}
	}
	
	public virtual void playSmallClick() {
		// An instance created by DefaultCenter has no sources assigned, so playback is skipped.
		if (clickSound != null) {
			clickSound.Play();
		}
	}
	
	public virtual void playLargeClick() {
		if (bigClickSound != null) {
			bigClickSound.Play();
		}
	}
	
	public InterfaceSounds() {
	}
	public AudioSource clickSound;
	public AudioSource bigClickSound;
	private static InterfaceSounds defaultCenter;
}
