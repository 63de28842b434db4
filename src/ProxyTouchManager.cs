/*
 * Turns device input into ProxyTouch records. touches copies each Unity touch with its phase
 * mapped, and getMouseTouch synthesizes one touch from a mouse button. getMouseTouch keeps the
 * previous phase in lastPhase so that a release is reported once. DefaultManager creates a shared
 * instance on first use.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ProxyTouchManager : MonoBehaviour
{
    private static ProxyTouchManager defaultManager;

    public Vector2 lastPos;

    public ProxyTouchPhase lastPhase;

    public ProxyTouchManager()
    {
    }

    public static ProxyTouchManager DefaultManager()
    {
        // Unity objects convert to false once destroyed, so a destroyed manager is replaced by one
        // on a new GameObject.
        if (!defaultManager)
        {
            GameObject go = new GameObject("Default Proxy Touch Manager ");
            defaultManager = (go.AddComponent(typeof(ProxyTouchManager)) as ProxyTouchManager);
        }
        return ProxyTouchManager.defaultManager;
    }

    public virtual int touchCount()
    {
        // Counts a mouse touch on the frame button 0 goes down, while it is held, and on the frame
        // it comes up.
        if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0) || Input.GetMouseButtonDown(0))
        {
            return 1;
        }
        return 0;
    }

    public virtual ProxyTouch[] touches()
    {
        ProxyTouch[] result = null;
        HashArray touchList = new HashArray();
        Touch[] touches = Input.touches;
        for (int i = 0; i < touches.Length; i++)
        {
            Touch touch = touches[i];
            ProxyTouch proxyTouch = new ProxyTouch();
            proxyTouch.fingerId = touch.fingerId;
            proxyTouch.deltaTime = touch.deltaTime;
            proxyTouch.deltaPosition = touch.deltaPosition;
            proxyTouch.position = touch.position;
            // Any phase without a case maps to ProxyTouchPhase.Null.
            switch (touch.phase)
            {
            case TouchPhase.Began:
                proxyTouch.phase = ProxyTouchPhase.Began;
                break;
            case TouchPhase.Moved:
                proxyTouch.phase = ProxyTouchPhase.Moved;
                break;
            case TouchPhase.Stationary:
                proxyTouch.phase = ProxyTouchPhase.Stationary;
                break;
            case TouchPhase.Ended:
                proxyTouch.phase = ProxyTouchPhase.Ended;
                break;
            case TouchPhase.Canceled:
                proxyTouch.phase = ProxyTouchPhase.Canceled;
                break;
            default:
                proxyTouch.phase = ProxyTouchPhase.Null;
                break;
            }
            touchList.Add(proxyTouch);
        }
        int length = touchList.length;
        result = new ProxyTouch[length];
        // With no touches this returns an empty array, not null.
        if (length > 0)
        {
            for (int i = 0; i < length; i++)
            {
                result[i] = (touchList.Get(i) as ProxyTouch);
            }
        }
        return result;
    }

    public virtual ProxyTouch getMouseTouch(int button)
    {
        ProxyTouch proxyTouch = new ProxyTouch();
        proxyTouch.fingerId = 0;
        proxyTouch.deltaTime = Time.deltaTime;
        // Measured from lastPos; e.g. lastPos (100, 50) and the mouse at (110, 60) give (10, 10).
        // The mouse position's z is dropped by the Vector2 conversion.
        proxyTouch.deltaPosition = -this.lastPos + (Vector2) Input.mousePosition;
        proxyTouch.position = Input.mousePosition;
        // Down is checked before held because GetMouseButton is also true on the press frame, and
        // that frame must report Began.
        if (Input.GetMouseButtonDown(button))
        {
            proxyTouch.phase = ProxyTouchPhase.Began;
        }
        else if (Input.GetMouseButton(button))
        {
            proxyTouch.phase = ProxyTouchPhase.Moved;
        }
        else if (Input.GetMouseButtonUp(button))
        {
            proxyTouch.phase = ProxyTouchPhase.Ended;
        }
        else if (this.lastPhase == ProxyTouchPhase.Ended || this.lastPhase == ProxyTouchPhase.Null)
        {
            proxyTouch.phase = ProxyTouchPhase.Null;
        }
        else
        {
            proxyTouch.phase = ProxyTouchPhase.Ended;
        }
        this.lastPhase = proxyTouch.phase;
        return proxyTouch;
    }

    public virtual void Main()
    {
    }
}
