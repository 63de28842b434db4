/*
 * At start, gives each material a texture chosen by the current quality: lightTextures on LOW,
 * heavyTextures on MEDIUM or HIGH, then hides every child renderer, inactive ones included.
 */
using UnityEngine;

[System.Serializable]
public class MaterialScaler : MonoBehaviour {
	public Material[] materials;
	public Texture[] lightTextures;
	public Texture[] heavyTextures;
	
	public virtual void Start() {
		DisplayQuality myLevel = QualityController.DefaultController().getQuality();
		
		// texIndex pairs each material with the texture in the same slot, so both texture arrays
		// need at least as many entries as materials.
		int texIndex = 0;
		foreach (Material m in materials) {
			switch(myLevel) {
				case DisplayQuality.LOW: 
					m.mainTexture = lightTextures[texIndex];
				break;
				case DisplayQuality.HIGH: 
				case DisplayQuality.MEDIUM: 
				Debug.Log("set high");
				m.mainTexture = heavyTextures[texIndex];
				break;
			}
			texIndex++;
		}
		
		Component[] renderers;
		renderers = gameObject.GetComponentsInChildren(typeof(Renderer),true);		
		foreach (Renderer childRenderer in renderers){
			childRenderer.enabled = false;
		}
		
		
	}
	
   	
}
