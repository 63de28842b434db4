using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Re-parents listed transforms under this object on Awake, before any Start runs.
/// </summary>
[Serializable]
public class ChildrenAssignment : MonoBehaviour
{
    public Transform[] children;

    public ChildrenAssignment()
    {
    }

    public virtual void Awake()
    {
        checked
        {
            int i = 0;
            Transform[] array = this.children;
            // A null entry in children throws and stops the remaining re-parenting.
            while (i < array.Length)
            {
                Transform transform = array[i];
                transform.parent = this.transform;
                i = unchecked(i + 1);
            }
        }
    }

    public virtual void Main()
    {
    }
}
