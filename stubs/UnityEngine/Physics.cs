// Stand-in for the Unity engine: colliders, rigid bodies, rays and cameras (kept minimal until the "play:" issue).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public bool isGrounded => false;
    }

    public class Rigidbody : Component
    {
        public float mass = 1, drag;
        public Vector3 velocity, centerOfMass;
        public void AddForce(Vector3 force) => velocity += force / mass * Time.deltaTime;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray) => new RaycastHit[0];
        internal static void Simulate() { }
        internal static void MouseMessages() { }
        internal static void Clear() { }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
