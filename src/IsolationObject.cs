using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Records an object's layer so its renderers can be moved to an isolation layer and back.
/// </summary>
[Serializable]
public class IsolationObject
{
    public GameObject target;

    public int isolationLayer;

    /// <summary>
    /// Holds the root's layer only; on reset every renderer child gets this one value, losing
    /// differing child layers.
    /// </summary>
    public int formerLayerMask;

    public IsolationObject()
    {
    }

    public virtual void isolate(GameObject _target, int _isolationLayer)
    {
        this.target = _target;
        this.isolationLayer = _isolationLayer;
        this.formerLayerMask = this.target.layer;
        // Only objects carrying a Renderer are moved; other children keep their layer.
        Component[] componentsInChildren = this.target.GetComponentsInChildren(typeof(Renderer), true);
        int num = 0;
        Component[] array = componentsInChildren;
        checked
        {
            for (int length = array.Length; num < length; num = unchecked(num + 1))
            {
                Renderer renderer = array[num] as Renderer;
                GameObject gameObject = renderer.gameObject;
                gameObject.layer = this.isolationLayer;
            }
        }
    }

    public virtual void resetlayer()
    {
        // A destroyed target is skipped, leaving nothing to restore.
        if (this.target != null)
        {
            Component[] componentsInChildren = this.target.GetComponentsInChildren(typeof(Renderer), true);
            int num = 0;
            Component[] array = componentsInChildren;
            checked
            {
                for (int length = array.Length; num < length; num = unchecked(num + 1))
                {
                    Renderer renderer = array[num] as Renderer;
                    GameObject gameObject = renderer.gameObject;
                    gameObject.layer = this.formerLayerMask;
                }
            }
        }
    }

    public virtual void destroy()
    {
        this.target = null;
    }

    public virtual void Main()
    {
    }
}
