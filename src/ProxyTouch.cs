/*
 * Plain data for one pointer contact, filled from a Unity touch or synthesized from the mouse.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ProxyTouch
{
    public Vector2 position;

    public ProxyTouchPhase phase;

    public Vector2 deltaPosition;

    public float deltaTime;

    public int tapCount;

    public int fingerId;

    public ProxyTouch()
    {
    }

    public virtual void Main()
    {
    }
}
