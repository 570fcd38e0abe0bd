// Stand-in for Unity's 2D physics: bodies with gravity and forces, box-shaped colliders, overlap
// and ray queries, and the trigger and collision messages after each fixed step. Plain, not Unity's.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D { None = 0, FreezeRotation = 4, FreezeAll = 7 }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        public RigidbodyConstraints2D constraints;
        public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Vector3 min { get { return center - size / 2; } }
        public Vector3 max { get { return center + size / 2; } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Size { get { return Vector2.one; } }
        /// <summary>
        /// Ignores transform rotation and builds an axis-aligned box from position, offset and
        /// scale only, whereas Unity's bounds enclose the rotated shape.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                var s = transform.localScale;
                var sz = Size;
                return new Bounds
                {
                    center = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0),
                    size = new Vector3(sz.x * Math.Abs(s.x), sz.y * Math.Abs(s.y), 0)
                };
            }
        }
        public Rigidbody2D attachedRigidbody
        {
            get { for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody2D>(); if (r != null) return r; } return null; }
        }
        internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
    }
    public sealed class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; internal override Vector2 Size { get { return size; } } }
    /// <summary>
    /// Treated here as a plain box of the given size, whereas Unity's capsule has rounded ends, so
    /// overlaps and ray hits near its corners differ.
    /// </summary>
    public sealed class CapsuleCollider2D : Collider2D { public Vector2 size = Vector2.one; internal override Vector2 Size { get { return size; } } }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public sealed class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public const int DefaultRaycastLayers = ~(1 << 2);
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<Collider2D> Colliders(int mask)
        {
            foreach (var go in GameObject.all.ToArray())
                if (go.activeInHierarchy && (mask & (1 << go.layer)) != 0)
                    foreach (var c in go.components)
                        if (c is Collider2D col && col.Live) yield return col;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            foreach (var c in Colliders(layerMask))
            {
                var b = c.bounds;
                float dx = point.x - Mathf.Clamp(point.x, b.min.x, b.max.x), dy = point.y - Mathf.Clamp(point.y, b.min.y, b.max.y);
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var d = direction.normalized;
            var best = new RaycastHit2D();
            float bestT = distance;
            foreach (var c in Colliders(layerMask))
            {
                var b = c.bounds;
                // A ray that starts inside a collider skips it here, whereas Unity, with
                // queriesStartInColliders on by default, reports that collider at distance 0.
                if (origin.x >= b.min.x && origin.x <= b.max.x && origin.y >= b.min.y && origin.y <= b.max.y) continue;
                float t0 = 0, t1 = bestT;
                if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref t0, ref t1) || !Slab(origin.y, d.y, b.min.y, b.max.y, ref t0, ref t1)) continue;
                if (best.collider == null || t0 < bestT)
                {
                    bestT = t0;
                    best = new RaycastHit2D { collider = c, distance = t0, point = origin + d * t0 };
                }
            }
            return best;
        }

        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-7f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            if (a > b) { var s = a; a = b; b = s; }
            t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
            return t0 <= t1;
        }

        static bool Overlap(Bounds a, Bounds b, float slack)
        {
            return a.min.x <= b.max.x + slack && b.min.x <= a.max.x + slack && a.min.y <= b.max.y + slack && b.min.y <= a.max.y + slack;
        }

        /// <summary>
        /// Moves bodies by gravity and velocity, but it only pushes falling bodies up out of static
        /// colliders. Unity also resolves sideways and upward contacts and collisions between
        /// bodies.
        /// </summary>
        internal static void Step(float dt)
        {
            var all = Colliders(~0).ToList();
            var bodies = new HashSet<Collider2D>(all.Where(c => c.attachedRigidbody != null));
            var ground = all.Where(c => !c.isTrigger && !bodies.Contains(c)).ToList();
            foreach (var go in GameObject.all.ToArray())
            {
                var rb = go.GetComponent<Rigidbody2D>();
                if (rb == null || !go.activeInHierarchy || rb.constraints == RigidbodyConstraints2D.FreezeAll) continue;
                rb.velocity += gravity * rb.gravityScale * dt;
                var before = go.transform.position;
                go.transform.position += (Vector3)(rb.velocity * dt);
                if (rb.velocity.y > 0) continue;
                bool rests = false;
                foreach (var mine in go.components.OfType<Collider2D>().Where(c => c.Live && !c.isTrigger).ToArray())
                    foreach (var other in ground)
                    {
                        var m = mine.bounds; var o = other.bounds;
                        float bottomBefore = m.min.y - (go.transform.position.y - before.y);
                        // A body that came down onto a static collider, or sits in it with its centre above the top, goes on top.
                        if (Overlap(m, o, 0) && m.min.y < o.max.y && (bottomBefore >= o.max.y - 0.05f || m.center.y >= o.max.y))
                        {
                            go.transform.position += new Vector3(0, o.max.y - m.min.y, 0);
                            rests = true;
                        }
                    }
                // Friction 0.4, as the default physics material: a resting body loses its sideways speed.
                if (rests) rb.velocity = new Vector2(Math.Sign(rb.velocity.x) * Math.Max(0, Math.Abs(rb.velocity.x) - 0.4f * -gravity.y * rb.gravityScale * dt), 0);
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    var a = all[i]; var b = all[j];
                    if (a.gameObject == b.gameObject || (!bodies.Contains(a) && !bodies.Contains(b))) continue;
                    if (Overlap(a.bounds, b.bounds, 0.01f)) now.Add((a, b));
                }
            foreach (var p in now) Contact(p, contacts.Contains(p) ? "Stay" : "Enter");
            foreach (var p in contacts.ToArray()) if (!now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed) Contact(p, "Exit");
            contacts = now;
        }

        static void Contact((Collider2D a, Collider2D b) p, string phase)
        {
            if (p.a.isTrigger || p.b.isTrigger)
            {
                Host.Message(p.a.gameObject, "OnTrigger" + phase + "2D", p.b);
                Host.Message(p.b.gameObject, "OnTrigger" + phase + "2D", p.a);
            }
            else
            {
                Host.Message(p.a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = p.b });
                Host.Message(p.b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = p.a });
            }
        }
    }
}
