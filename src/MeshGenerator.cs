/*
 * Builds a pool of maxGameObjects (100) new GameObjects, each with an initialized MeshObject, when
 * start runs. The lowercase start, update and other methods are not Unity messages; MeshManager
 * calls them.
 */
using UnityEngine;
using System;

[Serializable]
public class MeshGenerator : MonoBehaviour
{
	
	int maxGameObjects=100;
	int maxPolys=20; 
	
	MeshObject[] meshObjects;
	PenObject pen;
 
	virtual public void start (){
		
		Debug.Log("generated");
		meshObjects = new MeshObject[maxGameObjects];
		for(int p =0;p<maxGameObjects;p++){
			GameObject g = new GameObject("meshObject");
			meshObjects[p] = g.AddComponent("MeshObject") as MeshObject;
			meshObjects[p].init();
		}
		
		
		
	}
	
    virtual public void update (){
	
	}
	
	virtual public void fixedUpdate(){
	
	}
	virtual public void lateUpdate(){
	
	}
		
}
