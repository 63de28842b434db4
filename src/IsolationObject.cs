/*
 * Records one object moved onto the isolation layer so that it can be moved back. isolate saves
 * the target's own layer and sets the layer of each renderer-bearing object under it, and
 * resetlayer writes the saved layer back to those objects.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class IsolationObject
{
    public GameObject target;

    public int isolationLayer;

    public int formerLayerMask;

    public IsolationObject()
    {
    }

    public virtual void isolate(GameObject _target, int _isolationLayer)
    {
        this.target = _target;
        this.isolationLayer = _isolationLayer;
        // Only the target's own layer is saved, so after resetlayer each object with a renderer
        // under it ends up on that one layer, whatever layer it had before.
        this.formerLayerMask = this.target.layer;
        Component[] renderers = this.target.GetComponentsInChildren(typeof(Renderer), true);
        for (int i = 0; i < renderers.Length; i++)
        {
            Renderer renderer = renderers[i] as Renderer;
            renderer.gameObject.layer = this.isolationLayer;
        }
    }

    public virtual void resetlayer()
    {
        if (this.target != null)
        {
            Component[] renderers = this.target.GetComponentsInChildren(typeof(Renderer), true);
            for (int i = 0; i < renderers.Length; i++)
            {
                Renderer renderer = renderers[i] as Renderer;
                renderer.gameObject.layer = this.formerLayerMask;
            }
        }
    }

    public virtual void destroy()
    {
        // After this call, resetlayer does nothing for this record.
        this.target = null;
    }

    public virtual void Main()
    {
    }
}
