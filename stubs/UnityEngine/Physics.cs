// Stand-in for Unity's physics: colliders are spheres (a capsule by its radius), each physics step
// sends the trigger and collision messages, and Physics.Raycast meets the nearest sphere.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        /// <summary>
        /// Any collider type without its own Radius counts as a sphere of radius 0.5 at the
        /// transform's position. The collider's centre offset and the transform's scale are
        /// ignored, which Unity does not do.
        /// </summary>
        internal virtual float Radius { get { return 0.5f; } }
        internal Vector3 Center { get { return transform.position; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius { get { return radius; } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// Only the radius is used, so the capsule behaves as a sphere and its height has no
        /// effect.
        /// </summary>
        internal override float Radius { get { return radius; } }
    }

    /// <summary>Only holds its values.</summary>
    public class WheelCollider : Component
    {
        public Vector3 center;
        public float radius, suspensionDistance, steerAngle, rpm;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); }

        static List<Collider> Live()
        {
            var list = new List<Collider>();
            foreach (GameObject go in EngineHost.Live())
                foreach (Component c in go.components)
                    if (c is Collider col) list.Add(col);
            return list;
        }

        /// <summary>One physics step: trigger enter, stay and exit, and collision enter, to both objects.</summary>
        internal static void Step()
        {
            List<Collider> live = Live();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.transform.root == b.transform.root) continue;
                    if (Vector3.Distance(a.Center, b.Center) > a.Radius + b.Radius) continue;
                    now.Add((a, b));
                    // No Rigidbody is needed for contacts here. In Unity, trigger and collision
                    // messages need a Rigidbody on at least one of the two objects.
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!touching.Contains((a, b)))
                    {
                        if (trigger) Send(a, b, "OnTriggerEnter");
                        else
                        {
                            // Only OnCollisionEnter is sent for solid contacts. OnCollisionStay
                            // and OnCollisionExit, which Unity also sends, never occur.
                            a.gameObject.SendMessageQuietly("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                            b.gameObject.SendMessageQuietly("OnCollisionEnter", new Collision { gameObject = a.gameObject });
                        }
                    }
                    else if (trigger) Send(a, b, "OnTriggerStay");
                }
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && a.gameObject.InScene && b.gameObject.InScene)
                    Send(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Send(Collider a, Collider b, string message)
        {
            a.gameObject.SendMessageQuietly(message, b);
            b.gameObject.SendMessageQuietly(message, a);
        }

        /// <summary>The nearest collider the ray meets within maxDistance; one it starts inside is not met.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Live())
            {
                Vector3 toCenter = c.Center - origin;
                float r = c.Radius;
                if (toCenter.sqrMagnitude <= r * r) continue;
                float along = Vector3.Dot(toCenter, d);
                float miss = toCenter.sqrMagnitude - along * along;
                if (along < 0 || miss > r * r) continue;
                float distance = along - (float)Math.Sqrt(r * r - miss);
                if (distance <= maxDistance && distance < best)
                {
                    best = distance;
                    hitInfo = new RaycastHit { collider = c, point = origin + d * distance };
                }
            }
            return best < float.MaxValue;
        }
    }
}
