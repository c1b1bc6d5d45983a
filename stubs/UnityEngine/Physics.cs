// Stand-in for the Unity engine: bodies that move by their velocity, plain sphere and box colliders,
// their contact messages and the casts. No gravity, no pushing apart.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // The nearest Rigidbody at or above the collider's object.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform at = transform; at != null; at = at.parent)
                {
                    if (at.GetComponent<Rigidbody>() is Rigidbody body)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        public virtual Vector3 ClosestPoint(Vector3 position)
        {
            // A collider without a shape of its own, such as CharacterController here, acts as a
            // single point at its object's position, where Unity gives the nearest point on the
            // real shape.
            return transform.position;
        }

        // How far along the ray it first meets the collider: steps by the ray's distance to it.
        internal float Trace(Ray ray, float maxDistance)
        {
            float along = 0;
            for (int i = 0; i < 100 && along <= maxDistance; i++)
            {
                Vector3 point = ray.GetPoint(along);
                float gap = Vector3.Distance(ClosestPoint(point), point);
                if (gap < 0.001f)
                {
                    return along;
                }
                along += gap;
            }
            return float.PositiveInfinity;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        public override Vector3 ClosestPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return offset.magnitude <= radius ? position : transform.position + offset.normalized * radius;
        }
    }

    // A capsule is kept as a sphere of its radius.
    public class CapsuleCollider : SphereCollider
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        public override Vector3 ClosestPoint(Vector3 position)
        {
            Vector3 low = transform.position - size / 2;
            Vector3 high = transform.position + size / 2;
            return new Vector3(Math.Clamp(position.x, low.x, high.x), Math.Clamp(position.y, low.y, high.y), Math.Clamp(position.z, low.z, high.z));
        }
    }

    public class CharacterController : Collider
    {
    }

    public class Collision
    {
        internal Collision(Collider other)
        {
            // Carries only the other object, where Unity's Collision also gives contacts, impulse
            // and relative velocity.
            gameObject = other.gameObject;
        }

        public GameObject gameObject { get; }
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform => collider.attachedRigidbody?.transform ?? collider.transform;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();

        // Every collider within radius of the sweep; a zero direction sweeps nothing past the origin.
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
        {
            Vector3 along = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider collider in Colliders())
            {
                Vector3 nearest = origin + along * Math.Clamp(Vector3.Dot(collider.transform.position - origin, along), 0, maxDistance);
                Vector3 point = collider.ClosestPoint(nearest);
                if (Vector3.Distance(point, nearest) <= radius)
                {
                    hits.Add(new RaycastHit { collider = collider, point = point });
                }
            }
            return hits.ToArray();
        }

        // The nearest collider on the ray, triggers too.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            foreach (Collider collider in Colliders())
            {
                float along = collider.Trace(ray, maxDistance);
                if (along < nearest && along <= maxDistance)
                {
                    nearest = along;
                    hitInfo = new RaycastHit { collider = collider, point = ray.GetPoint(along) };
                }
            }
            return hitInfo.collider != null;
        }

        // Moves the bodies, then tells each overlapping pair, at least one of them on a body.
        internal static void Simulate(float step)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.transform.position += body.velocity * step;
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<Collider> colliders = Colliders();
            Rigidbody[] bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (bodies[i] == bodies[j] || !Overlap(a, b))
                    {
                        continue;
                    }
                    // A pair that stays in touch gets Enter only on its first frame, because
                    // touching holds the pairs from the frame before.
                    bool entered = !touching.Contains((a, b));
                    now.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (entered)
                        {
                            Tell(a, b, "OnTriggerEnter");
                        }
                        Tell(a, b, "OnTriggerStay");
                    }
                    else if (entered)
                    {
                        Tell(a, b, "OnCollisionEnter");
                    }
                }
            }
            // Pairs that no longer overlap simply drop out: OnTriggerExit, OnCollisionStay and
            // OnCollisionExit, which Unity sends, never arrive here.
            touching = now;
        }

        // Only spheres meet here: two boxes never do, as the one box is the ground.
        static bool Overlap(Collider a, Collider b)
        {
            SphereCollider sphere = b as SphereCollider ?? a as SphereCollider;
            Collider other = sphere == b ? a : b;
            return sphere != null && Vector3.Distance(other.ClosestPoint(sphere.transform.position), sphere.transform.position) <= sphere.radius;
        }

        // Both sides hear of each other: the collider's object and its body's object, disabled
        // components too.
        static void Tell(Collider a, Collider b, string message)
        {
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
            {
                object argument = message == "OnCollisionEnter" ? new Collision(other) : other;
                foreach (GameObject listener in new[] { self.gameObject, self.attachedRigidbody?.gameObject }.Where(o => o != null).Distinct())
                {
                    foreach (MonoBehaviour behaviour in listener.components.OfType<MonoBehaviour>().ToList())
                    {
                        Engine.Send(behaviour, message, argument);
                    }
                }
            }
        }
    }
}
