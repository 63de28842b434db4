/*
 * Spawns a vehicle's visual effects from resource names. initialize must run before showBoost and
 * hideBoost: it stores the dust and impact names and attaches a boost effect one unit above the
 * object. showBoost and hideBoost forward to that effect's controller.
 */
using System;
using UnityEngine;

[Serializable]
public class RaceEffects : MonoBehaviour {
	public virtual void initialize(string dust, string impact) {
		this.dustEffect = dust;
		this.hitFloorEffect = impact;
		GameObject go = (GameObject)Instantiate(Resources.Load("ballBoostPre"), this.transform.position + new Vector3(0, 1, 0), this.transform.rotation);
		go.transform.parent = this.transform;
		this.boostController = (BoostController)go.GetComponent(typeof(BoostController));
	}
	
	public virtual void showBoost() {
		this.boostController.showBoost();
	}
	
	public virtual void hideBoost() {
		this.boostController.hideBoost();
	}
	
	public virtual DustObject createTyreDust() {
		// The dust prefab is instantiated with no position or parent, and only its DustObject
		// component is returned.
		GameObject obj = (GameObject)Instantiate(Resources.Load(dustEffect));
		return (DustObject)obj.GetComponent(typeof(DustObject));
	}
	
	public virtual void makeImpact(Vector3 loc) {
		GameObject obj = (GameObject)Instantiate(Resources.Load(hitFloorEffect), loc, Quaternion.identity);
	}
	
	public RaceEffects() {
		this.dustEffect = "TireSpraySand";
		this.hitFloorEffect = "HitFloorSand";
	}
	public string dustEffect;
	public string hitFloorEffect;
	public BoostController boostController;
}
