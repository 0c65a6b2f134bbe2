// Stand-in for the Unity engine's physics, boxes only: every collider is an axis-aligned box in
// world space. Raycasts, the character controller's moves and trigger messages work on those
// boxes; no rigid bodies are simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    /// <summary>
    /// Only collider and transform are public here; Unity's RaycastHit also exposes point, distance
    /// and normal, which this stub keeps internal or lacks.
    /// </summary>
    public struct RaycastHit
    {
        internal Collider hitCollider;
        internal Vector3 hitPoint;
        internal float hitDistance;

        public Collider collider => hitCollider;
        public Transform transform => hitCollider?.transform;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal virtual void GetBox(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }

        /// <summary>Enabled, on an active object and not destroyed: it takes part in physics.</summary>
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 half = Abs(Vector3.Scale(size, transform.lossyScale)) * 0.5f;
            min = c - half;
            max = c + half;
        }
    }

    public class CharacterController : Collider
    {
        public float height { get; set; } = 2f;
        public float radius { get; set; } = 0.5f;
        public bool isGrounded { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.position;
            Vector3 half = Abs(Vector3.Scale(new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2), transform.lossyScale)) * 0.5f;
            min = c - half;
            max = c + half;
        }

        /// <summary>
        /// Moves axis by axis (x, y, z) and stops against solid colliders that it is not already
        /// inside; a stop below sets isGrounded.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            // Nothing checks enabled or whether the object is active, so a disabled controller
            // still moves; Unity instead reports an error and leaves a controller that is not
            // active and enabled where it is.
            var solids = new List<(Vector3 min, Vector3 max)>();
            foreach (var c in Physics.LiveColliders())
            {
                if (c.isTrigger || c == this || IsInside(c.transform, transform)) continue;
                c.GetBox(out var mn, out var mx);
                solids.Add((mn, mx));
            }
            CollisionFlags flags = CollisionFlags.None;
            // Each axis moves in full or up to the nearest box face, with no stepOffset or
            // slopeLimit, so a ledge of any height stops sideways motion as a wall does, unlike
            // Unity, which climbs steps lower than stepOffset.
            for (int axis = 0; axis < 3; axis++)
            {
                float d = Get(motion, axis);
                if (d == 0f) continue;
                GetBox(out var min, out var max);
                float allowed = d;
                foreach (var (smin, smax) in solids)
                {
                    if (!Overlap(min, max, smin, smax, (axis + 1) % 3) || !Overlap(min, max, smin, smax, (axis + 2) % 3)) continue;
                    if (Overlap(min, max, smin, smax, axis)) continue;
                    if (d > 0 && Get(smin, axis) >= Get(max, axis) - 1e-4f)
                        allowed = Math.Min(allowed, Math.Max(0f, Get(smin, axis) - Get(max, axis)));
                    else if (d < 0 && Get(smax, axis) <= Get(min, axis) + 1e-4f)
                        allowed = Math.Max(allowed, Math.Min(0f, Get(smax, axis) - Get(min, axis)));
                }
                if (allowed != d)
                    flags |= axis == 1 ? (d < 0 ? CollisionFlags.Below : CollisionFlags.Above) : CollisionFlags.Sides;
                Vector3 step = Vector3.zero;
                Set(ref step, axis, allowed);
                transform.position = transform.position + step;
            }
            collisionFlags = flags;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            return flags;
        }

        static bool IsInside(Transform t, Transform root)
        {
            for (; t is not null; t = t.parent)
                if (ReferenceEquals(t, root)) return true;
            return false;
        }

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, int axis) =>
            Get(amin, axis) < Get(bmax, axis) - 1e-4f && Get(bmin, axis) < Get(amax, axis) - 1e-4f;

        internal static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        static void Set(ref Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
        }
    }

    public static class Physics
    {
        internal static IEnumerable<Collider> LiveColliders()
        {
            foreach (var go in EngineHost.Objects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components)
                    if (c is Collider col && col.Live) yield return col;
            }
        }

        /// <summary>
        /// The nearest collider along the ray within maxDistance whose object's layer is in the
        /// mask; triggers count, and a collider that holds the ray's origin does not.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (var c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.GetBox(out var min, out var max);
                if (!Intersect(ray, min, max, out float t) || t > maxDistance || t >= best) continue;
                best = t;
                hitInfo = new RaycastHit { hitCollider = c, hitDistance = t, hitPoint = ray.origin + ray.direction * t };
            }
            return hitInfo.hitCollider is not null;
        }

        /// <summary>Slab test; false when the origin is inside the box or the ray misses it.</summary>
        internal static bool Intersect(Ray ray, Vector3 min, Vector3 max, out float distance)
        {
            distance = 0;
            double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
            bool inside = true;
            for (int axis = 0; axis < 3; axis++)
            {
                double o = CharacterController.Get(ray.origin, axis), d = CharacterController.Get(ray.direction, axis);
                double lo = CharacterController.Get(min, axis), hi = CharacterController.Get(max, axis);
                if (o < lo || o > hi) inside = false;
                if (Math.Abs(d) < 1e-9)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                double t1 = (lo - o) / d, t2 = (hi - o) / d;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (inside || tmax < tmin || tmin < 0) return false;
            distance = (float)tmin;
            return true;
        }

        /// <summary>
        /// One physics step's trigger messages: pairs that begin, go on or stop overlapping where
        /// one side is a trigger. A pair whose collider was disabled, deactivated or destroyed is
        /// dropped without a message.
        /// </summary>
        internal static void StepTriggers(HashSet<(Collider, Collider)> previous)
        {
            var live = new List<Collider>(LiveColliders());
            var boxes = new List<(Vector3, Vector3)>();
            foreach (var c in live)
            {
                c.GetBox(out var mn, out var mx);
                boxes.Add((mn, mx));
            }
            var current = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    // Any pair with one trigger collider gets messages here; in Unity trigger
                    // messages need a Rigidbody or CharacterController on one side, so two static
                    // colliders never trigger each other there.
                    if (!live[i].isTrigger && !live[j].isTrigger) continue;
                    if (ReferenceEquals(live[i].gameObject, live[j].gameObject)) continue;
                    var (amin, amax) = boxes[i];
                    var (bmin, bmax) = boxes[j];
                    if (amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z)
                        current.Add(Order(live[i], live[j]));
                }
            foreach (var pair in current)
                Send(pair, previous.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in previous)
            {
                if (current.Contains(pair)) continue;
                if (pair.Item1.Live && pair.Item2.Live && (pair.Item1.isTrigger || pair.Item2.isTrigger))
                    Send(pair, "OnTriggerExit");
            }
            previous.Clear();
            previous.UnionWith(current);
        }

        static (Collider, Collider) Order(Collider a, Collider b) =>
            a.serial <= b.serial ? (a, b) : (b, a);

        static void Send((Collider a, Collider b) pair, string message)
        {
            if (pair.a.Live) EngineHost.SendTo(pair.a.gameObject, message, pair.b);
            if (pair.b.Live) EngineHost.SendTo(pair.b.gameObject, message, pair.a);
        }
    }
}
