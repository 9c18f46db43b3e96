// Stand-in for the Unity engine (UnityEngine and its UI, AI and SceneManagement parts), which
// can't be had here. It is not the engine: it holds the members that src/ calls, loads the scenes
// that the host registers, runs the scripts' messages frame by frame as the engine does, and
// prints one line for each thing that a player would see or hear.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: scenes by name, frames, triggers, printed lines.</summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static readonly List<string> Lines = new List<string>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly List<(MonoBehaviour target, string method, double due, float rate)> invokes = new List<(MonoBehaviour, string, double, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static string pending;
        static AsyncOperation pendingOperation;
        static bool building;
        static double time, fixedTime;

        public static void Register(string scene, Action build) => scenes[scene] = build;

        public static void Print(string line)
        {
            if (building) return;
            Lines.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Destroys everything and forgets all state, as a fresh start of the game does.</summary>
        public static void Reset()
        {
            foreach (var o in objects) o.Destroy();
            objects.Clear(); kept.Clear(); invokes.Clear(); routines.Clear(); Lines.Clear();
            PlayerPrefs.values.Clear();
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
            pending = null; time = fixedTime = 0; Time.scale = 1;
        }

        internal static void Load(string scene, AsyncOperation operation = null)
        {
            if (!scenes.ContainsKey(scene)) { Print($"Scene '{scene}' couldn't be loaded: it is not in the build"); return; }
            pending = scene; pendingOperation = operation;
        }

        internal static void Keep(GameObject go)
        {
            while (go.transform.parent) go = go.transform.parent.gameObject;
            kept.Add(go);
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Frame();
        }

        /// <summary>Runs one frame; input, if given, is the player's or the physics' part in it.</summary>
        public static void Frame(Action input = null)
        {
            Time.deltaTime = FrameTime * Time.scale;
            time += Time.deltaTime;
            // Scripts here get only Awake, Start, FixedUpdate, Update, LateUpdate, invoked methods
            // and trigger enters. Unlike Unity, OnEnable, OnDisable and OnDestroy are never
            // called.
            foreach (var b in Scripts().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            while (fixedTime + 0.02 <= time + 1e-6)
            {
                fixedTime += 0.02;
                Time.deltaTime = 0.02f;
                foreach (var b in Scripts()) Call(b, "FixedUpdate");
            }
            Time.deltaTime = FrameTime * Time.scale;
            input?.Invoke();
            foreach (var b in Scripts()) Call(b, "Update");
            foreach (var call in invokes.ToList().Where(c => c.due <= time + 1e-6))
            {
                invokes.Remove(call);
                if (!call.target) continue;
                if (call.rate > 0) invokes.Add((call.target, call.method, call.due + call.rate, call.rate));
                Call(call.target, call.method);
            }
            foreach (var r in routines.ToList())
            {
                // Each routine is stepped once a frame, whatever it yielded, and a routine whose
                // object is inactive is dropped. Unity instead waits out a yielded instruction
                // such as WaitForSeconds.
                bool goesOn = false;
                if (r.owner && r.owner.gameObject.activeInHierarchy)
                    try { goesOn = r.routine.MoveNext(); } catch (Exception e) { PrintException(e); }
                if (!goesOn) routines.Remove(r);
            }
            foreach (var b in Scripts()) Call(b, "LateUpdate");
            if (pending != null) LoadPending();
        }

        /// <summary>who enters a collider tagged tag.</summary>
        public static void Trigger(GameObject who, string tag)
        {
            var other = new GameObject(tag) { tag = tag }.AddComponent<Collider>();
            foreach (var b in who.components.OfType<MonoBehaviour>().ToList()) Call(b, "OnTriggerEnter", other);
        }

        static void LoadPending()
        {
            string scene = pending;
            pending = null;
            foreach (var o in objects.Where(o => !kept.Contains(Root(o))).ToList()) { o.Destroy(); objects.Remove(o); }
            invokes.RemoveAll(c => !c.target);
            building = true;
            try { scenes[scene](); } finally { building = false; }
            // progress jumps from 0 to 1 when the scene opens, while Unity reports it along the
            // way.
            if (pendingOperation != null) { pendingOperation.isDone = true; pendingOperation.progress = 1; }
            Print($"scene {scene} opened");
            Wake();
        }

        static GameObject Root(GameObject go) => go.transform.parent ? Root(go.transform.parent.gameObject) : go;

        internal static void Wake()
        {
            if (building) return;
            foreach (var o in objects.ToList().Where(o => o.activeInHierarchy))
                foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
        }

        static List<MonoBehaviour> Scripts() => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList();

        internal static bool Call(MonoBehaviour target, string name, params object[] args)
        {
            var method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            try { method.Invoke(target, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { PrintException(e.InnerException); }
            catch (ArgumentException e) { PrintException(e); }
            return true;
        }

        static void PrintException(Exception e) => Print($"{e.GetType().Name}: {e.Message}");

        internal static void Schedule(MonoBehaviour target, string method, float delay, float rate) =>
            invokes.Add((target, method, time + delay, rate));

        internal static void Start(MonoBehaviour owner, IEnumerator routine)
        {
            try { if (routine.MoveNext()) routines.Add((owner, routine)); } catch (Exception e) { PrintException(e); }
        }
    }

    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Destroys a GameObject with its children at once; the engine waits for the frame's end.</summary>
        public static void Destroy(Object target)
        {
            // Only GameObjects can be destroyed here: a Component throws an InvalidCastException,
            // where Unity removes just that component.
            var go = (GameObject)target;
            foreach (var child in Engine.objects.Where(o => o.transform.parent == go.transform).ToList()) Destroy(child);
            Engine.objects.Remove(go);
            go.Destroy();
        }

        public static void DontDestroyOnLoad(Object target) =>
            Engine.Keep(target as GameObject ?? ((Component)target).gameObject);
    }

    public class GameObject : Object
    {
        bool active = true;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Print($"{name} {(value ? "shown" : "hidden")}");
            if (value) Engine.Wake();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour && activeInHierarchy) Engine.Wake();
            return component;
        }

        /// <summary>
        /// Matches whole names only, while Unity's Find also takes a path such as Parent/Child.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>Calls the named method on every script of this object, with the argument if it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(b, methodName, value);
            // A message with no receiver only prints a line here, while Unity logs it as an error
            // by default.
            if (!received) Engine.Print($"SendMessage {methodName} has no receiver!");
        }

        internal void Destroy()
        {
            destroyed = transform.destroyed = true;
            foreach (var c in components) c.destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public virtual bool enabled { get => on; set => on = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Schedule(this, methodName, time, repeatRate);
        public void StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);
    }

    public class Transform : Component
    {
        Vector3 place;
        Transform parentTransform;
        Quaternion turn;

        public Vector3 position
        {
            get => place;
            set { place = value; Engine.Print($"{name} moved to {value}"); }
        }

        public Quaternion rotation
        {
            get => turn;
            set { turn = value; Engine.Print($"{name} turned to {value.eulerAngles}"); }
        }

        public Transform parent
        {
            get => parentTransform;
            // A child here does not follow later moves or turns of its parent, unlike in Unity.
            set { parentTransform = value; Engine.Print(value ? $"{name} parented to {value.name}" : $"{name} unparented"); }
        }

        public void LookAt(Transform target) => turn = Quaternion.LookRotation(target.position - position);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    /// <summary>A rotation, kept as Euler angles in degrees.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

        public static Quaternion LookRotation(Vector3 forward) => forward.magnitude == 0 ? default : Euler(
            (float)(-Math.Asin(forward.y / forward.magnitude) * 180 / Math.PI), (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), 0);
    }

    /// <summary>
    /// No physics runs, so the body never falls or moves; isKinematic is only stored and printed.
    /// </summary>
    public class Rigidbody : Component
    {
        bool kinematic;
        public bool isKinematic
        {
            get => kinematic;
            set { kinematic = value; Engine.Print($"{name} {(value ? "held" : "freed")}"); }
        }
    }

    public class Collider : Component { }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;

        public override bool enabled
        {
            get => base.enabled;
            set { base.enabled = value; Engine.Print($"{name} animator {(value ? "enabled" : "disabled")}"); }
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set { controller = value; Engine.Print($"{name} animator plays {value?.name}"); }
        }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Only prints the clip name, while Unity's Play returns whether the clip could play.
        /// </summary>
        public void Play(string animation) => Engine.Print($"{name} plays {animation}");
    }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public float volume
        {
            get => level;
            set { level = value; Engine.Print($"{name} volume {value}"); }
        }
        public void Play() => Engine.Print($"{name} sounds");
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString());
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and Reset clears them, while Unity's PlayerPrefs keep them on
        /// disk between runs.
        /// </summary>
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Time
    {
        internal static float scale = 1;
        public static float deltaTime { get; internal set; }
        public static float timeScale
        {
            get => scale;
            set { scale = value; Engine.Print($"time scale {value}"); }
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.Load(name);
        public static void OpenURL(string url) => Engine.Print($"opens {url}");
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.Load(sceneName, operation);
            return operation;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string shown;
        public string text
        {
            get => shown;
            set { if (value != shown) Engine.Print($"{name}: {value}"); shown = value; }
        }
    }

    public class Button : Behaviour
    {
        bool on = true;
        public bool interactable
        {
            get => on;
            set { on = value; Engine.Print($"{name} {(value ? "unlocked" : "locked")}"); }
        }
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        public Vector3 destination
        {
            get => target;
            // The agent never walks: setting destination only stores and prints it, where Unity's
            // agent moves along the NavMesh.
            set { target = value; Engine.Print($"{name} walks to {value}"); }
        }
    }
}
