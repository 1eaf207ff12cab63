// Stand-in for the Unity engine: a plain 2D physics of axis-aligned boxes, enough for the game's scripts.
// Bodies move by their MovePosition target or their velocity with gravity, fall onto colliders below them,
// slider joints carry their connected body, and touching colliders get trigger and collision messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    public enum RigidbodyConstraints2D { None, FreezeAll = 7 }

    /// <summary>Mass 1.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public RigidbodyConstraints2D constraints;
        internal Vector2? target;
        internal Vector2 moved;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        /// <summary>The body goes there in the next physics step.</summary>
        public void MovePosition(Vector2 position) => target = position;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    public class SliderJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 Size => Vector2.zero;

        /// <summary>Axis-aligned, at the object's position plus the offset.</summary>
        public Bounds bounds => new Bounds((Vector2)transform.position + offset, Size);

        /// <summary>The body on this object or its nearest parent.</summary>
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        internal override Vector2 Size => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Size => new Vector2(2f * radius, 2f * radius);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        static string[] layers;

        /// <summary>From the project's settings file, ProjectSettings/TagManager.asset; -1 for an unknown name.</summary>
        public static int NameToLayer(string layerName)
        {
            layers ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
                .SkipWhile(l => l.Trim() != "layers:").Skip(1).TakeWhile(l => l.StartsWith("  - ") || l == "  -")
                .Select(l => l.Substring(3).Trim()).ToArray();
            return Array.IndexOf(layers, layerName);
        }
    }

    public static class Physics2D
    {
        const float Touch = 1e-3f;
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Hits when the segment crosses the bounds of a collider whose layer is in the mask.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            return new RaycastHit2D { collider = Colliders().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Crosses(start, end, c.bounds)) };
        }

        static bool Crosses(Vector2 a, Vector2 b, Bounds box)
        {
            float from = 0f, to = 1f;
            float[] s = { a.x, a.y }, d = { b.x - a.x, b.y - a.y }, min = { box.min.x, box.min.y }, max = { box.max.x, box.max.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (s[i] < min[i] || s[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - s[i]) / d[i], t2 = (max[i] - s[i]) / d[i];
                from = Math.Max(from, Math.Min(t1, t2));
                to = Math.Min(to, Math.Max(t1, t2));
            }
            return from <= to;
        }

        /// <summary>The components of that type on the active objects of the scene.</summary>
        static List<T> Active<T>() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        static List<Collider2D> Colliders() => Active<Collider2D>().Where(c => c.enabled).ToList();

        static bool Touching(Bounds a, Bounds b) =>
            a.min.x <= b.max.x + Touch && b.min.x <= a.max.x + Touch && a.min.y <= b.max.y + Touch && b.min.y <= a.max.y + Touch;

        /// <summary>One physics step, then the contact messages.</summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            List<Collider2D> colliders = Colliders();
            List<Rigidbody2D> bodies = Active<Rigidbody2D>();
            foreach (Rigidbody2D body in bodies)
            {
                Vector2 from = body.position;
                if (body.constraints == RigidbodyConstraints2D.FreezeAll) body.velocity = Vector2.zero;
                else if (body.target.HasValue) body.position = body.target.Value;
                else
                {
                    body.velocity.y -= 9.81f * body.gravityScale * dt;
                    body.position = from + body.velocity * dt;
                }
                body.target = null;
                body.moved = body.position - from;
            }
            foreach (SliderJoint2D joint in Active<SliderJoint2D>())
            {
                if (!joint.enabled || joint.connectedBody == null || joint.GetComponent<Rigidbody2D>() is not Rigidbody2D own) continue;
                joint.connectedBody.position += own.moved;
                joint.connectedBody.moved += own.moved;
            }
            Dictionary<Collider2D, Rigidbody2D> bodyOf = colliders.ToDictionary(c => c, c => c.Body);
            foreach (Rigidbody2D body in bodies.Where(b => b.constraints != RigidbodyConstraints2D.FreezeAll)) Land(body, colliders, bodyOf);
            Contacts(colliders, bodyOf);
        }

        /// <summary>A body that moved down onto the top of a solid collider stops there.</summary>
        static void Land(Rigidbody2D body, List<Collider2D> colliders, Dictionary<Collider2D, Rigidbody2D> bodyOf)
        {
            float lift = 0f;
            foreach (Collider2D own in colliders.Where(c => !c.isTrigger && bodyOf[c] == body))
                foreach (Collider2D other in colliders.Where(c => !c.isTrigger && bodyOf[c] != body))
                {
                    Bounds a = own.bounds, b = other.bounds;
                    float otherMoved = bodyOf[other]?.moved.y ?? 0f;
                    bool wasAbove = a.min.y - body.moved.y >= b.max.y - otherMoved - Touch;
                    if (body.moved.y < otherMoved && wasAbove && a.min.y < b.max.y && a.min.x < b.max.x && b.min.x < a.max.x)
                        lift = Math.Max(lift, b.max.y - a.min.y);
                }
            if (lift <= 0f) return;
            body.position += new Vector2(0f, lift);
            body.moved += new Vector2(0f, lift);
            body.velocity = Vector2.zero;
        }

        /// <summary>
        /// Colliders of different bodies (at least one) whose bounds touch: OnTrigger...2D when either is a trigger,
        /// else OnCollision...2D, each sent to the collider's own object.
        /// </summary>
        static void Contacts(List<Collider2D> colliders, Dictionary<Collider2D, Rigidbody2D> bodyOf)
        {
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (bodyOf[colliders[i]] != bodyOf[colliders[j]] && Touching(colliders[i].bounds, colliders[j].bounds)) now.Add((colliders[i], colliders[j]));
                }
            foreach (var pair in now) Message(pair, contacts.Contains(pair) ? "Stay2D" : "Enter2D");
            foreach (var pair in contacts.Where(p => !now.Contains(p))) Message(pair, "Exit2D");
            contacts = now;
        }

        static void Message((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                if (!self.gameObject.destroyed)
                    Engine.SendAll(self.gameObject, trigger ? "OnTrigger" + phase : "OnCollision" + phase,
                        trigger ? other : new Collision2D { gameObject = other.gameObject });
        }
    }
}
