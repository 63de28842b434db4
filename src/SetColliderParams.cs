/*
 * At start, builds one PhysicMaterial from the three public values and gives it to every child
 * collider, inactive ones included.
 */
using UnityEngine;

[System.Serializable]
public class SetColliderParams : MonoBehaviour {
	public float dynamicFriction = 0.5f;
	public float staticFriction = 0.5f;
	public float bouncyness = 0.5f;

	public virtual void Start() {
		print ("start material");
		PhysicMaterial newMaterial = new PhysicMaterial();
		newMaterial.dynamicFriction = dynamicFriction;
		newMaterial.staticFriction = staticFriction;
		newMaterial.bounciness = bouncyness;
		//if additional properties are needed, add public vars
		
		Component[] colliders;
		colliders = gameObject.GetComponentsInChildren(typeof(Collider),true);		
		foreach (Collider c in colliders){
			// Each collider gets the same material instance, so later changes to it reach every
			// one.
			c.material = newMaterial;
		}		
	}
	
}
