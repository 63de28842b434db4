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

    /// <summary>
    /// Lazy singleton; the check uses Unity's object truthiness, so a destroyed manager is
    /// recreated.
    /// </summary>
    public static ProxyTouchManager DefaultManager()
    {
        if (!defaultManager)
        {
            GameObject gameObject = new GameObject("Default Proxy Touch Manager ");
            defaultManager = (gameObject.AddComponent(typeof(ProxyTouchManager)) as ProxyTouchManager);
        }
        return ProxyTouchManager.defaultManager;
    }

    /// <summary>
    /// Mouse count is 0 or 1, counting the down and up frames.
    /// </summary>
    public virtual int touchCount()
    {
        if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0) || Input.GetMouseButtonDown(0))
        {
            return 1;
        }
        return 0;
    }

    public virtual ProxyTouch[] touches()
    {
        ProxyTouch[] array = null;
        HashArray hashArray = new HashArray();
        Touch[] touches = Input.touches;
        for (int i = 0; i < touches.Length; i++)
        {
            Touch touch = touches[i];
            ProxyTouch value = new ProxyTouch();
            value.fingerId = touch.fingerId;
            value.deltaTime = touch.deltaTime;
            value.deltaPosition = touch.deltaPosition;
            value.position = touch.position;
            // Unknown Unity phases map to Null, which RayCastManager ignores and returns
            // unclaimed.
            switch (touch.phase)
            {
            case TouchPhase.Began:
                value.phase = ProxyTouchPhase.Began;
                break;
            case TouchPhase.Moved:
                value.phase = ProxyTouchPhase.Moved;
                break;
            case TouchPhase.Stationary:
                value.phase = ProxyTouchPhase.Stationary;
                break;
            case TouchPhase.Ended:
                value.phase = ProxyTouchPhase.Ended;
                break;
            case TouchPhase.Canceled:
                value.phase = ProxyTouchPhase.Canceled;
                break;
            default:
                value.phase = ProxyTouchPhase.Null;
                break;
            }
            hashArray.Add(value);
        }
        int length = hashArray.length;
        array = new ProxyTouch[length];
        if (length > 0)
        {
            for (int i = 0; i < length; i++)
            {
                array[i] = (hashArray.Get(i) as ProxyTouch);
            }
        }
        return array;
    }

    /// <summary>
    /// Always reports finger 0; lastPos is never updated here, so the delta is measured from a
    /// fixed point.
    /// </summary>
    public virtual ProxyTouch getMouseTouch(int ID)
    {
        ProxyTouch proxyTouch = new ProxyTouch();
        proxyTouch.fingerId = 0;
        proxyTouch.deltaTime = Time.deltaTime;
        proxyTouch.deltaPosition = -this.lastPos + (Vector2) Input.mousePosition;
        proxyTouch.position = Input.mousePosition;
        if (Input.GetMouseButtonDown(ID))
        {
            proxyTouch.phase = ProxyTouchPhase.Began;
        }
        else if (Input.GetMouseButton(ID))
        {
            proxyTouch.phase = ProxyTouchPhase.Moved;
        }
        else if (Input.GetMouseButtonUp(ID))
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
