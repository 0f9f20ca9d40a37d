// Stand-in for the Unity engine: plain physics. Bodies fall under gravity and take forces, colliders
// are axis-aligned boxes, a body is pushed out of a solid collider without a body, and overlapping
// colliders get the collision and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, gravityScale = 1, drag;
        Vector2 force;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }

        public void AddRelativeForce(Vector2 relativeForce) => AddForce(transform.rotation * relativeForce);

        internal void Step(float dt)
        {
            velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
            velocity *= 1 / (1 + dt * drag);
            force = new Vector2(0, 0);
            transform.position += (Vector3)(velocity * dt);
        }
    }

    interface IBox
    {
        GameObject gameObject { get; }
        bool isTrigger { get; }
        void Bounds(out Vector3 min, out Vector3 max);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    /// <summary>A box in the x-y plane; z is ignored.</summary>
    public sealed class BoxCollider2D : Collider2D, IBox
    {
        public Vector2 size = new Vector2(1, 1), offset;

        /// <summary>
        /// The box stays axis-aligned, because rotation only moves its center through
        /// TransformPoint, while Unity's BoxCollider2D turns with its transform.
        /// </summary>
        public void Bounds(out Vector3 min, out Vector3 max) => Physics2D.Box(transform, offset, size, out min, out max);
    }

    public class Collider : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public sealed class BoxCollider : Collider, IBox
    {
        public Vector3 size = Vector3.one, center;

        public void Bounds(out Vector3 min, out Vector3 max) => Physics2D.Box(transform, center, size, out min, out max);
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(IBox, IBox)> contacts2D = new HashSet<(IBox, IBox)>(), contacts3D = new HashSet<(IBox, IBox)>();

        internal static void Reset()
        {
            contacts2D.Clear();
            contacts3D.Clear();
        }

        internal static void Box(Transform t, Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
        {
            var c = t.TransformPoint(center);
            var scale = t.lossyScale;
            var half = new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), size.z == 0 ? float.PositiveInfinity : Math.Abs(size.z * scale.z)) / 2;
            min = c - half;
            max = c + half;
        }

        static List<IBox> Boxes<T>() where T : Behaviour, IBox =>
            Engine.Active().SelectMany(o => o.components.OfType<T>()).Where(c => c.enabled).Cast<IBox>().ToList();

        internal static void Step(float dt)
        {
            foreach (var body in Engine.Active().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null)) body.Step(dt);
            contacts2D = Contacts(Boxes<BoxCollider2D>(), contacts2D, "2D");
            contacts3D = Contacts(Boxes<BoxCollider>(), contacts3D, "");
        }

        /// <summary>Finds the overlapping pairs, settles solid ones and sends Enter, Stay and Exit to both objects.</summary>
        static HashSet<(IBox, IBox)> Contacts(List<IBox> boxes, HashSet<(IBox, IBox)> before, string suffix)
        {
            var now = new HashSet<(IBox, IBox)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    IBox a = boxes[i], b = boxes[j];
                    a.Bounds(out var aMin, out var aMax);
                    b.Bounds(out var bMin, out var bMax);
                    if (a.gameObject == b.gameObject || !(aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z))
                        continue;
                    if (!a.isTrigger && !b.isTrigger) PushOut(a, b, aMin, aMax, bMin, bMax);
                    now.Add((a, b));
                    Tell(a, b, before.Contains((a, b)) ? "Stay" : "Enter", suffix);
                }
            foreach (var (a, b) in before.Where(pair => !now.Contains(pair))) Tell(a, b, "Exit", suffix);
            return now;
        }

        static void Tell(IBox a, IBox b, string kind, string suffix)
        {
            // Trigger messages go out here even when neither object has a body, while Unity sends
            // trigger and collision messages only when one of the pair has a Rigidbody. Solid 3D
            // pairs get no collision message at all here.
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendTo(a.gameObject, "OnTrigger" + kind + suffix, b);
                Engine.SendTo(b.gameObject, "OnTrigger" + kind + suffix, a);
            }
            else if (a is Collider2D ca && b is Collider2D cb)
            {
                Engine.SendTo(a.gameObject, "OnCollision" + kind + suffix, new Collision2D { collider = cb });
                Engine.SendTo(b.gameObject, "OnCollision" + kind + suffix, new Collision2D { collider = ca });
            }
        }

        /// <summary>A body is pushed out of a solid collider without a body, along the shallower axis.</summary>
        static void PushOut(IBox a, IBox b, Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax)
        {
            var body = a.gameObject.GetComponent<Rigidbody2D>();
            var other = b.gameObject.GetComponent<Rigidbody2D>();
            // Two overlapping bodies are left as they are, while Unity's physics also pushes
            // dynamic bodies apart from each other.
            if ((body == null) == (other == null)) return;
            float sign = body == null ? -1 : 1;
            body = body ?? other;
            float dx = Math.Min(aMax.x, bMax.x) - Math.Max(aMin.x, bMin.x), dy = Math.Min(aMax.y, bMax.y) - Math.Max(aMin.y, bMin.y);
            if (aMin.x + aMax.x < bMin.x + bMax.x) dx = -dx;
            if (aMin.y + aMax.y < bMin.y + bMax.y) dy = -dy;
            if (Math.Abs(dx) < Math.Abs(dy))
            {
                body.transform.position += new Vector3(sign * dx, 0);
                body.velocity.x = 0;
            }
            else
            {
                body.transform.position += new Vector3(0, sign * dy);
                body.velocity.y = 0;
            }
        }

        /// <summary>The nearest solid collider on the segment, counting one that holds the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            var d = direction.normalized;
            // Triggers are skipped here, while Unity's Physics2D.Raycast hits them too unless
            // queriesHitTriggers is turned off.
            foreach (var box in Boxes<BoxCollider2D>().Where(b => !b.isTrigger))
            {
                box.Bounds(out var min, out var max);
                float enter = 0, leave = distance;
                if (Slab(origin.x, d.x, min.x, max.x, ref enter, ref leave) && Slab(origin.y, d.y, min.y, max.y, ref enter, ref leave) && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = (Collider2D)box;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float d, float min, float max, ref float enter, ref float leave)
        {
            if (d == 0) return origin >= min && origin <= max;
            float t1 = (min - origin) / d, t2 = (max - origin) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            leave = Math.Min(leave, Math.Max(t1, t2));
            return enter <= leave;
        }
    }
}
