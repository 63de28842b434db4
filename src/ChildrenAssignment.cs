/*
 * Reparents each transform listed in children under this object's transform when the component
 * wakes, which happens before any Start methods run.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ChildrenAssignment : MonoBehaviour
{
    public Transform[] children;

    public ChildrenAssignment()
    {
    }

    public virtual void Awake()
    {
        int i = 0;
        while (i < this.children.Length)
        {
            Transform child = this.children[i];
            child.parent = this.transform;
            i++;
        }
    }

    public virtual void Main()
    {
    }
}
