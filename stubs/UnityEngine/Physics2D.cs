// Stand-in for Unity's 2D physics: axis-aligned boxes, gravity, push-out from static colliders,
// and the trigger and collision messages.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Box colliders here ignore transform scale and rotation, gravity is a fixed 9.81 downward
    /// rather than Unity's settable Physics2D.gravity, and overlaps are resolved only against
    /// colliders without a rigidbody, whereas Unity also separates two moving bodies.
    /// </summary>
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1;
        public RigidbodyConstraints2D constraints;
        internal Vector2 force;

        public void AddForce(Vector2 f) => force = force + f;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1), offset;

        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal Vector2 center => transform.position + transform.rotation * (Vector3)offset;

        // How far the two boxes overlap on each axis; negative where they are apart.
        internal Vector2 Overlap(Vector2 otherCenter, Vector2 otherSize)
        {
            Vector2 c = center;
            return new Vector2((size.x + otherSize.x) / 2 - Math.Abs(c.x - otherCenter.x),
                               (size.y + otherSize.y) / 2 - Math.Abs(c.y - otherCenter.y));
        }

        internal bool Touches(Vector2 otherCenter, Vector2 otherSize)
        {
            Vector2 o = Overlap(otherCenter, otherSize);
            return o.x >= -Physics2D.contactOffset && o.y >= -Physics2D.contactOffset;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        internal const float contactOffset = 0.01f, step = 0.02f;
        static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        /// <summary>
        /// The angle argument is ignored in this stub, unlike Unity, which rotates the box.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
        {
            return Colliders().FindAll(c => c.Touches(point, size)).ToArray();
        }

        internal static void Reset() => contacts.Clear();

        static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (GameObject go in SceneManager.All())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D col) list.Add(col);
            return list;
        }

        internal static void Step()
        {
            List<Collider2D> colliders = Colliders();
            var bodies = new Dictionary<Collider2D, Rigidbody2D>();
            foreach (Collider2D c in colliders) bodies[c] = c.attachedRigidbody;
            foreach (GameObject go in SceneManager.All())
            {
                if (go.activeInHierarchy && go.GetComponent<Rigidbody2D>() is Rigidbody2D rb)
                    Move(rb, bodies);
            }
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (bodies[a] == bodies[b] || !a.Touches(b.center, b.size)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool entered = !contacts.TryGetValue((a, b), out bool was) || was != trigger;
                    now[(a, b)] = trigger;
                    // Solid contacts get only OnCollisionEnter2D here, whereas Unity also sends
                    // OnCollisionStay2D and OnCollisionExit2D.
                    if (trigger) Send(a, b, entered ? "OnTriggerEnter2D" : "OnTriggerStay2D");
                    else if (entered) Send(a, b, "OnCollisionEnter2D");
                }
            }
            foreach (var pair in contacts)
            {
                if (pair.Value && !now.ContainsKey(pair.Key))
                    Send(pair.Key.Item1, pair.Key.Item2, "OnTriggerExit2D");
            }
            contacts = now;
        }

        static void Move(Rigidbody2D rb, Dictionary<Collider2D, Rigidbody2D> bodies)
        {
            rb.velocity = rb.velocity + rb.force * (step / rb.mass);
            rb.force = Vector2.zero;
            // FreezePositionX or FreezePositionY alone leaves the body moving on both axes in this
            // stub, whereas Unity freezes that axis.
            if ((rb.constraints & RigidbodyConstraints2D.FreezePosition) == RigidbodyConstraints2D.FreezePosition) return;
            rb.velocity.y -= 9.81f * rb.gravityScale * step;
            rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * step);
            foreach (var own in bodies)
            {
                if (own.Key.isTrigger || own.Value != rb) continue;
                foreach (var wall in bodies)
                {
                    if (!wall.Key.isTrigger && wall.Value == null) PushOut(rb, own.Key, wall.Key);
                }
            }
        }

        // A solid collider of a body that overlaps a static one is pushed out along the shallower axis.
        static void PushOut(Rigidbody2D rb, Collider2D own, Collider2D wall)
        {
            Vector2 o = own.Overlap(wall.center, wall.size);
            if (o.x <= 0 || o.y <= 0) return;
            Vector2 away = own.center - wall.center;
            if (o.x < o.y)
            {
                rb.transform.position = rb.transform.position + new Vector3(Math.Sign(away.x) * o.x, 0);
                rb.velocity.x = 0;
            }
            else
            {
                rb.transform.position = rb.transform.position + new Vector3(0, Math.Sign(away.y) * o.y);
                rb.velocity.y = 0;
            }
        }

        static void Send(Collider2D a, Collider2D b, string message)
        {
            bool collision = message == "OnCollisionEnter2D";
            if (a.gameObject.activeInHierarchy)
                a.gameObject.Message(message, collision ? new Collision2D { collider = b } : b);
            if (b.gameObject.activeInHierarchy)
                b.gameObject.Message(message, collision ? new Collision2D { collider = a } : a);
        }
    }
}
