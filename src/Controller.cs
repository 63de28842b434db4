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
        UnityEngine.Vector3 vector = default(UnityEngine.Vector3);
        if (this.simulateAccelerometer)
        {
            vector.x = UnityEngine.Input.GetAxis("Horizontal");
            vector.z = UnityEngine.Input.GetAxis("Vertical");
        }
        else
        {
            vector.x = - UnityEngine.Input.acceleration.y;
            vector.z = UnityEngine.Input.acceleration.x;
            if (vector.sqrMagnitude > 1)
            {
                vector.Normalize();
            }
        }
        this.rigidbody.AddForce(vector * this.force);
    }

    public virtual void Start()
    {
    }
}
