/*
 * Registers this object's transform with the scene's ScaleToFitInterface during Awake, so it gets
 * parented under the anchor that scaleAlignment selects.
 */
using UnityEngine;
using System;

[Serializable]
public class InterfaceAlignment : MonoBehaviour
{
	public ScaleAlignment scaleAlignment = ScaleAlignment.CENTER;


	
	public  void Awake(){

		ScaleToFitInterface scaleToFitInterface  = FindObjectOfType(typeof(ScaleToFitInterface)) as ScaleToFitInterface;
		if (scaleToFitInterface!=null)
			scaleToFitInterface.addInterfaceGameObject(transform,scaleAlignment);
	}
}
