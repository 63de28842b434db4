/*
 * Maps letters and numeric ids to texture UV rectangles for MeshObject. UVQuad holds the four UV
 * corners of one cell and can compute them from a pixel rect. QuadManager supplies the cell size
 * and looks quads up, building its table lazily through forceUVRects.
 */
using UnityEngine;
using System;

[Serializable]
public class UVQuad
{
	public Vector2 A;
	public Vector2 B;
	public Vector2 C;
	public Vector2 D;
	public float width;
	public float height;
	public UVQuad(){
			
		A = new Vector2(0,0);
		B = new Vector2(0,0);
		C = new Vector2(0,0);
		D = new Vector2(0,0);
	}
	
	/// <summary>
	/// Converts a pixel rect with y measured from the top into UVs with y measured from the bottom:
	/// for textureSize 512 and rect (0,0,50,73), A is (0.098,0.857), B (0,0.857), C (0.098,1), D
	/// (0,1), width 0.098 and height 0.143.
	/// </summary>
	public virtual void updateQuadFromRect(Rect rt,float textureSize){
		
		A.x = (rt.x + rt.width)/textureSize;
		A.y = (textureSize-(rt.y+rt.height))/textureSize;
		B.x = rt.x/textureSize;
		B.y = (textureSize-(rt.y+rt.height))/textureSize;
		
		C.x = (rt.x+rt.width)/textureSize;
		C.y = (textureSize-  rt.y )/textureSize;
		D.x = rt.x/textureSize;
		D.y = (textureSize- rt.y)/textureSize;
	
		
		width =A.x - B.x;
		height =C.y - A.y;
		
		
	}
}


[Serializable]
public class QuadManager : MonoBehaviour
{
	public float textureSize = 512;
	public float letterWidth = 50;
	public float letterHeight = 73;
	public int cols =10;
	public int rows = 7;
	
	
	protected bool madeRects;
	
	
	protected UVQuad[] uvQuads;
	public  virtual void Start(){
		
		
		
	}
	
	public virtual float getWidth(){
	
		return letterWidth;
	}
	public virtual float getHeight(){
	
		return letterHeight;
	}
	
	public virtual UVQuad getLetterQuad(string str){
	
		return null;
	}
	
	public virtual UVQuad getIDQuad(int i){
	
		forceUVRects();
		// Any id past the end of the table falls back to quad 0.
		if (i>= uvQuads.Length)
			i=0;
		return uvQuads[i];
	}
	
	public virtual void forceUVRects(){
		// MakeUVRects in this class is empty and does not set madeRects, so forceUVRects calls it
		// on every lookup unless an override sets the flag.
		if (!madeRects)
			MakeUVRects();
	}
	
	
	public virtual void MakeUVRects(){
	
	}
	
	public virtual float getLetterPercent(string str){
	
		return 0;
	}
	public virtual float getSpacePercent(){
	
		return 0;
	}
	public virtual float letterSpace(int id){ return 0; }
	public virtual float[] getRectUV(int id){ return null; }
	public virtual int[] getUVArray(string str){ return null; }
	public virtual UVQuad[] getLetterQuads(string str){ return null; }
	public virtual UVQuad getQuad(int id){ return null; }
	
}
