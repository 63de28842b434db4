/*
 * Attaches to a given transform at its position and switches a particle emitter on or off, with
 * particle energy set from power capped at 1.
 */
using UnityEngine;

[System.Serializable]
public class DustObject : MonoBehaviour {

	public ParticleEmitter emitter;
	
	public virtual void StartLocation(Transform trans)
	{
		transform.position = trans.position;
		transform.parent = trans;
	}
 
	public virtual void updateLocation()
	{
		emitter.emit = false;
	}
	public virtual void updateLocation(float power, Vector3 loc)
	{
		emitter.emit = true;
		power = power <= 1 ? power : 1;
		emitter.minEnergy = -power*0.5f;
		emitter.maxEnergy = power;
	}
}
