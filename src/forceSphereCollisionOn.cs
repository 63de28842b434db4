/*
 * At start, sets smoothSphereCollisions to false on each MeshCollider found on this object and its
 * active children.
 */
using UnityEngine;

[System.Serializable]
public class forceSphereCollisionOn : MonoBehaviour {

	public virtual void Start() {
		Collider[] childMeshColliders =  (Collider[])GetComponentsInChildren(typeof(MeshCollider));
		for (int c=0; c<childMeshColliders.GetLength(0); c++) {
			MeshCollider meshCollider = childMeshColliders[c] as MeshCollider;
			meshCollider.smoothSphereCollisions = false;
		}
	}
}
