// Stands in for the Unity engine: colliders, character controller, rigidbody, nav agent and plain trigger overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1 }
    [Flags] public enum CollisionFlags { Below = 4 }

    public class Collider : Component
    {
        bool on = true;
        public bool enabled { get { return on; } set { on = value; } }
        public bool isTrigger;
        public Vector3 center;
        internal override bool IsOn { get { return on; } }
        // World shape: a vertical segment (a..b) with a radius, or a box when box is true.
        internal virtual void Shape(out Vector3 a, out Vector3 b, out float r, out bool box)
        {
            a = b = transform.position; r = 0; box = false;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override void Shape(out Vector3 a, out Vector3 b, out float r, out bool box)
        {
            var s = transform.lossyScale;
            a = b = transform.TransformPoint(center);
            r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); box = false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override void Shape(out Vector3 a, out Vector3 b, out float r, out bool box)
        {
            var c = transform.TransformPoint(center);
            var h = Vector3.Scale(transform.lossyScale, size) * 0.5f;
            // Rotated boxes are widened to their axis-aligned bounds, so they overlap more than
            // Unity's oriented boxes would.
            Vector3 x = transform.rotation * new Vector3(h.x, 0, 0), y = transform.rotation * new Vector3(0, h.y, 0), z = transform.rotation * new Vector3(0, 0, h.z);
            var s = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
            a = c - s; b = c + s; r = 0; box = true;
        }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        /// <summary>
        /// Capsules always stand upright along world Y here, whatever the transform's rotation,
        /// while Unity's CapsuleCollider turns with the rotation and its direction axis.
        /// </summary>
        internal override void Shape(out Vector3 a, out Vector3 b, out float r, out bool box) { Capsule(this, radius, height, out a, out b, out r); box = false; }
        internal static void Capsule(Collider c, float radius, float height, out Vector3 a, out Vector3 b, out float r)
        {
            var s = c.transform.lossyScale;
            var m = c.transform.TransformPoint(c.center);
            r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
            float h = Math.Max(0, height * Math.Abs(s.y) / 2 - r);
            a = m - new Vector3(0, h, 0); b = m + new Vector3(0, h, 0);
        }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2f;
        public Vector3 velocity { get; private set; }
        internal override void Shape(out Vector3 a, out Vector3 b, out float r, out bool box) { CapsuleCollider.Capsule(this, radius, height, out a, out b, out r); box = false; }
        /// <summary>
        /// Moves the full motion straight through any collider and always returns Below, unlike
        /// Unity, which stops and slides at colliders and reports the sides actually hit.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
            return CollisionFlags.Below;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f;
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode) { velocity += mode == ForceMode.Impulse ? force / mass : force * Time.fixedDeltaTime / mass; }
        /// <summary>
        /// Divides torque by mass, where Unity uses the inertia tensor.
        /// </summary>
        public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.fixedDeltaTime / mass; }
    }

    public class NavMeshAgent : Behaviour { }

    public static class Physics
    {
        internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static (int, int) Key(int a, int b) { return a < b ? (a, b) : (b, a); }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) ignored.Add(Key(layer1, layer2)); else ignored.Remove(Key(layer1, layer2));
        }

        static IEnumerable<Collider> Live()
        {
            foreach (var g in EngineHost.SceneObjects())
                if (g.activeInHierarchy)
                    foreach (var c in g.components) if (c is Collider col && col.enabled && !col.destroyed) yield return col;
        }

        static float Gap(float lo1, float hi1, float lo2, float hi2) { return Math.Max(0, Math.Max(lo1 - hi2, lo2 - hi1)); }

        static bool Overlap(Collider c, Vector3 a2, Vector3 b2, float r2, bool box2)
        {
            c.Shape(out var a1, out var b1, out var r1, out var box1);
            if (box1 && box2)
                return Gap(a1.x, b1.x, a2.x, b2.x) == 0 && Gap(a1.y, b1.y, a2.y, b2.y) == 0 && Gap(a1.z, b1.z, a2.z, b2.z) == 0;
            if (box1) { (a1, b1, r1, a2, b2, r2) = (a2, b2, r2, a1, b1, r1); box2 = true; }
            if (box2)
            {
                float dx = Gap(a1.x, a1.x, a2.x, b2.x), dy = Gap(Math.Min(a1.y, b1.y), Math.Max(a1.y, b1.y), a2.y, b2.y), dz = Gap(a1.z, a1.z, a2.z, b2.z);
                return dx * dx + dy * dy + dz * dz <= r1 * r1;
            }
            float hx = a1.x - a2.x, hz = a1.z - a2.z;
            float vy = Gap(Math.Min(a1.y, b1.y), Math.Max(a1.y, b1.y), Math.Min(a2.y, b2.y), Math.Max(a2.y, b2.y));
            return hx * hx + hz * hz + vy * vy <= (r1 + r2) * (r1 + r2);
        }

        // Trigger pairs of this frame: Enter on a new overlap, Stay while it lasts, Exit when it ends.
        internal static void Simulate()
        {
            var all = Live().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider p = all[i], q = all[j];
                    // Pairs get trigger messages with or without a Rigidbody, whereas Unity needs
                    // a Rigidbody or CharacterController on one side.
                    if (!p.isTrigger && !q.isTrigger) continue;
                    if (p.gameObject == q.gameObject || ignored.Contains(Key(p.gameObject.layer, q.gameObject.layer))) continue;
                    q.Shape(out var a, out var b, out var r, out var box);
                    if (Overlap(p, a, b, r, box)) now.Add((p, q));
                }
            var old = touching;
            touching = now;
            foreach (var pr in now) Notify(pr, old.Contains(pr) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pr in old)
                if (!now.Contains(pr) && pr.Item1 && pr.Item2 && pr.Item1.enabled && pr.Item2.enabled
                    && pr.Item1.gameObject.activeInHierarchy && pr.Item2.gameObject.activeInHierarchy)
                    Notify(pr, "OnTriggerExit");
        }

        static void Notify((Collider, Collider) pr, string msg)
        {
            EngineHost.SendAll(pr.Item1.gameObject, msg, pr.Item2);
            EngineHost.SendAll(pr.Item2.gameObject, msg, pr.Item1);
        }
    }
}
