// Stand-in for the Unity engine (UnityEngine): plain state holders and the player loop; no rendering, sound or physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezePosition = 3,
        FreezeAll = 7
    }

    /// <summary>No simulation: gravity is a value, raycasts test the bounds of live 2D colliders.</summary>
    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
        public static bool queriesHitTriggers { get; set; } = true;

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : default;
        }

        /// <summary>Every live, enabled collider whose bounds the ray crosses, nearest first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 dir = direction.normalized;
            if (dir == Vector2.zero) return hits.ToArray();
            foreach (GameObject go in Scene.objects)
            {
                if (!go.m_live || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.m_components)
                {
                    if (c is Collider2D col && col.enabled && (queriesHitTriggers || !col.isTrigger) && Intersect(col.bounds, origin, dir, distance, out float t, out Vector2 normal))
                        hits.Add(new RaycastHit2D(col, origin + dir * t, normal, t, float.IsInfinity(distance) ? 0f : t / distance));
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        /// <summary>Slab test of a ray against the bounds' x/y box; t is 0 when starting inside.</summary>
        static bool Intersect(Bounds b, Vector2 origin, Vector2 dir, float distance, out float t, out Vector2 normal)
        {
            double tMin = 0, tMax = distance;
            normal = -dir;
            t = 0f;
            Vector3 lo = b.min, hi = b.max;
            for (int axis = 0; axis < 2; axis++)
            {
                double o = axis == 0 ? origin.x : origin.y;
                double d = axis == 0 ? dir.x : dir.y;
                double min = axis == 0 ? lo.x : lo.y;
                double max = axis == 0 ? hi.x : hi.y;
                if (Math.Abs(d) < 1e-9)
                {
                    if (o < min || o > max) return false;
                    continue;
                }
                double t1 = (min - o) / d, t2 = (max - o) / d;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tMin)
                {
                    tMin = t1;
                    normal = axis == 0 ? new Vector2(d > 0 ? -1f : 1f, 0f) : new Vector2(0f, d > 0 ? -1f : 1f);
                }
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            t = (float)tMin;
            return true;
        }
    }

    public struct RaycastHit2D
    {
        readonly Collider2D m_collider;

        internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance, float fraction)
        {
            m_collider = collider;
            this.point = point;
            this.normal = normal;
            this.distance = distance;
            this.fraction = fraction;
        }

        public Collider2D collider => m_collider;
        public Transform transform => m_collider is null ? null : m_collider.transform;
        public Rigidbody2D rigidbody => m_collider is null ? null : m_collider.attachedRigidbody;
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public float fraction { get; set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.m_collider != null;
    }

    /// <summary>Holds a body's state; nothing moves it except the code that sets it.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float drag { get; set; }
        public float mass { get; set; } = 1f;
        public RigidbodyType2D bodyType { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }
        public bool simulated { get; set; } = true;

        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }

        /// <summary>The transform's position.</summary>
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }

        /// <summary>The transform's z angle.</summary>
        public float rotation { get => transform.eulerAngles.z; set => transform.rotation = Quaternion.Euler(0f, 0f, value); }

        /// <summary>Force: velocity += force / mass * fixedDeltaTime; Impulse: velocity += force / mass.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // Unity gathers a Force and applies it at the next physics step, but here velocity
            // changes at once, and a frozen axis loses its share of the change.
            if (bodyType != RigidbodyType2D.Dynamic) return;
            Vector2 dv = force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) dv.x = 0f;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) dv.y = 0f;
            velocity += dv;
        }

        /// <summary>
        /// Unity moves the body to this point during the next physics step, but here the transform
        /// is placed at once.
        /// </summary>
        public void MovePosition(Vector2 position) => this.position = position;
    }

    /// <summary>A 2D shape; bounds are its local shape through the transform.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>(true);
        public virtual Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.zero);

        public bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }

        /// <summary>Bounds of the given local points (around offset) in world space.</summary>
        internal Bounds BoundsOf(Vector2[] localPoints)
        {
            if (localPoints.Length == 0) return new Bounds(transform.TransformPoint(offset), Vector3.zero);
            var b = new Bounds(transform.TransformPoint(localPoints[0] + offset), Vector3.zero);
            foreach (Vector2 p in localPoints)
            {
                b.Encapsulate(transform.TransformPoint(p + offset));
            }
            return b;
        }

        internal Bounds BoxBounds(Vector2 size)
        {
            float hx = size.x / 2f, hy = size.y / 2f;
            return BoundsOf(new[] { new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy) });
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public override Bounds bounds => BoxBounds(size);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float d = 2f * radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                return new Bounds(transform.TransformPoint(offset), new Vector3(d, d, 0f));
            }
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        public override Bounds bounds => BoundsOf(points ?? Array.Empty<Vector2>());
    }

    /// <summary>What the host passes with OnCollisionEnter2D/Stay/Exit: the other collider.</summary>
    public class Collision2D
    {
        public Collision2D(Collider2D collider, Collider2D otherCollider = null)
        {
            this.collider = collider;
            this.otherCollider = otherCollider;
        }

        public Collider2D collider { get; }
        public Collider2D otherCollider { get; }
        public GameObject gameObject => collider is null ? null : collider.gameObject;
        public Transform transform => collider is null ? null : collider.transform;
        public Rigidbody2D rigidbody => collider is null ? null : collider.attachedRigidbody;
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }
    }

    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor { get; set; }
    }

    public class HingeJoint2D : AnchoredJoint2D
    {
    }

    public class FixedJoint2D : AnchoredJoint2D
    {
    }
}
