// Plain stand-in for the Unity engine, written here: only the members that src/ and example/ call.
// It runs the lifecycle, coroutines, timed destroys and Rigidbody2D motion frame by frame; it does no
// rendering, collision detection, animation clips or sound output. Engine holds the host's entries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        /// <summary>
        /// Prints x and y only, unlike Unity, which also prints z.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector2
    {
        public static readonly Vector2 zero;
        public float x, y;
        public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
    }

    public struct Quaternion { public static readonly Quaternion identity; }

    public static class Mathf
    {
        public static float Sin(float f) => MathF.Sin(f);
        public static float Abs(float f) => MathF.Abs(f);
    }

    public static class Time { public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f; }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool down, up;
        /// <summary>
        /// The button argument is ignored, unlike Unity, which reports each button apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButtonUp(int button) => up;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static event Action quitting;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => quitting?.Invoke();
    }

    // Ints kept as key=value lines in the file that PLAYERPREFS names, so they outlive a run.
    public static class PlayerPrefs
    {
        static readonly string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
        static readonly Dictionary<string, int> ints = File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            File.WriteAllLines(path, ints.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class HideInInspector : Attribute { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Object
    {
        public string name;

        public static void Destroy(GameObject obj, float t = 0f)
        {
            // A zero delay removes the object at once, unlike Unity, which destroys it at the end
            // of the frame.
            if (t > 0) Engine.timed.Add((obj, Time.time + t));
            else { obj.destroyed = true; Engine.objects.Remove(obj); }
        }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).scene = null;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag, scene = SceneManager.GetActiveScene() };
            clone.transform.position = position;
            foreach (var c in original.components) clone.Attach(c.Clone());
            Engine.objects.Add(clone);
            Engine.Wake(new[] { clone });
            return clone;
        }

        public static T FindObjectOfType<T>() => Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class Transform
    {
        public Vector3 position;
        /// <summary>
        /// Always world up, unlike Unity, where it follows the rotation.
        /// </summary>
        public Vector3 up => new Vector3(0, 1, 0);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        public bool activeSelf = true;
        internal Scene scene;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();

        // Made while a scene is built, it belongs to that scene; made elsewhere, it is a prefab.
        public GameObject(string name)
        {
            this.name = name;
            if ((scene = SceneManager.building) != null) Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);

        public void SendMessage(string methodName, params object[] value)
        {
            // A method no component has is skipped silently, unlike Unity, which by default logs
            // an error.
            foreach (var c in components.ToList()) Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        /// <summary>
        /// Started during Start or Update, a routine that yields null resumes in the same frame's
        /// pass, unlike Unity, which waits for the next frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // Mass 1 and no gravity: a force acts for one fixed step.
        public void AddForce(Vector2 force)
        {
            velocity.x += force.x * Time.fixedDeltaTime;
            velocity.y += force.y * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Behaviour { public bool isTrigger; }
    public class CapsuleCollider2D : Collider2D { }
    public class Collision2D { public GameObject gameObject; }
    public class SpriteRenderer : Component { public int sortingOrder; }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume, pitch;
        public bool loop, playOnAwake;
        public void Play() => Console.WriteLine("AudioSource.Play " + clip.name);
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => name == state;
    }

    // Holds parameters; the host says which state a clip has reached.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
    }

    // The host's side: frames, the pointer and physics contacts.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, float at)> timed = new List<(GameObject, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Wake(objects);
            Each(objects, b => b.enabled && !b.started && (b.started = true), "Start");
            Each(objects, b => b.enabled && b.started, "Update");
            foreach (var o in objects.Where(o => o.activeSelf))
            {
                var body = o.GetComponent<Rigidbody2D>();
                if (body == null) continue;
                o.transform.position.x += body.velocity.x * Time.deltaTime;
                o.transform.position.y += body.velocity.y * Time.deltaTime;
            }
            foreach (var r in routines.Where(r => Time.time >= r.at).ToList())
            {
                routines.Remove(r);
                if (!r.owner.gameObject.destroyed) Step(r.owner, r.routine);
            }
            foreach (var t in timed.Where(t => Time.time >= t.at).ToList())
            {
                timed.Remove(t);
                Object.Destroy(t.obj);
            }
        }

        // Presses or releases the pointer at a pixel (y up) for one frame.
        public static void Pointer(bool press, Vector3 position)
        {
            Input.mousePosition = position;
            Input.down = press;
            Input.up = !press;
            Frame();
            Input.down = Input.up = false;
        }

        public static void Contact(GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            if (!(ca?.enabled == true && cb?.enabled == true && a.activeSelf && b.activeSelf)) return;
            bool trigger = ca.isTrigger || cb.isTrigger;
            a.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? cb : new Collision2D { gameObject = b });
            b.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? ca : new Collision2D { gameObject = a });
        }

        internal static void Wake(IEnumerable<GameObject> from) => Each(from, b => !b.awake && (b.awake = true), "Awake");

        static void Each(IEnumerable<GameObject> from, Func<MonoBehaviour, bool> when, string method)
        {
            foreach (var b in from.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                if (b.gameObject.activeSelf && !b.gameObject.destroyed && when(b)) Call(b, method);
        }

        internal static void Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);

        // Runs a coroutine to its next yield and books its resumption.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }
}
