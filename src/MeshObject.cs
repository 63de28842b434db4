/*
 * Renders a list of SpriteDefinitions as textured quads in a single Mesh. init makes sure a
 * MeshRenderer and a MeshFilter exist and creates the Mesh. populateMesh then rebuilds every array
 * from letters, giving each sprite four consecutive vertex indices, UVs from quadManager and
 * positions from the sprite itself. The update methods later rewrite only one sprite's four
 * entries and, unless told otherwise, push the whole array back to the mesh. letters and
 * quadManager must be set, and init called, before populateMesh; sprite updates are ignored until
 * populateMesh has marked the sprite inited.
 */
using UnityEngine;
using System;

[Serializable]
public class MeshObject : MonoBehaviour
{
 
	MeshRenderer meshRenderer;
	Mesh mesh;
	MeshFilter meshFilter;
	
	public SpriteDefinition[] letters;
	
	public QuadManager quadManager;
	
	
	protected Vector3 upVect = new Vector3(0,0,1);
	protected Vector3 xVect = new Vector3(1,0,0);
	protected Vector3 yVect = new Vector3(0,1,0);
	
	
	protected Vector3[] displayVertices;
	protected Vector2[] displayUV;
	protected int[] displaytriangles;
	public virtual void init ()
	{
	
		if (gameObject.GetComponent("MeshRenderer")==null)
			meshRenderer =  gameObject.AddComponent("MeshRenderer") as MeshRenderer;
		else
			meshRenderer =  gameObject.GetComponent("MeshRenderer") as MeshRenderer;
		
		if (gameObject.GetComponent("MeshFilter")==null)
			meshFilter =  gameObject.AddComponent("MeshFilter") as MeshFilter;
		else
			meshFilter =  gameObject.GetComponent("MeshFilter") as MeshFilter;
		
		mesh = new Mesh();
	}
	
	public virtual void setMaterial( Material material){
		meshRenderer.material =material;
	}

	public virtual void populateMesh(){

		// Each sprite takes 4 vertices and 2 triangles (6 indices), so 3 sprites give 12 vertices
		// and 18 indices; an empty letters array gives an empty mesh.
		int nSprites= letters.Length;
		int n = nSprites*4;
		displayVertices = new Vector3[n];

		
		int vertexIndex =0;
		int triangleIndex=0;
		
		displayUV = new Vector2[n];
		
		int nT = nSprites*2*3;
		
		int[] triangles = new int[nT];
		
		Vector3[] normals = new Vector3[n];
		
		foreach(SpriteDefinition letter in letters ){
			
			// Letter sprites take the quad manager's cell size, while shape sprites from
			// createShapeSprite keep their own width and height.
			if (letter.useLetterWidth ){
				letter.aWidth= quadManager.getWidth();
				letter.aHeight= quadManager.getHeight();
			}
			
			
			letter.A =vertexIndex;
			letter.B =vertexIndex+1;
			letter.C =vertexIndex+2;
			letter.D =vertexIndex+3;
			
			// This flag must be set before the update calls below, because they skip any sprite
			// that is not inited.
			letter.isInited=true;
			
			// forceMeshUpdate is false here because the mesh arrays are assigned once, after the
			// loop.
			if (!letter.updateById)
				updateSpriteLetter(letter,false);
			else
				updateSpriteID(letter,false);
			
			updateSpritePosition(letter,false);
		
			normals[vertexIndex] = letter.upVector;
			normals[vertexIndex+1] = letter.upVector;
			normals[vertexIndex+2] = letter.upVector;
			normals[vertexIndex+3] = letter.upVector;
			
			
			vertexIndex+=4;
			// Triangles A-B-C and C-B-D cover the quad, since A, B, C and D are its bottom-left,
			// bottom-right, top-left and top-right corners in the sprite's own axes.
			triangles[triangleIndex]=letter.A; triangleIndex++;
			triangles[triangleIndex]=letter.B;triangleIndex++;
			triangles[triangleIndex]=letter.C;triangleIndex++;
			triangles[triangleIndex]=letter.C;triangleIndex++;
			triangles[triangleIndex]=letter.B;triangleIndex++;
			triangles[triangleIndex]=letter.D;triangleIndex++;
			
			letter.isInited=true;
		}
		
		Color[] colors = new Color[n];
		for (int i =0 ; i< n; i++)
			colors[i]= Color.white;
		if (mesh==null)
			mesh = new Mesh();
		// Clearing first lets the new vertex count differ from the old one without the old
		// triangles indexing past the new vertex array.
		mesh.Clear();
		mesh.vertices = displayVertices;
		mesh.uv = displayUV;
		mesh.triangles =triangles;
		mesh.normals = normals;
		mesh.colors = colors;
		mesh.RecalculateBounds();
 		meshFilter.mesh= mesh;
		
	}
	
	public virtual void updateSpriteLetter(SpriteDefinition letter){
		updateSpriteLetter(letter,true);
	}
	public virtual void updateSpriteLetter(SpriteDefinition letter,bool forceMeshUpdate){
		
		if (letter.isInited){
			
			// When no quad is found, the sprite's UVs stay as they were, which is zero on a fresh
			// build.
			UVQuad u  = quadManager.getLetterQuad(letter.letter);
			if (u!=null){
				displayUV[letter.A] = u.A;
				displayUV[letter.B] = u.B;
				displayUV[letter.C] = u.C;	
				displayUV[letter.D] = u.D;
				if (forceMeshUpdate)
					mesh.uv = displayUV;
				
			}		
		}
	}
	public virtual void updateSpriteID(SpriteDefinition letter){
		updateSpriteID(letter,true);
	}
	public virtual void updateSpriteID(SpriteDefinition letter,bool forceMeshUpdate){
		
		if (letter.isInited){
			
			UVQuad u  = quadManager.getIDQuad(letter.id);
			if (u!=null){
				displayUV[letter.A] = u.A;
				displayUV[letter.B] = u.B;
				displayUV[letter.C] = u.C;	
				displayUV[letter.D] = u.D;
				if (forceMeshUpdate)
					mesh.uv = displayUV;
				
			}		
		}
	}
	
	public virtual void updateSpritePosition(SpriteDefinition letter){
		
		updateSpritePosition(letter,true);
	}
	public virtual void updateSpritePosition(SpriteDefinition letter,bool forceMeshUpdate){
		
		if (letter.isInited){
				
			displayVertices[letter.A] = letter.getAPos();
			displayVertices[letter.B] = letter.getBPos();
			displayVertices[letter.C] = letter.getCPos();
			displayVertices[letter.D] = letter.getDPos();
			
			if (forceMeshUpdate)
				mesh.vertices = displayVertices;
			
		}
	}
	
	public virtual SpriteDefinition createShapeSprite(int id,Vector3 pos,float scale, float tWidth,float tHeight ){
		SpriteDefinition spriteDefinition= new SpriteDefinition();
		
		spriteDefinition.id = id;
		spriteDefinition.scale =scale;
		spriteDefinition.position = pos;
		spriteDefinition.aWidth = tWidth;
		spriteDefinition.aHeight = tHeight;
		spriteDefinition.updateById = true;
		spriteDefinition.useLetterWidth = false;
		
		return spriteDefinition;
	}
	
	public virtual SpriteDefinition createLetterSprite(string letter,Vector3 pos, float scale){
		
		SpriteDefinition spriteDefinition= new SpriteDefinition();
		
		spriteDefinition.letter= letter;
		spriteDefinition.scale =scale;
		spriteDefinition.position = pos;
		return spriteDefinition;
	}
}
