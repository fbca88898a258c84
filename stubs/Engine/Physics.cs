// Stand-in for UnityEngine's physics types (no Unity here): colliders as world axis-aligned boxes, rigidbodies that hold values, raycasts against collider bounds.
using System;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public void Encapsulate(Vector3 point)
        {
            Vector3 a = min, b = max;
            a = new Vector3(Math.Min(a.x, point.x), Math.Min(a.y, point.y), Math.Min(a.z, point.z));
            b = new Vector3(Math.Max(b.x, point.x), Math.Max(b.y, point.y), Math.Max(b.z, point.z));
            center = (a + b) * 0.5f;
            extents = (b - a) * 0.5f;
        }

        static bool Slab(float o, float d, float lo, float hi, ref float t0, ref float t1)
        {
            if (d == 0)
            {
                return o >= lo && o <= hi;
            }
            float a = (lo - o) / d, b = (hi - o) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }

        public bool IntersectRay(Ray ray, out float distance)
        {
            Vector3 o = ray.origin, d = ray.direction, a = min, b = max;
            float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
            bool hit = Slab(o.x, d.x, a.x, b.x, ref t0, ref t1) && Slab(o.y, d.y, a.y, b.y, ref t0, ref t1)
                && Slab(o.z, d.z, a.z, b.z, ref t0, ref t1) && t1 >= 0;
            distance = hit ? t0 : 0;
            return hit;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        Vector3 dir;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            dir = direction.normalized;
        }

        public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        /// <summary>
        /// A collider that is not a box has a zero-size box at its transform position here, so a
        /// TerrainCollider is hit only at that point; Unity uses the collider's real shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    b.Encapsulate(transform.TransformPoint(center + new Vector3(((i & 1) - 0.5f) * size.x, ((i >> 1 & 1) - 0.5f) * size.y, ((i >> 2 & 1) - 0.5f) * size.z)));
                }
                return b;
            }
        }
    }

    public class TerrainCollider : Collider
    {
    }

    /// <summary>
    /// Velocity is only stored here; no physics step moves the object by it, as Unity's simulation
    /// does.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Vector3 normal;
    }

    public static class Physics
    {
        /// <summary>
        /// Rays are tested against each collider's world axis-aligned bounds, so a rotated
        /// BoxCollider is hit on its enclosing box; Unity tests the actual oriented shape and also
        /// takes a layer mask and a trigger option, which this stub lacks.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            Ray ray = new Ray(origin, direction);
            hitInfo = new RaycastHit();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                Bounds b = c.bounds;
                float d;
                if (c.enabled && b.IntersectRay(ray, out d) && d >= 0 && d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance))
                {
                    Vector3 p = ray.origin + ray.direction * d, q = p - b.center, e = b.extents;
                    float x = Math.Abs(q.x) - e.x, y = Math.Abs(q.y) - e.y, z = Math.Abs(q.z) - e.z;
                    hitInfo.collider = c;
                    hitInfo.distance = d;
                    hitInfo.point = p;
                    hitInfo.normal = x >= y && x >= z ? new Vector3(Math.Sign(q.x), 0, 0) : y >= z ? new Vector3(0, Math.Sign(q.y), 0) : new Vector3(0, 0, Math.Sign(q.z));
                }
            }
            return hitInfo.collider != null;
        }
    }
}
