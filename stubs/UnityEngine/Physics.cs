// Stand-in for Unity's physics, plainly: box colliders along the world axes, trigger and
// collision messages where two colliders begin or end to overlap, and Rigidbody velocity, drag
// and force. Bodies pass through each other; there is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }

        // The box's centre and half size in world space, along the world axes.
        internal (Vector3 at, Vector3 half) Box()
        {
            Vector3 s = transform.lossyScale;
            return (transform.position, new Vector3(size.x * s.x, size.y * s.y, size.z * s.z) * 0.5f);
        }
    }

    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f, drag;
        // Unity's default force mode: the velocity changes by force x step / mass; an impulse
        // changes it by force / mass at once.
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) =>
            velocity = velocity + force * ((mode == ForceMode.Impulse ? 1 : Time.deltaTime) / mass);
    }

    public enum ForceMode { Force, Impulse }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
        public Transform transform => gameObject.transform;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Step(float dt)
        {
            var objects = Engine.AllActive().ToList();
            foreach (Rigidbody rb in objects.SelectMany(g => g.components).OfType<Rigidbody>().ToList())
            {
                rb.transform.position = rb.transform.position + rb.velocity * dt;
                rb.velocity = rb.velocity * System.Math.Max(0f, 1f - rb.drag * dt);
            }
            var colliders = objects.SelectMany(g => g.components).OfType<Collider>().ToList();
            var bodies = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            var boxes = colliders.Select(c => c.Box()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                if (bodies[colliders[i]] == null) continue;
                for (int j = 0; j < colliders.Count; j++)
                {
                    Collider a = colliders[Math.Min(i, j)], b = colliders[Math.Max(i, j)];
                    Rigidbody ra = bodies[a], rb = bodies[b];
                    if (i == j || (j < i && bodies[colliders[j]] != null) || ra == rb || !Overlap(boxes[i], boxes[j])) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) Begin(a, ra, b, rb);
                }
            }
            // Only collisions get an exit message here: when a trigger overlap ends this stub
            // sends nothing, where Unity sends OnTriggerExit. No Stay messages are sent either,
            // unlike Unity.
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && a && b && !a.isTrigger && !b.isTrigger)
                {
                    Send(a, bodies.GetValueOrDefault(a), "OnCollisionExit", Hit(b, a));
                    Send(b, bodies.GetValueOrDefault(b), "OnCollisionExit", Hit(a, b));
                }
            touching = now;
        }

        static bool Overlap((Vector3 at, Vector3 half) a, (Vector3 at, Vector3 half) b) =>
            Math.Abs(a.at.x - b.at.x) < a.half.x + b.half.x && Math.Abs(a.at.y - b.at.y) < a.half.y + b.half.y && Math.Abs(a.at.z - b.at.z) < a.half.z + b.half.z;

        static void Begin(Collider a, Rigidbody ra, Collider b, Rigidbody rb)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Send(a, ra, "OnTriggerEnter", b);
                Send(b, rb, "OnTriggerEnter", a);
            }
            else
            {
                Send(a, ra, "OnCollisionEnter", Hit(b, a));
                Send(b, rb, "OnCollisionEnter", Hit(a, b));
            }
        }

        // What the collider's object is told about the other one.
        static Collision Hit(Collider other, Collider self)
        {
            Rigidbody body = other.attachedRigidbody;
            // The one contact point is the midpoint of the two objects' positions; Unity reports
            // points on the touching surfaces.
            Vector3 mid = (other.transform.position + self.transform.position) * 0.5f;
            return new Collision { gameObject = body ? body.gameObject : other.gameObject, contacts = new[] { new ContactPoint { point = mid } } };
        }

        static void Send(Collider c, Rigidbody body, string message, object arg)
        {
            if (!c) return;
            c.gameObject.SendMessage(message, arg);
            if (body && body.gameObject != c.gameObject) body.gameObject.SendMessage(message, arg);
        }
    }
}
