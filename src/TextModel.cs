/*
 * MeshObject that sizes its letters from a shared TextManager found by the resource name.
 */
using UnityEngine;
using System;

[Serializable]
public class TextModel : MeshObject
{

	public string resource = "_textDisplay";
	
	public override void init(){
	
		base.init();
		if (quadManager==null){
			
			// An existing object with this name is reused; otherwise the prefab is loaded from
			// Resources and renamed, so later TextModels find the same one.
			GameObject g = GameObject.Find(resource);
			if (g==null)
			{
				g = Instantiate(Resources.Load(resource)) as GameObject;
				g.name = resource;
			}
		
			quadManager = g.GetComponent(typeof(TextManager)) as TextManager;
			
		}
	}
	
	virtual public float getSpaceWidth(){
	
		float p = quadManager.getSpacePercent();
		return p*quadManager.getWidth();
	}
	
	override public void populateMesh(){
		base.populateMesh();
	}
	
	virtual public float getLetterShift(string l){
		
		float p = quadManager.getLetterPercent(l);
		float w = quadManager.getWidth();
		// With a letter percent of 0.6 and a width of 50, the shift is -10.
		return -(1-p)*w*.5f;
	}
	virtual public float getWidth(string l){
		
		float p = quadManager.getLetterPercent(l);
		return p*quadManager.getWidth();
	}
	virtual public float getHeight(string l){
		return quadManager.getHeight();
	}
}
