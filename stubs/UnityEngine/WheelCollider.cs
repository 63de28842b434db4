// Stand-in for UnityEngine.WheelCollider, WheelFrictionCurve, WheelHit and JointSpring (the engine's
// vehicle wheel): keeps what scripts set; the ground test is a ray cast down the suspension.
using System;

namespace UnityEngine
{
    public struct JointSpring
    {
        public float spring;
        public float damper;
    }

    public struct WheelFrictionCurve
    {
        public float extremumSlip;
        public float extremumValue;
        public float asymptoteSlip;
        public float asymptoteValue;
        public float stiffness;
    }

    public struct WheelHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public Vector3 forwardDir;
        public Vector3 sidewaysDir;
    }

    public class WheelCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float suspensionDistance = 0.1f;
        public JointSpring suspensionSpring;
        public float mass = 1f;
        public WheelFrictionCurve forwardFriction;
        public WheelFrictionCurve sidewaysFriction;
        public float motorTorque;
        public float brakeTorque;
        // Degrees about the wheel's up axis.
        public float steerAngle;

        // The wheel's rotation with its steering applied.
        private Quaternion steeredRotation
        {
            get { return transform.rotation * Quaternion.AngleAxis(steerAngle, Vector3.up); }
        }

        public override Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(center), new Vector3(radius, radius, radius) * 2f); }
        }

        // Wheels are not hit by ray casts.
        internal override bool Intersect(Ray ray, float distance, ref RaycastHit hit)
        {
            return false;
        }

        // Revolutions per minute that roll the body's speed along the wheel's forward axis.
        public float rpm
        {
            get
            {
                Rigidbody body = attachedRigidbody;
                if (body == null || radius <= 0f)
                {
                    return 0f;
                }
                float v = Vector3.Dot(body.velocity, steeredRotation * Vector3.forward);
                return v / (2f * Mathf.PI * radius) * 60f;
            }
        }

        // Casts from the wheel's centre down its up axis over suspensionDistance + radius against
        // the solid colliders that are not on the wheel's own body.
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            if (!IsLive())
            {
                return false;
            }
            Rigidbody body = attachedRigidbody;
            Ray ray = new Ray(transform.TransformPoint(center), -transform.up);
            RaycastHit nearest = new RaycastHit();
            bool found = false;
            foreach (Collider c in Physics.LiveColliders())
            {
                if (c.isTrigger || c is WheelCollider || (body != null && c.attachedRigidbody == body))
                {
                    continue;
                }
                RaycastHit h = new RaycastHit();
                if (c.Intersect(ray, suspensionDistance + radius, ref h) && (!found || h.distance < nearest.distance))
                {
                    nearest = h;
                    found = true;
                }
            }
            if (!found)
            {
                return false;
            }
            Quaternion rot = steeredRotation;
            hit.collider = nearest.collider;
            hit.point = nearest.point;
            hit.normal = nearest.normal;
            hit.forwardDir = rot * Vector3.forward;
            hit.sidewaysDir = rot * Vector3.right;
            return true;
        }
    }
}
