// Stand-in for Unity's 2D physics: colliders as world polygons, raycasts, bodies that move by their
// velocity (no gravity, no collision response) and trigger messages from overlapping bounds.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct Bounds
    {
        public Vector3 min;
        public Vector3 max;

        /// <summary>
        /// Only x and y are compared, and strictly, so boxes that merely touch do not intersect;
        /// Unity's Bounds also compares z and counts touching faces as intersecting.
        /// </summary>
        public bool Intersects(Bounds o) => min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        public Bounds bounds
        {
            get
            {
                Vector2[] p = WorldPolygon();
                Vector2 min = p.Length > 0 ? p[0] : (Vector2)transform.position, max = min;
                foreach (Vector2 v in p)
                {
                    min = new Vector2(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y));
                    max = new Vector2(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y));
                }
                return new Bounds { min = min, max = max };
            }
        }

        internal virtual Vector2[] LocalPoints() => new Vector2[0];

        internal Vector2[] WorldPolygon()
        {
            Vector2[] p = LocalPoints();
            Vector2[] w = new Vector2[p.Length];
            for (int i = 0; i < p.Length; i++)
            {
                w[i] = transform.TransformPoint(offset + p[i]);
            }
            return w;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2[] LocalPoints()
        {
            float x = size.x / 2, y = size.y / 2;
            return new[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) };
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override Vector2[] LocalPoints() => points;
    }

    public enum ForceMode2D
    {
        Force
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        Vector2 force;
        float torque;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        // Degrees, -180..180 as read from the transform.
        public float rotation
        {
            // Unity's Rigidbody2D keeps rotation unwrapped, so it can pass 360; here it is read
            // back from the transform and wrapped by DeltaAngle.
            get => Mathf.DeltaAngle(0, transform.eulerAngles.z);
            set => transform.rotation = Quaternion.Euler(0, 0, value);
        }

        /// <summary>
        /// Unity moves the body to this point during the next physics step; here the transform is
        /// set at once.
        /// </summary>
        public void MovePosition(Vector2 p) => position = p;
        public void MoveRotation(float angle) => rotation = angle;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            force += f;
        }

        public void AddTorque(float t)
        {
            torque += t;
        }

        internal void Step(float dt)
        {
            // Unit mass and inertia.
            velocity += force * dt;
            angularVelocity += torque * dt;
            force = Vector2.zero;
            torque = 0;
            // Bodies at rest are not written back, so their transforms do not drift.
            if (velocity.x != 0 || velocity.y != 0)
            {
                position += velocity * dt;
            }
            if (angularVelocity != 0)
            {
                rotation += angularVelocity * dt;
            }
        }
    }

    public struct Ray2D
    {
        public Vector2 origin;
        public Vector2 direction;

        public Ray2D(Vector2 origin, Vector2 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector2 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Vector2 normal;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct ContactPoint2D
    {
        public float normalImpulse;
    }

    // Plain data: no step makes collisions, tests fill these in and send the message.
    public class Collision2D
    {
        public ContactPoint2D[] contacts = new ContactPoint2D[0];
        public Collider2D collider;
        public GameObject gameObject;
    }

    public class AreaEffector2D : Behaviour
    {
        public float forceMagnitude;
        public float forceVariation;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();

        static float Cross(Vector2 a, Vector2 b) => a.x * b.y - a.y * b.x;

        static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (c.enabled)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        // The nearest edge the ray enters; a ray starting inside or on a collider passes out of it.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            // With Unity's default settings, a ray that starts inside a collider hits it at
            // distance 0; here only edges the ray enters count, and hits closer than 1e-4 are
            // skipped.
            RaycastHit2D best = new RaycastHit2D { distance = distance };
            Vector2 d = direction.normalized;
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Vector2[] p = WindCounterClockwise(c.WorldPolygon());
                for (int i = 0; i < p.Length; i++)
                {
                    Vector2 a = p[i], e = p[(i + 1) % p.Length] - a;
                    Vector2 n = new Vector2(e.y, -e.x).normalized;
                    float den = Cross(d, e);
                    if (Vector2.Dot(d, n) >= 0 || den == 0)
                    {
                        continue;
                    }
                    float t = Cross(a - origin, e) / den, s = Cross(a - origin, d) / den;
                    if (s >= 0 && s <= 1 && t > 1e-4f && t <= best.distance)
                    {
                        best = new RaycastHit2D { collider = c, point = origin + d * t, normal = n, distance = t };
                    }
                }
            }
            return best.collider != null ? best : default;
        }

        static Vector2[] WindCounterClockwise(Vector2[] p)
        {
            float area = 0;
            for (int i = 0; i < p.Length; i++)
            {
                area += Cross(p[i], p[(i + 1) % p.Length]);
            }
            if (area < 0)
            {
                System.Array.Reverse(p);
            }
            return p;
        }

        static bool Contains(Vector2[] p, Vector2 q)
        {
            bool inside = false;
            for (int i = 0, j = p.Length - 1; i < p.Length; j = i++)
            {
                if ((p[i].y > q.y) != (p[j].y > q.y) && q.x < (p[j].x - p[i].x) * (q.y - p[i].y) / (p[j].y - p[i].y) + p[i].x)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        // Core hook: the collider under a pressed point nearest the camera (lowest z), or null.
        internal static Collider2D PointerTarget(Vector2 worldPoint)
        {
            Collider2D best = null;
            foreach (Collider2D c in Colliders())
            {
                if (Contains(c.WorldPolygon(), worldPoint) && (best == null || c.transform.position.z <= best.transform.position.z))
                {
                    best = c;
                }
            }
            return best;
        }

        // Core hook, after each FixedUpdate step: moves bodies, then sends trigger messages.
        internal static void Step()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.Step(Time.fixedDeltaTime);
            }

            List<Collider2D> cs = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cs.Count; i++)
            {
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider2D a = cs[i], b = cs[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // Overlap is judged on axis-aligned bounds rather than the shapes, so rotated
                    // or non-box colliders can report triggers that Unity's shape tests would not.
                    if (!(a.isTrigger || b.isTrigger) || (ra == null && rb == null) || ra == rb || !a.bounds.Intersects(b.bounds))
                    {
                        continue;
                    }
                    var key = overlaps.Contains((b, a)) ? (b, a) : (a, b);
                    now.Add(key);
                    if (!overlaps.Contains(key))
                    {
                        Send(key, "OnTriggerEnter2D");
                    }
                    Send(key, "OnTriggerStay2D");
                }
            }
            foreach (var key in overlaps)
            {
                if (!now.Contains(key))
                {
                    Send(key, "OnTriggerExit2D");
                }
            }
            overlaps = now;
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            // Unity also sends trigger messages to the attached Rigidbody2D's object; here only
            // the two colliders' own objects get them.
            if (pair.a)
            {
                pair.a.gameObject.SendMessage(message, pair.b);
            }
            if (pair.b)
            {
                pair.b.gameObject.SendMessage(message, pair.a);
            }
        }

        internal static void Reset() => overlaps.Clear();
    }
}
