// Stand-in for UnityEngine.Collider, BoxCollider, SphereCollider, MeshCollider, PhysicMaterial,
// Collision and Bounds (the engine's collision shapes): plain shapes for ray casts and overlap tests; no simulation.
using System;

namespace UnityEngine
{
    // An axis-aligned box.
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public override string ToString()
        {
            return "Center: " + center + ", Extents: " + extents;
        }
    }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction = 0.6f;
        public float staticFriction = 0.6f;
        public float bounciness;
    }

    public class Collider : Component
    {
        private bool enabledValue = true;
        private PhysicMaterial materialValue;

        public bool isTrigger;

        public bool enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; }
        }

        // As in the engine, reading it gives the collider a material of its own.
        public PhysicMaterial material
        {
            get
            {
                if (materialValue == null)
                {
                    materialValue = new PhysicMaterial();
                }
                return materialValue;
            }
            set { materialValue = value; }
        }

        // The Rigidbody on this object or the nearest parent that has one.
        public Rigidbody attachedRigidbody
        {
            get { return gameObject.GetComponentInParent(typeof(Rigidbody)) as Rigidbody; }
        }

        // The world-space box around the shape.
        public virtual Bounds bounds
        {
            get { return BoxBounds(Vector3.zero, Vector3.one); }
        }

        // Tests the ray against this collider only; a ray that starts inside it does not hit it.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            if (!IsLive())
            {
                return false;
            }
            return Intersect(ray, distance, ref hitInfo);
        }

        internal bool IsLive()
        {
            return !destroyed && enabledValue && gameObject != null && !gameObject.destroyed && gameObject.active;
        }

        internal virtual bool Intersect(Ray ray, float distance, ref RaycastHit hit)
        {
            Bounds b = bounds;
            return IntersectLocalBox(ray.origin, ray.direction, b.min, b.max, distance, ref hit, false);
        }

        // World box around a box given in local space (center, size).
        internal Bounds BoxBounds(Vector3 center, Vector3 size)
        {
            Vector3 h = size * 0.5f;
            Vector3 min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            Vector3 max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
                Vector3 p = transform.TransformPoint(center + corner);
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }

        // Slab test of a ray against the box [min, max]. When local is true, the box is in this
        // object's local space: the ray is taken there and the normal brought back to world.
        internal bool IntersectLocalBox(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max, float distance, ref RaycastHit hit, bool local)
        {
            Vector3 o = origin;
            Vector3 d = direction;
            if (local)
            {
                o = transform.InverseTransformPoint(origin);
                d = transform.InverseTransformPoint(origin + direction) - o;
            }
            float tNear = float.NegativeInfinity;
            float tFar = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i];
                float t2 = (max[i] - o[i]) / d[i];
                float s = -1f;
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                    s = 1f;
                }
                if (t1 > tNear)
                {
                    tNear = t1;
                    axis = i;
                    sign = s;
                }
                tFar = Math.Min(tFar, t2);
            }
            if (axis < 0 || tNear > tFar || tNear < 0f || tNear > distance)
            {
                return false;
            }
            Vector3 n = Vector3.zero;
            n[axis] = sign;
            hit.normal = local ? transform.TransformDirection(n) : n;
            hit.distance = tNear;
            hit.point = origin + direction * tNear;
            hit.collider = this;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get { return BoxBounds(center, size); }
        }

        internal override bool Intersect(Ray ray, float distance, ref RaycastHit hit)
        {
            return IntersectLocalBox(ray.origin, ray.direction, center - size * 0.5f, center + size * 0.5f, distance, ref hit, true);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal Vector3 worldCenter
        {
            get { return transform.TransformPoint(center); }
        }

        // The radius grows with the largest scale axis, as in the engine.
        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        public override Bounds bounds
        {
            get
            {
                float r = worldRadius;
                return new Bounds(worldCenter, new Vector3(r, r, r) * 2f);
            }
        }

        internal override bool Intersect(Ray ray, float distance, ref RaycastHit hit)
        {
            Vector3 c = worldCenter;
            float r = worldRadius;
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction);
            float q = oc.sqrMagnitude - r * r;
            if (q < 0f)
            {
                return false;
            }
            float disc = b * b - q;
            if (disc < 0f)
            {
                return false;
            }
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0f || t > distance)
            {
                return false;
            }
            hit.distance = t;
            hit.point = ray.GetPoint(t);
            hit.normal = (hit.point - c).normalized;
            hit.collider = this;
            return true;
        }
    }

    // Tested by its bounds: the box around its MeshFilter's mesh, or a unit box without one.
    public class MeshCollider : Collider
    {
        public bool smoothSphereCollisions;

        /// <summary>
        /// A ray therefore hits anywhere on this box, even where the mesh has no surface, whereas
        /// Unity's MeshCollider tests the mesh's own triangles.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent(typeof(MeshFilter)) as MeshFilter;
                Mesh mesh = filter != null ? filter.sharedMesh : null;
                Vector3[] vertices = mesh != null ? mesh.vertices : null;
                if (vertices == null || vertices.Length == 0)
                {
                    return BoxBounds(Vector3.zero, Vector3.one);
                }
                Vector3 min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
                Vector3 max = -min;
                foreach (Vector3 v in vertices)
                {
                    Vector3 p = transform.TransformPoint(v);
                    min = Vector3.Min(min, p);
                    max = Vector3.Max(max, p);
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    // What an OnCollisionEnter/Stay receiver learns about the other collider.
    public class Collision
    {
        /// <summary>
        /// Only the other collider is kept here, whereas Unity's Collision also reports contact
        /// points and relative velocity.
        /// </summary>
        internal Collider otherCollider;

        public Collider collider { get { return otherCollider; } }
        public GameObject gameObject { get { return otherCollider.gameObject; } }
        public Rigidbody rigidbody { get { return otherCollider.attachedRigidbody; } }

        public Transform transform { get { return otherCollider.transform; } }
    }
}
