/*
 * Scrolls each listed material's main texture offset every frame by its matching displace
 * velocity, wrapping each component back into the 0 to 1 range.
 */
using UnityEngine;

[System.Serializable]
public class MaterialOffsetController : MonoBehaviour {
	
	public Material[] materials;
	public Vector2[] displace;
	public Vector2[] offset;
	
	private bool isActive;
	public virtual void Start() {
		// The three arrays are matched by index, so Update works only when all lengths agree;
		// otherwise it prints a warning and stays idle.
		if (materials.Length == displace.Length && materials.Length == offset.Length) {
			isActive=true;	
		} else {
		   print("OFFSET CONTROLLER NOT CONFIGURED PROPERLY");	
		}
	}
	
	public virtual void Update() {
		if (isActive) {
			for (int i=0; i<materials.Length; i++) {
			   offset[i] += Time.deltaTime * displace[i];
				// clamp to [0,1]
				offset[i].x = offset[i].x <= 1 ? offset[i].x : offset[i].x-1;	
				offset[i].x = offset[i].x >= 0 ? offset[i].x : offset[i].x + 1;
				
				offset[i].y = offset[i].y <= 1 ? offset[i].y : offset[i].y-1;	
				offset[i].y = offset[i].y >= 0 ? offset[i].y : offset[i].y + 1;
				
				materials[i].mainTextureOffset = offset[i];
			}
		}
	}
}
