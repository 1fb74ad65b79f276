// Plain stand-in of the engine's 2D physics (namespace UnityEngine) and a small working replacement of
// the CharacterController2D library: axis-aligned boxes, falling bodies, trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector3 size = Vector3.one;
        public Vector3 offset;
        /// <summary>
        /// Boxes stay axis-aligned and ignore the transform's rotation, unlike Unity, whose box
        /// colliders turn with their object.
        /// </summary>
        internal override bool Box(out Vector3 min, out Vector3 max)
        {
            var s = transform.localScale;
            var half = new Vector3(size.x * Math.Abs(s.x) / 2, size.y * Math.Abs(s.y) / 2);
            var c = transform.position + offset;
            min = c - half; max = c + half;
            return half.x > 0 && half.y > 0;
        }
    }

    public class Collision2D { public Collider2D collider; }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
        public float gravityScale = 1, angularVelocity;
        public bool isKinematic;
        /// <summary>
        /// Torque goes straight into angularVelocity, which Step never applies, so bodies never
        /// rotate here, unlike in Unity.
        /// </summary>
        public void AddTorque(float torque) { angularVelocity += torque; }
    }

    public static class Physics2D
    {
        const float Eps = 0.0001f;
        static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

        internal static IEnumerable<Collider2D> Colliders()
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled);
        }

        static bool Dynamic(Collider2D c)
        {
            return c.GetComponent<Rigidbody2D>() != null || c.GetComponent<CharacterController2D>() != null;
        }

        internal static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax)
        {
            return aMin.x < bMax.x - Eps && bMin.x < aMax.x - Eps && aMin.y < bMax.y - Eps && bMin.y < aMax.y - Eps;
        }

        /// <summary>Moves a box by delta, x then y, stopped by solid boxes that carry no body; returns what it hit.</summary>
        internal static List<Collider2D> Sweep(Collider2D self, ref Vector3 delta)
        {
            var hits = new List<Collider2D>();
            if (!self.Box(out var min, out var max)) { self.transform.position += delta; return hits; }
            // Colliders with a Rigidbody2D or controller are left out of the solids, so moving
            // bodies pass through one another, where Unity would make them collide.
            var solids = Colliders().Where(c => c != self && !c.isTrigger && !Dynamic(c)).ToList();
            for (int axis = 0; axis < 2; axis++)
            {
                float d = axis == 0 ? delta.x : delta.y;
                foreach (var c in solids)
                {
                    if (!c.Box(out var bMin, out var bMax) || Overlap(min, max, bMin, bMax)) continue;
                    var mMin = min; var mMax = max;
                    if (axis == 0) { mMin.x += d; mMax.x += d; } else { mMin.y += d; mMax.y += d; }
                    if (!Overlap(mMin, mMax, bMin, bMax)) continue;
                    float lo = axis == 0 ? bMin.x - max.x : bMin.y - max.y, hi = axis == 0 ? bMax.x - min.x : bMax.y - min.y;
                    d = d > 0 ? Math.Max(0, lo) : Math.Min(0, hi);
                    hits.Add(c);
                }
                if (axis == 0) { delta.x = d; min.x += d; max.x += d; } else { delta.y = d; min.y += d; max.y += d; }
            }
            self.transform.position += delta;
            return hits;
        }

        /// <summary>One physics step: bodies fall, then boxes that start or stop overlapping get their messages.</summary>
        internal static void Step()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>().Where(b => !b.isKinematic))
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.fixedDeltaTime;
                var delta = body.velocity * Time.fixedDeltaTime;
                var box = body.GetComponent<Collider2D>();
                if (box != null && !box.isTrigger && box.enabled) { Sweep(box, ref delta); body.velocity = delta * (1 / Time.fixedDeltaTime); }
                else body.transform.position += delta;
            }
            var all = Colliders().ToList();
            var now = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    var a = all[i]; var b = all[j];
                    if (a.gameObject == b.gameObject || !(Dynamic(a) || Dynamic(b))) continue;
                    if (!a.Box(out var aMin, out var aMax) || !b.Box(out var bMin, out var bMax) || !Overlap(aMin, aMax, bMin, bMax)) continue;
                    var pair = Tuple.Create(a, b);
                    now.Add(pair);
                    if (!touching.Contains(pair)) Send(a, b, "Enter");
                }
            foreach (var pair in touching.Where(p => !now.Contains(p)))
                if (pair.Item1 != null && pair.Item2 != null && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                    Send(pair.Item1, pair.Item2, "Exit");
            touching = now;
        }

        static void Send(Collider2D a, Collider2D b, string what)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            // No OnCollisionExit2D is sent, though Unity sends one when a collision ends.
            if (!trigger && what == "Exit") return;
            if (a != null && a.gameObject.activeInHierarchy) a.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + what + "2D", trigger ? (object)b : new Collision2D { collider = b });
            if (b != null && b.gameObject.activeInHierarchy) b.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + what + "2D", trigger ? (object)a : new Collision2D { collider = a });
        }

        public static RaycastHit2D Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            // This returns the first collider in search order whose box the segment crosses, not
            // the nearest one to start as Unity does, and the hit carries no point or normal.
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Box(out var min, out var max)) continue;
                float t0 = 0, t1 = 1;
                if (Clip(start.x, end.x - start.x, min.x, max.x, ref t0, ref t1) && Clip(start.y, end.y - start.y, min.y, max.y, ref t0, ref t1))
                    return new RaycastHit2D { collider = c };
            }
            return new RaycastHit2D();
        }

        static bool Clip(float p, float d, float lo, float hi, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < Eps) return p >= lo && p <= hi;
            float a = (lo - p) / d, b = (hi - p) / d;
            t0 = Math.Max(t0, Math.Min(a, b)); t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }
    }
}

/// <summary>Small working replacement of the 2D character controller: moves its box, stopped by solid boxes.</summary>
public class CharacterController2D : MonoBehaviour
{
    public class CharacterCollisionState2D { public bool below; }

    [NonSerialized] public CharacterCollisionState2D collisionState = new CharacterCollisionState2D();
    [NonSerialized] public Vector3 velocity;
    public bool isGrounded { get { return collisionState.below; } }

    public event Action<RaycastHit2D> onControllerCollidedEvent;
    public event Action<Collider2D> onTriggerEnterEvent;
    public event Action<Collider2D> onTriggerExitEvent;

    public void move(Vector3 deltaMovement)
    {
        var wanted = deltaMovement;
        var hits = Physics2D.Sweep(GetComponent<BoxCollider2D>(), ref deltaMovement);
        // Only below is set, whereas the library's controller also reports above, left and right
        // contacts.
        collisionState = new CharacterCollisionState2D { below = wanted.y < 0 && deltaMovement.y > wanted.y };
        velocity = deltaMovement * (1 / Time.deltaTime);
        foreach (var hit in hits)
            if (onControllerCollidedEvent != null) onControllerCollidedEvent(new RaycastHit2D { collider = hit });
    }

    void OnTriggerEnter2D(Collider2D col) { if (onTriggerEnterEvent != null) onTriggerEnterEvent(col); }
    void OnTriggerExit2D(Collider2D col) { if (onTriggerExitEvent != null) onTriggerExitEvent(col); }
}
