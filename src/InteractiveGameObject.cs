/*
 * Base class for objects that respond to touches; it answers RayCastManager's grabThisObject
 * message and provides empty touch handlers for subclasses to override.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class InteractiveGameObject : MonoBehaviour
{
    public InteractiveGameObject()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void grabThisObject(GameObject rayCastManager)
    {
        // Replying with performPickUp makes the manager create the InteractionObject for this
        // object, and that object is what later delivers the touch messages.
        rayCastManager.SendMessage("performPickUp", this.gameObject);
    }

    public virtual void onBeginTouch(InteractionObject io)
    {
    }

    public virtual void onMoveTouch(InteractionObject io)
    {
    }

    public virtual void onLostTouch(InteractionObject io)
    {
    }

    public virtual void onStationaryTouch(InteractionObject io)
    {
    }

    public virtual void onEndTouch(InteractionObject io)
    {
    }

    public virtual void onCancelTouch(InteractionObject io)
    {
    }

    public virtual void Main()
    {
    }
}
