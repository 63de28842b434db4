/*
 * Destroys its own game object two seconds after it awakens.
 */
using System;
using UnityEngine;

[Serializable]
public class stardustdeath : MonoBehaviour
{
    public stardustdeath()
    {
    }

    public virtual void Awake()    {
        UnityEngine.Object.Destroy(this.gameObject, 2);
    }
}
