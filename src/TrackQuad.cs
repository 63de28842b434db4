/*
 * Holds the four UV corners of one quad, either the whole unit square or a pixel rectangle
 * normalized by texture size with y flipped.
 */
using UnityEngine;

[System.Serializable]
public class TrackQuad  {
	
	public Vector2 A = new Vector2(0,0);
	public Vector2 B = new Vector2(0,0);
	public Vector2 C = new Vector2(0,0);
	public Vector2 D = new Vector2(0,0);
	
	public float width;
	public float height;
	
	public virtual void updateQuadFromUV(object x, object y, object w, object h)
	{
		A.x = 0;
		A.y = 0;
		
		B.x = 1;
		B.y = 0;
		
		C.x = 0;
		C.y = 1;
		
		D.x = 1;
		D.y = 1;
	}
	
	public virtual void updateQuadFromRect (Rect rt, float textureSize) 
	{
		// For example, rect (0, 0, 64, 64) on a 256 texture gives A (0.25, 0.75), D (0, 1), and a
		// width and height of 0.25.
		A.x = (rt.x + rt.width)/textureSize;
		A.y = (textureSize - (rt.y + rt.height))/textureSize;
		
		B.x = (rt.x)/textureSize;
		B.y = (textureSize - (rt.y+rt.height))/textureSize;
		
		C.x = (rt.x + rt.width)/textureSize;
		C.y = (textureSize - (rt.y)) /textureSize;
		
		D.x = (rt.x)/textureSize;
		D.y = (textureSize - (rt.y)) /textureSize;
		
		width = A.x - B.x;
		height = C.y - A.y;
	}
	
}
