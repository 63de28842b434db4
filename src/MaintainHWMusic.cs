/*
 * Holds a music source and handles the application pause callback, returning at once when the app
 * is pausing.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MaintainHWMusic : MonoBehaviour
{
	
	public AudioSource myMusic ;
    float currentMusicTime ;

    public virtual void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true) return;
		
    }
}
