/*
 * Uses MonoBehaviour.Invoke to call goGame by name three seconds after Start, on a component that
 * holds a light and a mesh filter.
 */
using System;
using UnityEngine;

[Serializable]
public class LogoDeformer : MonoBehaviour
{
  
   public Light myLight;
	public MeshFilter meshFilter;
	
	public virtual void Start()
    {
		
        Invoke("goGame", 3);
    }

    public virtual void Update()
    {
		
    }
	
	public virtual void goGame()
	{
		
	}
	
	
}
