/*
 * Describes one quad: the four mesh vertices it owns, the texture cell it shows and where its
 * corners lie.
 */
using UnityEngine;
using System;

[Serializable]
public class SpriteDefinition 
{
	public int A=0;
	public int B=1;
	public int C=2;
	public int D=3;
	
	public string letter ="a";
	public int id=0;
	public bool updateById=false;
	
	public float scale = 1;
	public Vector3 position = new Vector3(0,0,0);
	public Vector3 upVector = new Vector3(0,0,1);
	public Vector3 xVector = new Vector3(1,0,0);
	public Vector3 yVector = new Vector3(0,1,0);
	
	public float aWidth ;
	public float aHeight ;
	public bool isInited;
	
	public bool useLetterWidth = true;
	/// <summary>
	/// Corners are the position offset by half the scaled size along xVector and yVector: at the
	/// origin with aWidth 50, aHeight 73 and scale 1, A is (-25,-36.5,0) and D is (25,36.5,0).
	/// </summary>
	public virtual Vector3 getAPos(){
		
		return position-xVector*aWidth*scale*.5f - yVector*aHeight*scale*.5f;
	}
	public virtual Vector3 getBPos(){
		return position+xVector*aWidth*scale*.5f - yVector*aHeight*scale*.5f;
	}
	public virtual Vector3 getCPos(){
		return position-xVector*aWidth*scale*.5f + yVector*aHeight*scale*.5f;
	}
	public virtual Vector3 getDPos(){
		return position+xVector*aWidth*scale*.5f + yVector*aHeight*scale*.5f;
	}
	
}
