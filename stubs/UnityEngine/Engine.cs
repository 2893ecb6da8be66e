// Stand-in for the Unity engine, which does not run here: the frame, the pointer, the camera and
// the physics that the game's scripts and play/ call. The host (play/) builds the scene, feeds the
// pointer and runs the frames.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Timer { public MonoBehaviour owner; public string method; public float due, rate; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static List<Timer> timers = new List<Timer>();

        public static void New_Scene()
        {
            objects.Clear();
            doomed.Clear();
            awoken.Clear();
            started.Clear();
            timers.Clear();
            Physics.touching.Clear();
            Input.Set_Pointer(false, Vector3.zero);
            Input.End_Frame();
            Time.time = 0;
        }

        // An object that is not live: it is not updated, found or touched, only copied.
        public static GameObject New_Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        // One frame, in Unity's order.
        public static void Run_Frame()
        {
            foreach (var b in Running().Where(awoken.Add))
                Send(b, "Awake");
            foreach (var b in Running().Where(started.Add))
                Send(b, "Start");
            Physics.Step();
            foreach (var b in Running().Where(started.Contains))
                Send(b, "Update");
            var running = Running();
            foreach (var t in timers.Where(t => running.Contains(t.owner)).ToList())
                for (; t.due <= Time.time; t.due += t.rate)
                    Send(t.owner, t.method);
            foreach (var b in Running().Where(started.Contains))
                Send(b, "LateUpdate");
            foreach (var obj in doomed.ToList())
            {
                if (obj is GameObject g)
                    g.Destroy_Now();
                else if (obj is Component c)
                    c.gameObject.components.Remove(c);
            }
            doomed.Clear();
            Input.End_Frame();
            Time.time += Time.deltaTime;
        }

        internal static void Repeat(MonoBehaviour owner, string method, float time, float rate) =>
            timers.Add(new Timer { owner = owner, method = method, due = Time.time + time, rate = rate });

        static List<MonoBehaviour> Running() => Active<MonoBehaviour>();

        internal static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        // Messages reach the scripts' own methods by name, private ones too.
        internal static void Send(MonoBehaviour b, string method, params object[] args) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
    }

    public static class Input
    {
        static bool held, was_held;

        // Screen pixels from the bottom left.
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !was_held;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && was_held;

        // The host's pointer, for the frames that follow.
        public static void Set_Pointer(bool down, Vector3 position)
        {
            held = down;
            mousePosition = position;
        }

        internal static void End_Frame() => was_held = held;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public class Rigidbody : Component
    {
    }

    // A box of size world units, centred on its object and not turned with it.
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Collider other)
        {
            Vector3 gap = transform.position - other.transform.position, reach = (size + other.size) * 0.5f;
            return System.Math.Abs(gap.x) < reach.x && System.Math.Abs(gap.y) < reach.y && System.Math.Abs(gap.z) < reach.z;
        }

        // How far along the ray it enters the box; a ray that starts inside does not hit.
        internal float? Hit_Distance(Ray ray)
        {
            System.Numerics.Vector3 start = ray.origin - transform.position, half = size * 0.5f, step = System.Numerics.Vector3.One / ray.direction;
            var a = (-half - start) * step;
            var b = (half - start) * step;
            var near = System.Numerics.Vector3.Min(a, b);
            var far = System.Numerics.Vector3.Max(a, b);
            float enter = System.MathF.Max(near.X, System.MathF.Max(near.Y, near.Z));
            float leave = System.MathF.Min(far.X, System.MathF.Min(far.Y, far.Z));
            return enter >= 0 && enter <= leave ? enter : null;
        }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // The nearest hit within maxDistance on colliders of active objects whose layer is in the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float? nearest = null;
            foreach (var c in Engine.Active<Collider>())
                if ((layerMask >> c.gameObject.layer & 1) == 1 && c.Hit_Distance(ray) is float d && d <= (nearest ?? maxDistance))
                    nearest = d;
            if (nearest is float n)
                hitInfo.point = ray.origin + ray.direction * n;
            return nearest != null;
        }

        // Sends OnTriggerEnter to the scripts of both objects on the first frame that a trigger
        // overlaps another collider, where either object has a Rigidbody.
        internal static void Step()
        {
            var colliders = Engine.Active<Collider>();
            var body = colliders.Select(c => c.GetComponent<Rigidbody>() != null).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if ((body[i] || body[j]) && (a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b))
                        now.Add((a, b));
                }
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)).ToList())
            {
                Enter(a, b);
                Enter(b, a);
            }
            touching = now;
        }

        static void Enter(Collider self, Collider other)
        {
            foreach (var s in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                Engine.Send(s, "OnTriggerEnter", other);
        }
    }

    // An orthographic camera looking along its transform's forward.
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public int pixelWidth = 60, pixelHeight = 30;

        float Unit => 2 * orthographicSize / pixelHeight;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            var offset = new Vector3(pos.x - pixelWidth / 2f, pos.y - pixelHeight / 2f, 0) * Unit;
            return new Ray(transform.position + transform.rotation * offset, transform.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / Unit + pixelWidth / 2f, local.y / Unit + pixelHeight / 2f, local.z);
        }
    }
}
