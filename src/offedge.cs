/*
 * Trigger component whose enter handler takes no action.
 */
using System;
using UnityEngine;

[Serializable]
public class offedge : MonoBehaviour
{
    public offedge()
    {
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
    }
}
