/*
 * Draws a tyre track as a ring of drawElements quads in one mesh. The first updateVerts call runs
 * init to set up the renderer, filter and mesh. Later calls stretch the current quad from a saved
 * anchor to the tyre's present position. Once that gap exceeds maxdrawDistance, the anchor moves
 * up and the next quad is used, wrapping around to the oldest. closeDraw ends a strip so the next
 * update starts fresh.
 */
using UnityEngine;

[System.Serializable]
public class TyreTrack : MonoBehaviour {
	
	public int drawElements = 20;
	public float tyreWidth = 1f;
	public float maxdrawDistance = 2.0f;
	
	private int currentDrawId;
	private MeshRenderer meshRenderer;
	private Mesh mesh;
	private MeshFilter meshFilter;
	
	
	protected Vector3 upVect = new Vector3(0,0,1);
	protected Vector3 xVect = new Vector3(1,0,0);
	protected Vector3 yVect = new Vector3(0,1,0);
	public SegmentDefinition[] segments;
	
	protected Vector3[] displayVertices;
	protected Vector2[] displayUV;
	protected int[] displaytriangles;
	protected Vector3[] normals;

	private bool isInited = false;
	
	public Material material;
	
	private Vector3 lastDrawLoc;
	private Vector3 lastXvect;

	public virtual void init (Vector3 startLoc, Vector3 xvect) 
	{
		if(gameObject.GetComponent<MeshRenderer>()== null) meshRenderer = gameObject.AddComponent<MeshRenderer>();
		else meshRenderer = gameObject.GetComponent<MeshRenderer>();
		if(gameObject.GetComponent<MeshFilter>()== null) meshFilter = gameObject.AddComponent<MeshFilter>();
		else meshFilter =  gameObject.GetComponent<MeshFilter>();
		mesh = new Mesh();
		
		populateMesh();
		lastDrawLoc = startLoc;
		lastXvect = xvect;
		isInited = true;
	}
	
	public virtual void populateMesh()
	{
		// Each quad owns 4 vertices and 2 triangles, so 20 elements need 80 vertices and 120
		// triangle indices.
		int vertexTotal = drawElements*4;
		
		displayVertices = new Vector3[vertexTotal];
		
		int vertexCount = 0;
		int triangleIndex = 0;
		displayUV = new Vector2[vertexTotal];
		int tricount = drawElements*2*3;
		int[] displayTri = new int[tricount];
		normals = new Vector3[vertexTotal];
		
		segments = new SegmentDefinition[drawElements];
		
		TrackQuad quad = new TrackQuad();
		quad.updateQuadFromUV(0,0,1,1);
		
		for(int i = 0; i < drawElements; i++)
		{
			segments[i] =  new SegmentDefinition();
			int idA = vertexCount;
			int idB = vertexCount+1;
			int idC = vertexCount+2;
			int idD = vertexCount+3;
			Vector3 normal = new Vector3(0,1,0);
			normals[vertexCount] = normal;
			normals[vertexCount + 1] = normal;
			normals[vertexCount + 2] = normal;
			normals[vertexCount + 3] = normal;
			segments[i].A = idA;
			segments[i].B = idB;
			segments[i].C = idC;
			segments[i].D = idD;
			
			segments[i].normalids = new int[] {vertexCount,vertexCount+1,vertexCount+2,vertexCount+3};
			vertexCount+= 4;
			// Triangles (B, A, D) and (D, A, C) join the new edge A-B to the anchor edge C-D.
			displayTri[triangleIndex] = idB;
			triangleIndex++;
			displayTri[triangleIndex] = idA;
			triangleIndex++;
			displayTri[triangleIndex] = idD;
			triangleIndex++;
			displayTri[triangleIndex] = idD;
			triangleIndex++;
			displayTri[triangleIndex] = idA;
			triangleIndex++;
			displayTri[triangleIndex] = idC;
			triangleIndex++;
			displayUV[idA] = quad.A;
			displayUV[idB] = quad.B;
			displayUV[idC] = quad.C;
			displayUV[idD] = quad.D;
		}
		Color[] colors = new Color[vertexTotal];
		for(int i = 0; i < vertexTotal; i++)
		{
			colors[i]= Color.white;
		}
		if(mesh == null) mesh = new Mesh();
		mesh.Clear();
		mesh.vertices = displayVertices;
		mesh.uv = displayUV;
		mesh.triangles = displayTri;
		mesh.normals = normals;
		mesh.colors = colors;
		mesh.RecalculateBounds();
		
		if(material != null)
			meshRenderer.material = material;
		meshFilter.mesh = mesh;
	}
	private bool resetLoc;
	public virtual void closeDraw()
	{
		// resetLoc makes repeated closeDraw calls advance only once until updateVerts consumes the
		// flag.
		if(!resetLoc)
		{
			currentDrawId ++;
			if(currentDrawId>= segments.Length)currentDrawId = 0;
			resetLoc = true;
		}
	}
	public virtual void updateVerts(Vector3 loc, Vector3 xvect)
	{
		if(isInited)
		{

			SegmentDefinition segment = segments[currentDrawId];
			// After closeDraw the anchor jumps to the current position, so the new quad starts
			// with zero length instead of bridging the gap.
			if(resetLoc)
			{
				lastXvect = xvect;
				lastDrawLoc = loc;
				resetLoc = false;
			}
			// The Vector3 values convert to Vector4 with w 0, which gives the plain 3D distance.
			float drawDistance = Vector4.Distance(loc,lastDrawLoc);
			
			// Quads not yet drawn keep zero vertices and collapse to a point.
			displayVertices[segment.C]= lastDrawLoc+lastXvect*tyreWidth/2.0f;
			displayVertices[segment.D]= lastDrawLoc-lastXvect*tyreWidth/2.0f;
			displayVertices[segment.A]= loc + xvect*tyreWidth/2.0f;
			displayVertices[segment.B]= loc - xvect*tyreWidth/2.0f;
			// With maxdrawDistance 2 and 20 elements, the track reaches back roughly 40 units
			// before quads are reused.
			if(drawDistance > maxdrawDistance)
			{
				lastXvect = xvect;
				lastDrawLoc = loc;
				currentDrawId ++;
				if(currentDrawId >= segments.Length) currentDrawId = 0;
			}
			mesh.vertices = displayVertices;
			mesh.RecalculateBounds();
		}
		else init(loc,xvect);
	}
}
