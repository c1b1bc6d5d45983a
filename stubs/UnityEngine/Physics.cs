// Stand-in for the Unity engine: bodies, colliders and casts.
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
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class CapsuleCollider : SphereCollider
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
    }

    public class CharacterController : Collider
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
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
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
        {
            return new RaycastHit[0];
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return false;
        }

        internal static void Simulate(float step)
        {
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, new Vector3(0, -1, 0));
        }
    }
}
