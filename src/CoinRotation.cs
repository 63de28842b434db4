/*
 * Spins an object in steps. After initialDelay it rests for pauseTime seconds, then turns by
 * rotationAmount about rAxis over spinTime seconds, and repeats. UpdateCenter drives performUpdate
 * after Start registers the object, and DestroyMe unregisters it. passTime marks when the current
 * phase began.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinRotation : MonoBehaviour
{
    public Vector3 rAxis;
    public float initialDelay;
    public float pauseTime;
    public float spinTime;
    public float rotationAmount;
    public bool forceUpRot;
    private float lastRot;
    private float startRot;
    private float passTime;
    private Transform trans;
    private bool rotating;
    public CoinRotation()
    {
        rAxis = new Vector3(0, 1, 0);
        pauseTime = 3;
        spinTime = 0.2f;
        rotationAmount = -180;
    }

    public virtual void Start()
    {
        // forceUpRot uses the object's own up direction at Start instead of the world y axis.
        if (forceUpRot) rAxis = transform.up;
        trans = transform;
        passTime = Time.time + initialDelay;
        UpdateCenter.DefaultCenter().addUpdateObject(gameObject);
    }

    public virtual void DestroyMe()
    {
        UpdateCenter.DefaultCenter().removeUpdateObject(gameObject);
    }

    public virtual void performUpdate()
    {
        float dt = Time.time - passTime;
        float per = 0;
        if (rotating)
        {
            per = dt / spinTime;
            // The clamp makes the last frame land exactly on rotationAmount, so the per == 1 test
            // below can end the spin; e.g. a 0.25 s frame into a 0.2 s spin gives 1.25, clamped to
            // 1.
            if (per >= 1) per = 1;
            // Rotates only by the change since the last frame, e.g. at per 0.5 with -180 the total
            // reaches -90. lastRot is set back when a spin ends, so each spin starts from startRot.
            trans.RotateAround(trans.position, rAxis, -lastRot + startRot + rotationAmount * per);
            lastRot = startRot + rotationAmount * per;
            if (per == 1)
            {
                rotating = false;
                lastRot = startRot;
                passTime = Time.time;
            }
        } else {
            per = dt / pauseTime;
            if (per >= 1)
            {
                rotating = true;
                // A new spin begins on the frame the pause runs out, and its per counts from this
                // time.
                passTime = Time.time;
            }
        }
    }
}
