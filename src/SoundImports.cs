/*
 * Holds an array of audio clips on a component that survives scene loads.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SoundImports : MonoBehaviour
{
   public AudioClip[] sounds ;

    public virtual void Start()
    {

       DontDestroyOnLoad(this);
    }

}
