/*
 * Tracks one finger's hold on a target GameObject. createIO records the finger, the target, its
 * collider and the grab time. Each touch-phase method stores the latest ProxyTouch in evt and then
 * sends a matching on-message to the target, with this object as the argument. RayCastManager
 * keeps these objects in a list and calls the phase methods each frame, so receivers read evt,
 * touchPosition and touchNormal from the object they are passed.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class InteractionObject
{
    public int fingerId;

    public GameObject target;

    public float grabTime;

    public ProxyTouch evt;

    public Vector3 touchPosition;

    public Vector3 touchNormal;

    public bool isFinished;

    public bool useCollider;

    public Collider coll;

    public InteractionObject()
    {
        // Interactions raycast against coll on each move by default; swipe interactions turn this
        // off.
        this.useCollider = true;
    }

    public virtual void createIO(int fId, GameObject _target)
    {
        this.coll = _target.collider;
        this.target = _target;
        this.fingerId = fId;
        this.grabTime = Time.time;
    }

    public virtual void beginTouch(ProxyTouch _evt)
    {
        this.evt = _evt;
        // SendMessage reaches each script on the target that has a matching method, and
        // DontRequireReceiver keeps a target without one from logging an error.
        this.target.SendMessage("onBeginTouch", this, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void lostTouch(ProxyTouch _evt)
    {
        this.evt = _evt;
        this.target.SendMessage("onLostTouch", this, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void moveTouch(ProxyTouch _evt)
    {
        this.evt = _evt;
        this.target.SendMessage("onMoveTouch", this, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void stationaryTouch(ProxyTouch _evt)
    {
        this.evt = _evt;
        this.target.SendMessage("onStationaryTouch", this, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void endTouch(ProxyTouch _evt)
    {
        this.evt = _evt;
        this.target.SendMessage("onEndTouch", this, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void cancelTouch(ProxyTouch _evt)
    {
        this.evt = _evt;
        this.target.SendMessage("onCancelTouch", this, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void clearUpTouch()
    {
        this.target.SendMessage("onClearUpTouch", this, SendMessageOptions.DontRequireReceiver);
    }
}
