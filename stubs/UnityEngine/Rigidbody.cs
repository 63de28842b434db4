// Stand-in for UnityEngine.Rigidbody (the engine's physics body): keeps what scripts set and sums
// the forces and torques added since the last fixed step; it does not move by itself.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        private Vector3 forceSum;
        private Vector3 torqueSum;
        private int sumStep = -1;

        public Vector3 velocity;
        public Vector3 angularVelocity;
        // In the body's local space.
        public Vector3 centerOfMass;
        public float mass = 1f;
        public float drag;
        public bool isKinematic;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public Vector3 worldCenterOfMass
        {
            get { return transform.TransformPoint(centerOfMass); }
        }

        // World-space sums of the forces and torques added since the last fixed step ended. After a
        // step they stay readable until the first force or torque added for the next one.
        public Vector3 addedForce { get { return forceSum; } }
        public Vector3 addedTorque { get { return torqueSum; } }

        private void BeginSum()
        {
            if (sumStep != Physics.stepCount)
            {
                sumStep = Physics.stepCount;
                forceSum = Vector3.zero;
                torqueSum = Vector3.zero;
            }
        }

        public void AddForce(Vector3 force)
        {
            BeginSum();
            forceSum += force;
        }

        public void AddForce(float x, float y, float z)
        {
            AddForce(new Vector3(x, y, z));
        }

        public void AddTorque(Vector3 torque)
        {
            BeginSum();
            torqueSum += torque;
        }

        // The torque is given in the body's local space.
        public void AddRelativeTorque(Vector3 torque)
        {
            AddTorque(transform.TransformDirection(torque));
        }

        // Pushes the body away from the explosion, full force at its centre falling to none at the
        // radius (full force everywhere with radius 0); the push direction is taken from a point
        // upwardsModifier below the explosion. Applied at the centre of mass, so it adds no torque.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f);
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 body = worldCenterOfMass;
            float distance = Vector3.Distance(body, explosionPosition);
            float scale = 1f;
            if (explosionRadius > 0f)
            {
                if (distance > explosionRadius)
                {
                    return;
                }
                scale = 1f - distance / explosionRadius;
            }
            Vector3 from = explosionPosition - new Vector3(0f, upwardsModifier, 0f);
            AddForce((body - from).normalized * explosionForce * scale);
        }
    }
}
