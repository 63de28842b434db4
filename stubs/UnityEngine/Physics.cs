// Stand-in for UnityEngine.Physics (the engine's physics scene): ray casts against the live
// colliders, and after each fixed step the trigger and collision messages of overlapping
// colliders (overlap by their world boxes). Nothing is moved.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        private static Vector3 gravityValue = new Vector3(0f, -9.81f, 0f);
        private static HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>();
        private static HashSet<(Collider, Collider)> collisionPairs = new HashSet<(Collider, Collider)>();

        // Counts the fixed steps done; a Rigidbody starts new force sums when it changes.
        internal static int stepCount;

        public static Vector3 gravity
        {
            get { return gravityValue; }
            set { gravityValue = value; }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
        }

        // The nearest hit on a live collider whose object's layer is in the mask; triggers are hit
        // too, wheels are not, and a collider the ray starts inside is not.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            if (ray.direction.sqrMagnitude == 0f)
            {
                return false;
            }
            bool found = false;
            foreach (Collider c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                RaycastHit h = new RaycastHit();
                if (c.Intersect(ray, distance, ref h) && (!found || h.distance < hitInfo.distance))
                {
                    hitInfo = h;
                    found = true;
                }
            }
            return found;
        }

        // Enabled colliders on active scene objects.
        internal static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (GameObject go in Host.AllObjects())
            {
                if (!go.active)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (c is Collider col && col.IsLive())
                    {
                        list.Add(col);
                    }
                }
            }
            return list;
        }

        private static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x <= bmax.x && bmin.x <= amax.x
                && amin.y <= bmax.y && bmin.y <= amax.y
                && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        // Called by the Host after each fixed step. A pair of overlapping colliders on different
        // bodies, at least one with a Rigidbody: if either is a trigger, both sides get
        // OnTriggerEnter(other) when the overlap starts; otherwise, if a body is not kinematic,
        // both get OnCollisionEnter(Collision) when it starts and OnCollisionStay while it lasts.
        // Each side's message goes to the collider's object and to its Rigidbody's object.
        internal static void Step()
        {
            List<Collider> colliders = LiveColliders();
            colliders.RemoveAll(c => c is WheelCollider);
            int n = colliders.Count;
            var bounds = new Bounds[n];
            var bodies = new Rigidbody[n];
            for (int i = 0; i < n; i++)
            {
                bounds[i] = colliders[i].bounds;
                bodies[i] = colliders[i].attachedRigidbody;
            }
            var triggers = new HashSet<(Collider, Collider)>();
            var collisions = new HashSet<(Collider, Collider)>();
            var messages = new List<(Collider, Collider, string)>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    Rigidbody bi = bodies[i], bj = bodies[j];
                    if ((bi == null && bj == null) || (bi != null && bi == bj) || !Overlap(bounds[i], bounds[j]))
                    {
                        continue;
                    }
                    Collider a = colliders[i], b = colliders[j];
                    if (a.isTrigger || b.isTrigger)
                    {
                        triggers.Add((a, b));
                        if (!triggerPairs.Contains((a, b)) && !triggerPairs.Contains((b, a)))
                        {
                            messages.Add((a, b, "OnTriggerEnter"));
                        }
                    }
                    else if ((bi != null && !bi.isKinematic) || (bj != null && !bj.isKinematic))
                    {
                        collisions.Add((a, b));
                        bool lasting = collisionPairs.Contains((a, b)) || collisionPairs.Contains((b, a));
                        messages.Add((a, b, lasting ? "OnCollisionStay" : "OnCollisionEnter"));
                    }
                }
            }
            triggerPairs = triggers;
            collisionPairs = collisions;
            foreach (var (a, b, message) in messages)
            {
                if (message == "OnTriggerEnter")
                {
                    Send(a, message, b);
                    Send(b, message, a);
                }
                else
                {
                    Send(a, message, new Collision { otherCollider = b });
                    Send(b, message, new Collision { otherCollider = a });
                }
            }
            stepCount++;
        }

        private static void Send(Collider to, string message, object value)
        {
            GameObject go = to.gameObject;
            go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            Rigidbody body = to.attachedRigidbody;
            if (body != null && body.gameObject != go)
            {
                body.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
