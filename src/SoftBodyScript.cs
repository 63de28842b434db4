/*
 * Turns its mesh into a soft body: it scales the mesh and merges close vertices, puts a rigidbody
 * ball at each distinct vertex, and links the balls along each triangle edge with hinge joints.
 * Each frame, Update copies the balls' positions back into the mesh. Start must run before Update,
 * because it fills ballList, which Update reads by vertex index.
 */
using UnityEngine;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class SoftBodyScript : MonoBehaviour {
	public float meshScale = 1;
	
	private MeshFilter filter;
	public GameObject ballObject;
	/// <summary>
	/// Holds one entry per mesh vertex, in vertex order; vertices that share a spot share one ball
	/// object.
	/// </summary>
	private Array ballList;
	/// <summary>
	/// Keys of the edges already joined, as "low_high" vertex indices.
	/// </summary>
	private Array linkedEdges = new Array();	
	private bool found;
	private string edgeKey;	
	private HingeJoint aJoint;
	private GameObject go;
	private int links;
	
	public virtual void Start() {
		links = 0;
		
		
		
		// The template is cloned once for each distinct vertex; one made here is destroyed after.
		bool madeTemplate = ballObject == null;
		if (madeTemplate) {
			ballObject = new GameObject("ballObject");
			ballObject.AddComponent(typeof(SphereCollider));
			SphereCollider sp = (ballObject.GetComponent(typeof ( SphereCollider )) as SphereCollider);
			sp.radius = 0.02f;
			ballObject.AddComponent(typeof(Rigidbody));
		}
		ballList = new Array();
		// Scaling comes before merging, so the 0.1 merge distance is measured on the scaled mesh.
		forceBallSize();
		mergeVertices();
		
		filter = gameObject.GetComponent(typeof(MeshFilter)) as MeshFilter;
		Mesh mesh = filter.mesh;
		int[] tris = mesh.triangles;
		var vertices = mesh.vertices;
		trace("verts "+vertices.GetLength(0)+" "+tris.GetLength(0));
		var ballCount = 0;		
		
		// warp in the balls..
		foreach (var v in vertices) {
			bool matched = false;			
			foreach (GameObject ball in ballList) {				
				// Balls stand at the vertices' world positions.
				if (Vector3.Distance(transform.TransformPoint(v), ball.transform.position) < 0.1f) {					
					matched = true;
					// The existing ball is added again so ballList keeps one entry for each vertex
					// index, which triangle indices rely on.
					ballList.Add(ball);
					break;
				}
			}
			
			if (matched == false) {
				ballCount+=1;
				var newBall = (GameObject)Object.Instantiate(ballObject, transform.TransformPoint(v), Quaternion.identity);
				ballList.Add(newBall);									
			}	
				
		}
		// Only a template made here is destroyed; a template set in the inspector is kept.
		if (madeTemplate) Object.Destroy(ballObject);
		
		
		// Triangles come as three vertex indices, and each of their three edges is checked in
		// turn.
		for (int j = 0; j < tris.GetLength(0); j+=3) {
			var corner0 = tris[j];
			var corner1 = tris[j+1];
			var corner2 = tris[j+2];
			
			
			// Edge keys put the lower index first, so a shared edge is linked once either way.
			edgeKey = ""+Mathf.Min(corner0,corner1)+"_"+Mathf.Max(corner0,corner1);
			foreach (var key in linkedEdges) {
				if (object.Equals(key, edgeKey)) 
					found = true;
			}			
			 
			if (found == false) {
				connectBodys( (GameObject)ballList[corner0], (GameObject)ballList[corner1]);
				linkedEdges.Add( edgeKey );
			}				
			
			// found is shared between the checks and must be cleared before the next edge is
			// tested.
			found = false;			
			edgeKey = ""+Mathf.Min(corner1,corner2)+"_"+Mathf.Max(corner1,corner2);
			foreach (var key in linkedEdges) {
				if (object.Equals(key, edgeKey)) 
					found = true;
			}
			
			if (found == false) {
				connectBodys( (GameObject)ballList[corner1], (GameObject)ballList[corner2]);
				linkedEdges.Add( edgeKey );
			}
			found = false;
			edgeKey = ""+Mathf.Min(corner2,corner0)+"_"+Mathf.Max(corner2,corner0);
			foreach (var key in linkedEdges) {
				if (object.Equals(key, edgeKey)) 
					found = true;
			}
			
			if (found == false) {
				connectBodys( (GameObject)ballList[corner2], (GameObject)ballList[corner0]);
				linkedEdges.Add( edgeKey );
			}						
			found = false;
		}
		print("softbody.Start : vert length " + vertices.GetLength(0) + " tris :" + filter.mesh.triangles.GetLength(0) + " balllist :"+ballCount+" links maade:"+links);
	}
	
	/// <summary>
	/// Adds a HingeJoint to bodyA and, if bodyB has a Rigidbody, connects it; links counts each
	/// call, even when the joint fails.
	/// </summary>
	public virtual void connectBodys (GameObject bodyA, GameObject bodyB) {
		Joint joint = bodyA.AddComponent(typeof(HingeJoint)) as HingeJoint;
		links+=1;
		if (joint) {
			var connectedBody = bodyB.rigidbody;
			if (connectedBody)
			{
				joint.connectedBody = connectedBody;
			}
		} else {
			trace("failed joint");	
		}
	}
	
	//update the vertices from the balls
	public virtual void Update() {
		// MeshFilter.mesh gives this object its own mesh instance, so edits here leave the shared
		// asset unchanged.
		Mesh mesh = filter.mesh;
		
		var verts = mesh.vertices;
		// The ball at index 1 acts as the pivot, so the mesh needs at least two vertices; the
		// object follows that ball and the vertices are set relative to it.
		var aBall = (GameObject)ballList[1];
		var center = aBall.rigidbody.position;
		transform.position = center;
		
		for (int j = 0; j < verts.GetLength(0) ; j++) {
			// Vertices without a ball keep their current position.
			if (ballList.length > j) {
					var ball = (GameObject)ballList[j];
					verts[j]  = -center + ball.rigidbody.position;
			}
		}
			
		mesh.vertices = verts;
		
		// Bounds and normals are recomputed so culling and lighting match the moved vertices.
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();		
	}
		
	 
	public virtual void forceBallSize () {
		filter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		Mesh mesh = filter.mesh;
		var verts = mesh.vertices;
		
		//rescale the verts
		for (int j=0; j<verts.GetLength(0); j++) {
			verts[j] = verts[j] * meshScale;
		}		
		mesh.vertices = verts;
	}
	
	/// <summary>
	/// Points triangle indices at one vertex of each close pair, without removing any vertices.
	/// </summary>
	public virtual void mergeVertices() {
		filter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		Mesh mesh = filter.mesh;
		var verts = mesh.vertices;
		var indices = new Array();
		var replace = new Array();
		
		for (int j=0; j<verts.GetLength(0); j++) {
			for (int k=0; k<verts.GetLength(0); k++) {								
				// Each close pair is recorded in both directions, e.g. vertices 0 and 1 give the
				// mappings 1 to 0, then 0 to 1.
				if (j != k && Vector3.Distance(verts[j], verts[k]) < 0.1f && (k != j)) {
					indices.Add(k);
					replace.Add(j);
				}
			}
		}
		// change the triangles accordingly		
		var tris = mesh.triangles;
		for (int j=0; j<tris.GetLength(0); j++) {
			for (int k=0; k<indices.length; k++) {				
				// Mappings apply in list order, so in that example an index of 1 becomes 0, then 1
				// again, and an index of 0 becomes 1, leaving both as 1.
				if (tris[j] == (int)indices[k]) tris[j] = ((int)replace[k]);
			}
		}

		mesh.triangles = tris;
	}
	
	/// <summary>
	/// Sends s to the console through print.
	/// </summary>
	public virtual void trace(object s) {
       	print(s);
	}
	
}
