// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement), which cannot be had here
// and is not rebuilt: only the members that the game's scripts and the start program call. No
// rendering, no physics engine (box triggers and impulses only), no sound device, no editor; the
// frame loop is Engine.Step, called by the host with a time step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object reads as null and as false.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        internal Object Copy() => (Object)MemberwiseClone();
        public static GameObject Instantiate(GameObject original) => original.Clone(null);
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here. No OnEnable or OnDisable is sent, and a newly active script
        /// waits for the next Step for Awake, whereas Unity calls these at once.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string value) => tag == value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not called here but at the next Engine.Step, while Unity calls it during
            // AddComponent on an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Copies the object with its children and components; the copies have not started yet.
        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent ? name : name + "(Clone)") { tag = tag, layer = layer, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.parent = parent;
            foreach (var component in components.Skip(1))
            {
                var clone = (Component)component.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Clone(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => StartCoroutine(Delay(methodName, time));
        public void StartCoroutine(IEnumerator routine) => Engine.Advance(this, routine);
        public static void print(object message) => Engine.Output(message.ToString());

        IEnumerator Delay(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Send(methodName);
        }

        // Message methods are found by name, private ones too, as Unity does.
        internal void Send(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        Vector3 worldPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 forward = Vector3.forward;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Moving a transform carries its children along.
        public Vector3 position
        {
            get => worldPosition;
            set
            {
                var shift = value - worldPosition;
                worldPosition = value;
                children.ForEach(child => child.position += shift);
            }
        }
        /// <summary>
        /// relativeTo is ignored. With no rotation kept, the move is always along world axes,
        /// unlike Unity's Space.Self on a rotated object.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += translation;
        /// <summary>
        /// Only forward is set and no rotation is kept, whereas Unity's LookAt rotates the
        /// transform.
        /// </summary>
        public void LookAt(Transform target) => forward = (target.position - position).normalized;
    }

    /// <summary>
    /// Here this is a separate component beside the Transform, while in Unity a RectTransform is
    /// the object's Transform itself.
    /// </summary>
    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    // A box: centre and size around its object's position, no rotation.
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal bool Live => enabled && gameObject.activeInHierarchy;

        internal bool HasBody()
        {
            for (var t = transform; t; t = t.parent)
            {
                if (t.GetComponent<Rigidbody>()) return true;
            }
            return false;
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 gap = transform.position + center - other.transform.position - other.center, reach = (size + other.size) / 2;
            return Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y && Math.Abs(gap.z) < reach.z;
        }
    }

    // No gravity and no solid collisions: an impulse sets a velocity that the frame loop applies.
    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    // Nothing is drawn: Play only marks the system as playing.
    public class ParticleSystem : Component
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true once set, whereas Unity's turns false when the system has finished.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object
    {
    }

    // No sound device: enabled is the music on or off, and a one-shot clip is told to the host.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Engine.Output("sound: " + clip.name);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HideInInspector : Attribute
    {
    }

    public enum ForceMode { Impulse }

    public enum Space { Self }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// A zero vector gives NaN components here, while Unity's normalized gives zero.
        /// </summary>
        public Vector3 normalized => this / magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => a * (1 / d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    // Kept in a text file, one key=value a line, so progress survives a restart.
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lane-race-prefs");

        static Dictionary<string, int> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            var values = Read();
            values[key] = value;
            File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    // The frame loop that the Unity player would run, called by the host.
    public static class Engine
    {
        public static Action<string> Output = Console.WriteLine;
        public static float time;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Transform target, Func<float, bool> step)> tweens = new List<(Transform, Func<float, bool>)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static List<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();
        static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();

        public static void Step(float deltaTime)
        {
            SceneManagement.SceneManager.LoadPending();
            Time.deltaTime = deltaTime;
            time += deltaTime;
            foreach (var m in Behaviours().Where(awoken.Add)) m.Send("Awake");
            foreach (var m in Behaviours().Where(started.Add)) m.Send("Start");
            // FixedUpdate runs once per Step whatever the step, while Unity runs it on its own
            // fixed interval, zero or more times a frame.
            Each("FixedUpdate");
            Physics(deltaTime);
            Each("Update");
            foreach (var r in routines.ToList().Where(r => r.due <= time && r.owner.gameObject.activeInHierarchy))
            {
                routines.Remove(r);
                Advance(r.owner, r.routine);
            }
            Each("LateUpdate");
            tweens.RemoveAll(t => !t.target || !t.step(deltaTime));
        }

        static void Each(string message)
        {
            foreach (var m in Behaviours().Where(started.Contains))
            {
                if (m.enabled && m.gameObject.activeInHierarchy) m.Send(message);
            }
        }

        // Runs a coroutine to its next yield; a WaitForSeconds counts game time.
        internal static void Advance(MonoBehaviour owner, IEnumerator routine)
        {
            // A yield of null is due at once, so a coroutine started from Start or Update resumes
            // later in the same frame; Unity resumes it on the next frame.
            if (routine.MoveNext()) routines.Add((owner, routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        static void Physics(float deltaTime)
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>()) body.transform.position += body.velocity * deltaTime;
            // A collider that is disabled or inactive leaves without OnTriggerExit.
            touching.RemoveWhere(pair => !pair.Item1.Live || !pair.Item2.Live);
            var colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || !(a.HasBody() || b.HasBody())) continue;
                    bool was = touching.Contains((a, b)), now = a.Overlaps(b);
                    if (now && !was) touching.Add((a, b));
                    if (!now && was) touching.Remove((a, b));
                    if (now || was) Notify(a, b, now ? (was ? "OnTriggerStay" : "OnTriggerEnter") : "OnTriggerExit");
                }
            }
        }

        // Each collider's own scripts hear of the other, while both are still enabled and active.
        static void Notify(Collider a, Collider b, string message)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (m.enabled && a.Live && b.Live) m.Send(message, other);
                }
            }
        }

        internal static void Clear()
        {
            foreach (var g in objects)
            {
                // Destroyed scripts get no OnDisable or OnDestroy, as they would in Unity.
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            tweens.Clear();
            routines.Clear();
            awoken.Clear();
            started.Clear();
            touching.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The host's scene builders in build order: scene 0 the splash, then the levels.
        public static readonly List<Action> scenes = new List<Action>();
        static int active;
        static int? pending;

        public static int sceneCountInBuildSettings => scenes.Count;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        // At the start of the next frame the current scene's objects are destroyed and the new scene is built.
        internal static void LoadPending()
        {
            if (pending is not int index) return;
            pending = null;
            Engine.Clear();
            active = index;
            scenes[index]();
        }
    }
}
