// Stand-in for Unity's 2D physics (not Unity): boxes, gravity, landing on bodiless colliders, and
// trigger and collision messages when a contact begins.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime) / mass);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 center = transform.position + Vector3.Scale(offset, scale);
                return new Bounds(center, new Vector3(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y), 0));
            }
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Gravity is a single y value here; Unity's Physics2D.gravity is a Vector2.
        /// </summary>
        public static float gravity = -9.81f;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static Collider2D[] Colliders() => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Near(c.bounds, point, radius)).ToArray();

        static bool Near(Bounds b, Vector2 p, float r)
        {
            float dx = p.x - Math.Clamp(p.x, b.min.x, b.max.x), dy = p.y - Math.Clamp(p.y, b.min.y, b.max.y);
            return dx * dx + dy * dy <= r * r;
        }

        internal static void Step(float dt)
        {
            Collider2D[] all = Colliders();
            Collider2D[] ground = all.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToArray();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                Collider2D box = body.GetComponent<Collider2D>();
                float bottom = box ? box.bounds.min.y : 0;
                body.velocity.y += gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                // A body is stopped only while it is not rising, and only on top of a collider
                // with no Rigidbody2D, by lifting it onto that top. Unity's solver resolves
                // contacts from any side and between bodies.
                if (!box || box.isTrigger || body.velocity.y > 0) continue;
                foreach (Collider2D g in ground)
                {
                    float top = g.bounds.max.y;
                    if (bottom >= top - 0.05f && box.bounds.Intersects(g.bounds))
                    {
                        body.transform.position += new Vector3(0, top - box.bounds.min.y, 0);
                        body.velocity.y = 0;
                    }
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            Bounds[] bounds = all.Select(c => c.bounds).ToArray();
            bool[] moving = all.Select(c => c.GetComponent<Rigidbody2D>() != null).ToArray();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (!moving[i] && !moving[j] || !bounds[i].Intersects(bounds[j])) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.SendMessage("OnTriggerEnter2D", b);
                        b.gameObject.SendMessage("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        // The Collision2D here carries only the other object; Unity's also gives
                        // contacts and relative velocity.
                        a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            contacts = now;
        }
    }
}
