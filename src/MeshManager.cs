/*
 * Creates a MeshGenerator on its own GameObject in Start and forwards Update, FixedUpdate and
 * LateUpdate to the generator's lowercase methods every frame.
 */
using UnityEngine;
using System;

[Serializable]
public class MeshManager : MonoBehaviour
{
	public MeshGenerator meshGenerator;
 
	virtual public void Start (){
		
		
		GameObject g = new GameObject("MeshGenerator");
		
		meshGenerator = g.AddComponent("MeshGenerator") as MeshGenerator;
		meshGenerator.start();
	
	}
	
    virtual public void Update (){
		meshGenerator.update();
	}
	
	virtual public void FixedUpdate(){
		meshGenerator.fixedUpdate();
	}
	virtual public void LateUpdate(){
		meshGenerator.lateUpdate();
	}
		
}
