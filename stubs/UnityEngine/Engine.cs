// Stand-in for the Unity engine (not Unity's code): time, input, a plain physics, scenes, JSON,
// resources and the application, after Unity's documented behaviour. The host (Host.cs) drives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Time
    {
        internal static float frameDelta = 0.02f, fixedDelta = 0.02f;
        internal static bool inFixed;
        public static float timeScale { get; set; } = 1;
        public static float time { get; internal set; }
        internal static int frameCount;
        /// <summary>
        /// Outside fixed steps each frame lasts a fixed frameDelta scaled by timeScale, where Unity
        /// measures the real time the frame took.
        /// </summary>
        public static float deltaTime => inFixed ? fixedDelta : frameDelta * timeScale;
    }

    public static class Debug
    {
        internal static List<string> log = new List<string>();
        public static void Log(object message) { log.Add(message?.ToString()); Console.WriteLine(message); }
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Log("Warning: " + message);
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public static class Application
    {
        internal static bool quit;
        internal static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Assembly-CSharp");
        public static string persistentDataPath { get { Directory.CreateDirectory(dataPath); return dataPath; } }
        public static void Quit() => quit = true;
    }

    public static class Resources
    {
        /// <summary>The sound at Resources/path next to the game (any extension), named after the file.</summary>
        public static Object Load(string path)
        {
            // Any file found is returned as an empty AudioClip named after the file, whatever its
            // kind; Unity loads the asset with its own type and data.
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            Object asset = new AudioClip();
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }

    public static class JsonUtility
    {
        // Public fields of serializable types only; dictionaries are left out, as Unity does.
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        if (info.Kind != JsonTypeInfoKind.Object) return;
                        foreach (var p in info.Properties.ToList())
                            if (!(p.AttributeProvider is FieldInfo f) || typeof(System.Collections.IDictionary).IsAssignableFrom(f.FieldType))
                                info.Properties.Remove(p);
                    }
                }
            }
        };
        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json)
        {
            try { return JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }
    }

    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static HashSet<string> buttonsDown = new HashSet<string>();
        internal static HashSet<int> mouseDown = new HashSet<int>();
        public static Vector3 mousePosition { get; internal set; }
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        /// <summary>
        /// Gives only -1, 0 or 1, the sign of the stored value, while Unity's raw value of an
        /// analogue axis can lie in between.
        /// </summary>
        public static float GetAxisRaw(string name) => Math.Sign(GetAxis(name));
        public static bool GetButtonDown(string name) => buttonsDown.Contains(name);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseDown.Contains(button);
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public class Camera : Behaviour
    {
        internal float fieldOfView = 60;
        public static Camera main =>
            Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
        // A pinhole at the camera's pose: the vertical field of view spans the screen's height.
        public Ray ScreenPointToRay(Vector3 p)
        {
            float k = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) / (Screen.height / 2f);
            Vector3 local = new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, 1);
            // The ray starts at the camera's position; Unity starts it on the near clip plane.
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 position => transform.position;
    }

    public class Collider : Component
    {
        bool on = true;
        public bool enabled { get => on; set => on = value; }
        public bool isTrigger { get; set; }
        internal virtual Vector3 sizeOf => Vector3.one;
        internal virtual Vector3 offset => Vector3.zero;
        /// <summary>World bounds: the shape as a box, turned and scaled with the object.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 c = transform.TransformPoint(offset), e = Vector3.Scale(transform.lossyScale, sizeOf / 2);
                Quaternion r = transform.rotation;
                Vector3 ext = Vector3.zero;
                foreach (Vector3 axis in new[] { Vector3.right * e.x, Vector3.up * e.y, Vector3.forward * e.z })
                {
                    Vector3 a = r * axis;
                    ext += new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
                }
                return new Bounds(c, ext * 2);
            }
        }
        public Vector3 ClosestPointOnBounds(Vector3 p) => bounds.ClosestPoint(p);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 offset => center;
        internal override Vector3 sizeOf => size;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Vector3 offset => center;
        internal override Vector3 sizeOf => Vector3.one * 2 * radius;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        internal override Vector3 offset => center;
        internal override Vector3 sizeOf => new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius);
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        const int defaultMask = ~(1 << 2);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching.Clear();

        static IEnumerable<Collider> Live() =>
            Object.FindObjectsOfType<Collider>().Where(c => c.enabled);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            Cast(new Ray(origin, direction), maxDistance, layerMask).Any();
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) =>
            Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = Cast(ray, maxDistance, layerMask).OrderBy(h => h.distance).FirstOrDefault();
            return hit.collider != null;
        }
        public static RaycastHit[] RaycastAll(Ray ray) => Cast(ray, Mathf.Infinity, defaultMask).ToArray();

        static IEnumerable<RaycastHit> Cast(Ray ray, float max, int mask)
        {
            foreach (Collider c in Live().ToList())
            {
                // Every collider is tested as its box bounds, so a sphere or capsule is hit at its
                // corners too, unlike Unity's exact shapes.
                Bounds b = c.bounds;
                // As in Unity, a ray does not hit a collider it starts inside.
                if ((mask & (1 << c.gameObject.layer)) == 0 || b.ClosestPoint(ray.origin) == ray.origin) continue;
                float near = 0, far = max;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(b.min, i), hi = Axis(b.max, i);
                    if (Math.Abs(d) < 1e-9f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (!miss) yield return new RaycastHit { collider = c, distance = near, point = ray.GetPoint(near) };
            }
        }

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        // One fixed step: bodies and agents move, then overlapping pairs get their messages.
        internal static void Simulate(float dt)
        {
            // Bodies only drift at their velocity: gravity is not applied whatever useGravity
            // says, and solid bodies pass through each other instead of being pushed apart as in
            // Unity.
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
                body.transform.position += body.velocity * dt;
            foreach (var agent in Object.FindObjectsOfType<AI.NavMeshAgent>())
                if (agent.enabled) agent.Move(dt);

            var live = Live().ToList();
            var bodies = live.Select(c => c.GetComponentInParent<Rigidbody>()).ToList();
            var bounds = live.Select(c => c.bounds).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Colliders of one body never meet, and one side needs a body.
                    if (a.gameObject == b.gameObject || bodies[i] == bodies[j] || !bounds[i].Intersects(bounds[j])) continue;
                    var pair = (a, b);
                    now.Add(pair);
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!touching.Contains(pair))
                    {
                        if (trigger) Both(a, b, "OnTriggerEnter");
                        else
                        {
                            // Solid pairs get only OnCollisionEnter; Unity also sends
                            // OnCollisionStay and OnCollisionExit.
                            Tell(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                            Tell(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                        }
                    }
                    else if (trigger) Both(a, b, "OnTriggerStay");
                }
            // As in Unity, a collider switched off, deactivated or destroyed while touching sends no exit.
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && live.Contains(a) && live.Contains(b)) Both(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Both(Collider a, Collider b, string message) { Tell(a.gameObject, message, b); Tell(b.gameObject, message, a); }
        static void Tell(GameObject go, string message, object arg)
        {
            foreach (var c in go.components.OfType<MonoBehaviour>().ToList())
                if (c && c.enabled && go.activeInHierarchy) Engine.Send(c, message, arg);
        }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation { get; set; } = true;
        internal int scene;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasPath;
        public float speed { get; set; } = 3.5f;
        public Vector3 velocity { get; set; }
        public Vector3 desiredVelocity => hasPath && remainingDistance > 0 ? (target - transform.position).normalized * speed : Vector3.zero;
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0;
        public Vector3 destination { get => hasPath ? target : transform.position; set { target = value; hasPath = true; } }

        // A straight line toward the destination at the agent's speed.
        internal void Move(float dt)
        {
            if (!hasPath) { velocity = Vector3.zero; return; }
            Vector3 next = Vector3.MoveTowards(transform.position, target, speed * dt);
            velocity = dt > 0 ? (next - transform.position) / dt : Vector3.zero;
            transform.position = next;
        }
    }

    public class NavMeshObstacle : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static List<(string name, Action build)> buildList = new List<(string, Action)>();
        internal static Scene active = new Scene { name = "", buildIndex = -1 };
        internal static AsyncOperation next;

        public static int sceneCountInBuildSettings => buildList.Count;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(int index) => LoadSceneAsync(index);
        /// <summary>
        /// The mode is ignored, so an additive load replaces the scene as a single load does.
        /// </summary>
        public static void LoadScene(int index, LoadSceneMode mode) => LoadSceneAsync(index);
        // By name, or by the path of a scene asset ending in that name.
        public static void LoadScene(string name) =>
            LoadSceneAsync(buildList.FindIndex(s => s.name == name || name.EndsWith("/" + s.name + ".unity")));
        // The switch happens at the end of the frame, once activation is allowed.
        public static AsyncOperation LoadSceneAsync(int index)
        {
            if (index < 0 || index >= buildList.Count) { Debug.Log("Error: scene " + index + " is not in the build list"); return null; }
            return next = new AsyncOperation { scene = index };
        }
    }
}
