/*
 * Marks where a terrain tile sits, CENTER by default; EnvironmentsTiler sets the placement on its
 * clones.
 */
using System;
using UnityEngine;

[Serializable]
public class LandScapeController : MonoBehaviour
{
    public LandScapePlacement myLocation;
    public LandScapeController()
    {
        myLocation = LandScapePlacement.CENTER;
    }

    public virtual void CheckLocation()
    {
    }
}
