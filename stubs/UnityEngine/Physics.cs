// Stand-in for the Unity engine: colliders as boxes, rigid bodies, triggers, rays, mouse messages and cameras.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // An axis-aligned box centred on its transform, sized by its lossyScale; rotation is ignored.
    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual Vector3 half { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; } }
        internal Rigidbody body => go.GetComponentInParent<Rigidbody>();
        internal Transform root { get { Transform t = transform; while (t.parent != null) t = t.parent; return t; } }
        internal bool Meets(Collider other)
        {
            Vector3 d = transform.position - other.transform.position, h = half + other.half;
            return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z;
        }
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 half => new Vector3(radius, radius, radius);
        public bool isGrounded => Physics.Active().Any(c => c.root != root && Meets(c));
    }

    // Gravity, forces and drag change the velocity, which moves the body; it rests on what it comes down onto.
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
        internal float distance;
    }

    public static class Physics
    {
        static readonly List<(Collider a, Collider b)> touching = new List<(Collider, Collider)>();
        static GameObject mouseTarget;

        // The colliders that take part: enabled, on active objects.
        internal static List<Collider> Active() =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        // Every collider the ray enters from outside, with the point where it enters.
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Active())
            {
                Vector3 centre = c.transform.position, half = c.half;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    float o = Axis(ray.origin, i) - Axis(centre, i), d = Axis(ray.direction, i), h = Axis(half, i);
                    if (Math.Abs(d) < 1e-8f) { if (Math.Abs(o) > h) exit = float.NegativeInfinity; continue; }
                    float t1 = (-h - o) / d, t2 = (h - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter > 0 && enter <= exit)
                    hits.Add(new RaycastHit { point = ray.origin + ray.direction * enter, transform = c.transform, distance = enter });
            }
            return hits.ToArray();
        }

        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        // Bodies fall and move; then pairs of colliders of different trees that meet, one side with a Rigidbody, get their triggers.
        internal static void Simulate()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody body in Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
            {
                body.velocity = (body.velocity + gravity * dt) * (1 / (1 + body.drag * dt));
                float fell = body.velocity.y * dt;
                body.transform.position += body.velocity * dt;
                if (fell < 0) Land(body, fell);
            }
            var colliders = Active().Select(c => (c, root: c.root, body: c.body != null)).ToList();
            var now = new List<(Collider a, Collider b)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (a.root != b.root && (a.body || b.body) && a.c.Meets(b.c)) now.Add((a.c, b.c));
                }
            var before = touching.ToList();
            touching.Clear();
            touching.AddRange(now);
            foreach (var p in now) Trigger(p, before.Any(q => Same(p, q)) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in before)
                if (!now.Any(q => Same(p, q))) Trigger(p, "OnTriggerExit");
        }

        // A body whose collider came down through the top of a collider of another tree with no Rigidbody rests on it.
        static void Land(Rigidbody body, float fell)
        {
            List<Collider> all = Active();
            float raise = 0;
            foreach (Collider c in all.Where(c => c.body == body))
                foreach (Collider o in all.Where(o => o.root != c.root && o.body == null))
                {
                    float bottom = c.transform.position.y - c.half.y, top = o.transform.position.y + o.half.y;
                    if (bottom - fell >= top - 1e-4f && bottom < top && c.Meets(o)) raise = Math.Max(raise, top - bottom);
                }
            if (raise == 0) return;
            body.transform.position += new Vector3(0, raise, 0);
            body.velocity.y = 0;
        }

        static bool Same((Collider a, Collider b) p, (Collider a, Collider b) q) =>
            ReferenceEquals(p.a, q.a) && ReferenceEquals(p.b, q.b) || ReferenceEquals(p.a, q.b) && ReferenceEquals(p.b, q.a);

        static void Trigger((Collider a, Collider b) pair, string message)
        {
            Send(pair.a, message, pair.b);
            Send(pair.b, message, pair.a);
        }

        // To the collider's object, and to its Rigidbody's object when that is another; disabled behaviours get it too.
        static void Send(Collider c, string message, Collider other)
        {
            if (!c) return;
            Deliver(c.gameObject, message, other);
            Rigidbody body = c.body;
            if (body != null && body.gameObject != c.gameObject) Deliver(body.gameObject, message, other);
        }

        static void Deliver(GameObject go, string message, Collider other)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) b.Message(message, other, true);
        }

        // OnMouseDown to the object the ray from Camera.main hits first; OnMouseDrag to it while the button is held.
        internal static void MouseMessages()
        {
            if (Input.GetMouseButtonDown(0))
            {
                Camera camera = Camera.main;
                RaycastHit[] hits = camera == null ? new RaycastHit[0] : RaycastAll(camera.ScreenPointToRay(Input.mousePosition));
                mouseTarget = hits.OrderBy(h => h.distance).Select(h => h.transform.gameObject).FirstOrDefault();
                Mouse("OnMouseDown");
            }
            else if (Input.GetMouseButton(0)) Mouse("OnMouseDrag");
            else mouseTarget = null;
        }

        static void Mouse(string message)
        {
            if (mouseTarget == null || !mouseTarget.activeInHierarchy) return;
            foreach (MonoBehaviour b in mouseTarget.GetComponents<MonoBehaviour>())
                if (b.enabled) b.Message(message);
        }

        internal static void Clear()
        {
            touching.Clear();
            mouseTarget = null;
        }
    }

    // A perspective camera looking along its forward, fieldOfView 60 (vertical), aspect from the screen.
    public class Camera : Behaviour
    {
        const float TanHalfFov = 0.57735027f;

        public static Camera main =>
            Host.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        static float Aspect => (float)Screen.width / Screen.height;

        // The screen point's direction in the camera's space, 1 unit along forward.
        static Vector3 Local(Vector3 p) =>
            new Vector3((p.x / Screen.width * 2 - 1) * TanHalfFov * Aspect, (p.y / Screen.height * 2 - 1) * TanHalfFov, 1);

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * Local(position));
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * (Local(position) * position.z);
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((l.x / l.z / (TanHalfFov * Aspect) + 1) / 2 * Screen.width, (l.y / l.z / TanHalfFov + 1) / 2 * Screen.height, l.z);
        }
    }
}
