/*
 * Two particle emitters that show the boost. lookAtCamera, called on each late update, sends the
 * first emitter's particles toward the camera. It also parents the second emitter to the camera, 9
 * units in from it, emitting along the camera's backward axis.
 */
using System;
using UnityEngine;

[Serializable]
public class NitroDisplay : MonoBehaviour {
	public virtual void deactivate() {
		this.level1.emit = false;
		this.level2.emit = false;
	}
	
	public virtual void activate() {
		Debug.Log("emit stuff");
		this.level1.emit = true;
		this.level2.emit = true;
	}
	
	public virtual void lookAtCamera(Transform trans) {
		Vector3 toCamera = -this.trans1.position + trans.position;
		toCamera.Normalize();
		this.level1.worldVelocity = toCamera * 4;
		this.trans2.position = trans.position - toCamera * 9;
		this.trans2.rotation = trans.rotation;
		this.trans2.parent = trans;
		this.level2.localVelocity = -new Vector3(0, 0, 1 * 20);
	}
	
	public NitroDisplay() {
	}
	public ParticleEmitter level1;
	public ParticleEmitter level2;
	public Transform trans1;
	public Transform trans2;
}
