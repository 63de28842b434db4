/*
 * Starts every child Animation, inactive ones included, nearly frozen, then after one second
 * playthem returns their states to normal speed.
 */
using UnityEngine;

[System.Serializable]
public class AnimationDelay : MonoBehaviour {
	private Component[] animations;
	
	public virtual void Start() {
		animations = gameObject.GetComponentsInChildren(typeof(Animation), true);
		foreach (Animation anim in animations){
			anim.Play ();
			foreach (AnimationState state in anim){
				// A speed of 0.001 holds each clip close to its first frame while still counting
				// as playing.
				state.speed = 0.001f;
			}
		}
		Invoke("playthem", 1);
	}
	
	public virtual void playthem() {
		foreach (Animation anim in animations){
			foreach (AnimationState state in anim){
				state.speed = 1;
			}
		}
	}
}
