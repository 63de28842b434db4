/*
 * Loads the scene named by loadFirstLevel, HWFirstPersistent by default, 0.3 seconds after this
 * component starts.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneHopperBegin : MonoBehaviour
{
   
    public string loadFirstLevel;

    public SceneHopperBegin()
    {
        loadFirstLevel = "HWFirstPersistent";
    }

    public virtual void Start()
    {
        Invoke("goStart", 0.3f);
    }

    public virtual void goStart()
    {
     
        Application.LoadLevel(loadFirstLevel);
    }
}
