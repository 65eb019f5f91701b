// Stand-in for the Unity engine (Physics, RaycastHit), written to run the game headless. Queries and
// the physics step see the enabled colliders of active scene objects; triggers are included.
// After moving the bodies, the step sends OnTriggerEnter on the first step that two colliders
// overlap, OnTriggerStay on every later step and OnTriggerExit when they part (or one of them is
// disabled, deactivated or destroyed), to the MonoBehaviours of both colliders' objects. A pair
// counts when one side is a trigger and one side has a Rigidbody (on its object or a parent), and
// not both sides belong to the same Rigidbody.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public const int AllLayers = -1;

        internal static readonly Vector3 Gravity = new Vector3(0f, -9.81f, 0f);

        // The pairs that overlapped in the last step, by the two colliders' instance ids.
        private static Dictionary<long, (Collider, Collider)> touching = new Dictionary<long, (Collider, Collider)>();

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return OverlapSphere(position, radius, AllLayers);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            Shape sphere = Shape.Sphere(position, radius);
            List<Collider> found = new List<Collider>();
            foreach (Collider collider in Colliders(layerMask))
            {
                if (Shape.Overlap(sphere, collider.WorldShape())) found.Add(collider);
            }
            return found.ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return RaycastAll(origin, direction, maxDistance, layerMask).Length > 0;
        }

        // Every collider that the ray enters within maxDistance, nearest first.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 unit = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            if (unit == Vector3.zero) return hits.ToArray();
            foreach (Collider collider in Colliders(layerMask))
            {
                if (collider.WorldShape().Raycast(origin, unit, out float distance) && distance <= maxDistance)
                {
                    hits.Add(new RaycastHit { point = origin + unit * distance, distance = distance, collider = collider });
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        internal static void Reset()
        {
            touching.Clear();
        }

        internal static void Simulate(float deltaTime)
        {
            foreach (Component component in Engine.SceneComponents().ToArray())
            {
                if (component is Rigidbody body && !body.destroyed && body.gameObject.activeInHierarchy) body.Integrate(deltaTime);
            }

            List<Collider> colliders = Colliders(AllLayers);
            Shape[] shapes = new Shape[colliders.Count];
            for (int i = 0; i < colliders.Count; i++) shapes[i] = colliders[i].WorldShape();

            Dictionary<long, (Collider, Collider)> now = new Dictionary<long, (Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (Interacts(colliders[i], colliders[j]) && Shape.Overlap(shapes[i], shapes[j]))
                    {
                        now[Key(colliders[i], colliders[j])] = (colliders[i], colliders[j]);
                    }
                }
            }

            Dictionary<long, (Collider, Collider)> before = touching;
            touching = now;
            foreach (KeyValuePair<long, (Collider a, Collider b)> pair in before)
            {
                if (!now.ContainsKey(pair.Key)) SendPair(pair.Value.a, pair.Value.b, "OnTriggerExit");
            }
            foreach (KeyValuePair<long, (Collider a, Collider b)> pair in now)
            {
                SendPair(pair.Value.a, pair.Value.b, before.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter");
            }
        }

        private static bool Interacts(Collider a, Collider b)
        {
            if (!a.isTrigger && !b.isTrigger) return false;
            Rigidbody bodyA = a.attachedRigidbody;
            Rigidbody bodyB = b.attachedRigidbody;
            if (bodyA is null && bodyB is null) return false;
            return !ReferenceEquals(bodyA, bodyB);
        }

        private static long Key(Collider a, Collider b)
        {
            int first = Math.Min(a.GetInstanceID(), b.GetInstanceID());
            int second = Math.Max(a.GetInstanceID(), b.GetInstanceID());
            return ((long)first << 32) | (uint)second;
        }

        // Each side hears about the other, if it is still there.
        private static void SendPair(Collider a, Collider b, string message)
        {
            if (!a.destroyed && a.gameObject.activeInHierarchy) Lifecycle.SendToAll(a.gameObject, message, b);
            if (!b.destroyed && b.gameObject.activeInHierarchy) Lifecycle.SendToAll(b.gameObject, message, a);
        }

        private static List<Collider> Colliders(int layerMask)
        {
            List<Collider> colliders = new List<Collider>();
            foreach (Component component in Engine.SceneComponents())
            {
                if (component is Collider collider && collider.IsSimulated && (layerMask & (1 << collider.gameObject.layer)) != 0)
                {
                    colliders.Add(collider);
                }
            }
            return colliders;
        }
    }
}
