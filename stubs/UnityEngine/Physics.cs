// Stand-in of the game engine: rigid bodies under gravity and drag, box colliders, and collision
// messages for overlapping boxes (no bounce, no push-out).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1 }

    public class Rigidbody : Component
    {
        public float mass = 1, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic;
        public Vector3 velocity, angularVelocity;

        /// <summary>
        /// mode is ignored: every force is added as force / mass, like an impulse, where Unity's
        /// Force mode also scales it by the fixed time step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force / mass; }
        /// <summary>
        /// mode is ignored and torque is divided by mass, where Unity uses the body's inertia
        /// tensor.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity = angularVelocity + torque / mass; }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = new Vector3(1, 1, 1);

        /// <summary>The world box holding the collider's eight corners.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = min * -1;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 p = transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1)));
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 min { get { return center - size * 0.5f; } }
        public Vector3 max { get { return center + size * 0.5f; } }
        public bool Intersects(Bounds o)
        {
            return min.x < o.max.x && max.x > o.min.x && min.y < o.max.y && max.y > o.min.y && min.z < o.max.z && max.z > o.min.z;
        }
    }

    public struct ContactPoint
    {
        public Collider thisCollider;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public ContactPoint[] contacts;
    }

    static class Physics
    {
        public static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        /// <summary>Pairs (own collider, other collider) that touched in the last step.</summary>
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static Rigidbody BodyOf(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                if (body != null) return body;
            }
            return null;
        }

        internal static void Step(float dt)
        {
            List<Rigidbody> bodies = Engine.sceneObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>())
                .Where(b => b != null && !b.isKinematic).ToList();
            // New poses are worked out first and set parents first, so a body under another keeps its own.
            var poses = new List<(Rigidbody, Vector3, Quaternion)>();
            foreach (Rigidbody b in bodies)
            {
                if (b.useGravity) b.velocity = b.velocity + gravity * dt;
                b.velocity = b.velocity * Damping(b.drag, dt);
                b.angularVelocity = b.angularVelocity * Damping(b.angularDrag, dt);
                float turn = b.angularVelocity.magnitude * dt * Mathf.Rad2Deg;
                poses.Add((b, b.transform.position + b.velocity * dt, Quaternion.AngleAxis(turn, b.angularVelocity) * b.transform.rotation));
            }
            foreach (var (b, p, r) in poses) { b.transform.position = p; b.transform.rotation = r; }

            List<(Collider, Rigidbody, Bounds)> colliders = Engine.sceneObjects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).Select(c => (c, BodyOf(c), c.bounds)).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            var messages = new List<(Rigidbody, string, Collision)>();
            foreach (var (own, body, ownBounds) in colliders)
            {
                // Colliders with no body or a kinematic one get no messages, where Unity also
                // tells the static or kinematic object that it was hit.
                if (!bodies.Contains(body)) continue;
                foreach (var (other, otherBody, otherBounds) in colliders)
                {
                    if (otherBody == body || !ownBounds.Intersects(otherBounds)) continue;
                    touching.Add((own, other));
                    var collision = new Collision { collider = other, contacts = new[] { new ContactPoint { thisCollider = own } } };
                    messages.Add((body, contacts.Contains((own, other)) ? "OnCollisionStay" : "OnCollisionEnter", collision));
                }
            }
            // Pairs that stop touching just drop out: no OnCollisionExit is sent, unlike Unity.
            contacts.Clear();
            contacts.UnionWith(touching);
            foreach (var (body, message, collision) in messages)
                foreach (MonoBehaviour m in body.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (m.live) m.Send(message, collision);
        }

        static float Damping(float drag, float dt) { return float.IsInfinity(drag) ? 0 : Math.Max(0, 1 - drag * dt); }
    }
}
