/*
 * Pushes the attached rigidbody each physics step, using axis input when simulateAccelerometer is
 * set and device tilt otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class Controller : MonoBehaviour
{
    public float force;

    public bool simulateAccelerometer;

    public Controller()
    {
        this.force = 1f;
    }

    public virtual void FixedUpdate()
    {
        UnityEngine.Vector3 direction = default(UnityEngine.Vector3);
        if (this.simulateAccelerometer)
        {
            direction.x = UnityEngine.Input.GetAxis("Horizontal");
            direction.z = UnityEngine.Input.GetAxis("Vertical");
        }
        else
        {
            // Tilt axes are swapped and y is negated, e.g. acceleration (0.3, -0.5) pushes x 0.5,
            // z 0.3; longer vectors are normalized.
            direction.x = - UnityEngine.Input.acceleration.y;
            direction.z = UnityEngine.Input.acceleration.x;
            if (direction.sqrMagnitude > 1)
            {
                direction.Normalize();
            }
        }
        this.rigidbody.AddForce(direction * this.force);
    }

    public virtual void Start()
    {
    }
}
