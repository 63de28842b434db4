/*
 * On start, tells the shared SceneHopper to load the scene it has queued.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneHopperHelper : MonoBehaviour
{



	public virtual void Start()
    {
         SceneHopper.DefaultCenter().TimeToGo();
    }

	public virtual void Update()
    {

    }

}
