// Stand-in for Unity's 2D physics: box colliders turned with their object, trigger enter, stay and
// exit for each overlapping pair, gravity, forces and spin on rigidbodies, and Linecast on layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezeAll = 7
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 Size { get { return new Vector2(0, 0); } }

        Vector2 Local(Vector2 world)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (Vector3)(world - (Vector2)transform.position);
            return v;
        }

        internal Vector2[] Corners()
        {
            Vector2 h = Size * 0.5f;
            Vector2[] corners = new Vector2[4];
            for (int i = 0; i < 4; i++)
            {
                Vector3 c = new Vector3(i % 2 == 0 ? -h.x : h.x, i < 2 ? -h.y : h.y, 0);
                corners[i] = (Vector2)(transform.position + transform.rotation * c);
            }
            return corners;
        }

        internal bool Contains(Vector2 world)
        {
            Vector2 p = Local(world);
            Vector2 h = Size * 0.5f;
            return Math.Abs(p.x) <= h.x && Math.Abs(p.y) <= h.y;
        }

        /// <summary>Where along start..end (0 to 1) the segment enters the box, or -1.</summary>
        internal float Enter(Vector2 start, Vector2 end)
        {
            Vector2 a = Local(start);
            Vector2 d = Local(end) - a;
            Vector2 h = Size * 0.5f;
            float t0 = 0, t1 = 1;
            float[] origin = { a.x, a.y };
            float[] dir = { d.x, d.y };
            float[] half = { h.x, h.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(dir[i]) < 1e-7f)
                {
                    if (Math.Abs(origin[i]) > half[i])
                    {
                        return -1;
                    }
                    continue;
                }
                float near = (-half[i] - origin[i]) / dir[i];
                float far = (half[i] - origin[i]) / dir[i];
                t0 = Math.Max(t0, Math.Min(near, far));
                t1 = Math.Min(t1, Math.Max(near, far));
            }
            return t0 <= t1 ? t0 : -1;
        }

        /// <summary>Separating-axis test of two turned boxes.</summary>
        internal bool Overlaps(Collider2D other)
        {
            Vector2[] a = Corners();
            Vector2[] b = other.Corners();
            Vector2[] axes = { a[1] - a[0], a[2] - a[0], b[1] - b[0], b[2] - b[0] };
            foreach (Vector2 axis in axes)
            {
                float minA = float.MaxValue, maxA = float.MinValue, minB = float.MaxValue, maxB = float.MinValue;
                for (int i = 0; i < 4; i++)
                {
                    float pa = a[i].x * axis.x + a[i].y * axis.y;
                    float pb = b[i].x * axis.x + b[i].y * axis.y;
                    minA = Math.Min(minA, pa);
                    maxA = Math.Max(maxA, pa);
                    minB = Math.Min(minB, pb);
                    maxB = Math.Max(maxB, pb);
                }
                if (maxA < minB || maxB < minA)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size { get { return size; } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public float gravityScale = 1;
        public float mass = 1;
        public RigidbodyConstraints2D constraints;

        /// <summary>A force over one physics step: velocity grows by force / mass times the step.</summary>
        public void AddForce(Vector2 force)
        {
            velocity = velocity + force * (Time.deltaTime / mass);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<ValueTuple<Collider2D, Collider2D>> touching = new HashSet<ValueTuple<Collider2D, Collider2D>>();

        /// <summary>The first collider on a masked layer that the segment from start to end crosses.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float best = float.MaxValue;
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                float t = c.Enter(start, end);
                if (t >= 0 && t < best)
                {
                    best = t;
                    hit.collider = c;
                }
            }
            return hit;
        }

        /// <summary>Enabled colliders on active scene objects, in scene order.</summary>
        internal static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    Collider2D collider = c as Collider2D;
                    if (collider != null && collider.enabled)
                    {
                        list.Add(collider);
                    }
                }
            }
            return list;
        }

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                // Bodies here only fall, drift and spin, and colliders that are not triggers never
                // push each other apart. angularVelocity never decays either. Unity instead
                // resolves collisions between such colliders and applies a default angular drag of
                // 0.05.
                if (body == null || !go.activeInHierarchy || body.isKinematic || body.constraints == RigidbodyConstraints2D.FreezeAll)
                {
                    continue;
                }
                body.velocity = body.velocity + new Vector2(0, -9.81f * body.gravityScale * dt);
                go.transform.position = go.transform.position + (Vector3)(body.velocity * dt);
                go.transform.Rotate(new Vector3(0, 0, body.angularVelocity * dt));
            }

            // Only pairs that a script can hear: two colliders without a script send nothing.
            List<Collider2D> colliders = Colliders();
            List<ValueTuple<Collider2D, Collider2D>> now = new List<ValueTuple<Collider2D, Collider2D>>();
            bool[] heard = colliders.ConvertAll(c => c.GetComponent<MonoBehaviour>() != null).ToArray();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Any overlapping pair with a script gets the OnTrigger messages, whether or
                    // not either collider is a trigger or has a Rigidbody2D. Unity sends them only
                    // when one collider is a trigger and a body is attached, and sends OnCollision
                    // messages otherwise.
                    if ((heard[i] || heard[j])
                        && colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add(ValueTuple.Create(colliders[i], colliders[j]));
                    }
                }
            }
            // Pairs that parted first, so a zone still touched is marked again after a tile is left.
            HashSet<ValueTuple<Collider2D, Collider2D>> parted = new HashSet<ValueTuple<Collider2D, Collider2D>>(touching);
            parted.ExceptWith(now);
            foreach (ValueTuple<Collider2D, Collider2D> pair in parted)
            {
                Pair(pair, "OnTriggerExit2D");
            }
            foreach (ValueTuple<Collider2D, Collider2D> pair in now)
            {
                Pair(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Pair(ValueTuple<Collider2D, Collider2D> pair, string message)
        {
            if (!pair.Item1.destroyed && !pair.Item2.destroyed)
            {
                Engine.Send(pair.Item1.gameObject, message, pair.Item2);
                Engine.Send(pair.Item2.gameObject, message, pair.Item1);
            }
        }
    }
}
