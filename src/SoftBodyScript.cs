using UnityEngine;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class SoftBodyScript : MonoBehaviour {
	public float meshScale = 1;
	
	private MeshFilter filter;
	public GameObject ballObject;
	private Array ballList;
	private Array groups = new Array();	
	private bool found;
	private string done;	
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
		// Scaling must come before merging, because the 0.1 merge distance is measured on the
		// scaled vertices.
		forceBallSize();
		mergeVertices();
		
		filter = gameObject.GetComponent(typeof(MeshFilter)) as MeshFilter;
		Mesh verts = filter.mesh;
		int[] tris = verts.triangles;
		var mverts = verts.vertices;
		trace("verts "+mverts.GetLength(0)+" "+tris.GetLength(0));
		var cnt = 0;		
		
		// warp in the balls..
		foreach (var v in mverts) {
			bool first = false;			
			foreach (GameObject ball in ballList) {				
				// Balls stand at the vertices' world positions.
				if (Vector3.Distance(transform.TransformPoint(v), ball.transform.position) < 0.1f) {					
					first = true;
					// A vertex near an existing ball adds a second reference to it, so ballList
					// keeps one entry per vertex index.
					ballList.Add(ball);
					break;
				}
			}
			
			if (first == false) {
				cnt+=1;
				var tmp = (GameObject)Object.Instantiate(ballObject, transform.TransformPoint(v), Quaternion.identity);
				ballList.Add(tmp);									
			}	
				
		}
		if (madeTemplate) Object.Destroy(ballObject);
		
		
		for (int j = 0; j < tris.GetLength(0); j+=3) {
			var b = tris[j];
			var c1 = tris[j+1];
			var c2 = tris[j+2];
			
			
			// Edge keys put the lower index first, so a shared edge is linked once either way.
			done = ""+Mathf.Min(b,c1)+"_"+Mathf.Max(b,c1);
			foreach (var i in groups) {
				if (object.Equals(i, done)) 
					found = true;
			}			
			 
			if (found == false) {
				connectBodys( (GameObject)ballList[b], (GameObject)ballList[c1]);
				groups.Add( done );
			}				
			
			found = false;			
			done = ""+Mathf.Min(c1,c2)+"_"+Mathf.Max(c1,c2);
			foreach (var i in groups) {
				if (object.Equals(i, done)) 
					found = true;
			}
			
			if (found == false) {
				connectBodys( (GameObject)ballList[c1], (GameObject)ballList[c2]);
				groups.Add( done );
			}
			found = false;
			done = ""+Mathf.Min(c2,b)+"_"+Mathf.Max(c2,b);
			foreach (var i in groups) {
				if (object.Equals(i, done)) 
					found = true;
			}
			
			if (found == false) {
				connectBodys( (GameObject)ballList[c2], (GameObject)ballList[b]);
				groups.Add( done );
			}						
			found = false;
		}
		print("softbody.Start : vert length " + mverts.GetLength(0) + " tris :" + filter.mesh.triangles.GetLength(0) + " balllist :"+cnt+" links maade:"+links);
	}
	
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
		Mesh mesh = filter.mesh;
		
		var verts = mesh.vertices;
		// The mesh follows the ball at index 1, and vertices are written relative to it; this
		// needs at least two vertices.
		var aBall = (GameObject)ballList[1];
		var center = aBall.rigidbody.position;
		transform.position = center;
		
		for (int j = 0; j < verts.GetLength(0) ; j++) {
			// Vertices without a ball keep their previous position.
			if (ballList.length > j) {
					var l = (GameObject)ballList[j];
					verts[j]  = -center + l.rigidbody.position;
			}
		}
			
		mesh.vertices = verts;
		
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
	
	public virtual void mergeVertices() {
		filter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		Mesh mesh = filter.mesh;
		var verts = mesh.vertices;
		// Every pair closer than 0.1 is recorded both ways, so close groups may be remapped more
		// than once.
		var indices = new Array();
		var replace = new Array();
		
		for (int j=0; j<verts.GetLength(0); j++) {
			for (int k=0; k<verts.GetLength(0); k++) {								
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
				// Replacements apply in list order, and a later entry can overwrite an earlier
				// one.
				if (tris[j] == (int)indices[k]) tris[j] = ((int)replace[k]);
			}
		}

		mesh.triangles = tris;
	}
	
	public virtual void trace(object s) {
       	print(s);
	}
	
}
