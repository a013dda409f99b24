// STAND-IN for the Unity engine (UnityEngine), written for this project: a plain object model with the
// life cycle, frames, coroutines, scenes and player prefs that the game's scripts call. No rendering,
// physics or sound. EngineHost is not a Unity member: it is how a host (example/, tests/) drives frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj)
        {
            // Destroys at once, where Unity defers destruction to the end of the frame. Only a
            // GameObject can be passed: a component fails the cast, while Unity would remove just
            // that component.
            EngineHost.Destroy((GameObject)obj);
        }

        /// <summary>
        /// A component argument fails the cast here, while Unity accepts one and keeps its
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }

        /// <summary>Copies the whole hierarchy; references inside it point at the copies.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            EngineHost.building++;
            var map = new Dictionary<object, object>();
            GameObject copy = EngineHost.Copy(original, map);
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);
                        if (value is UnityEventBase e) f.SetValue(c, e.Copy());
                        else if (value != null && map.TryGetValue(value, out object mapped)) f.SetValue(c, mapped);
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (worldPositionStays) copy.transform.position = original.transform.position;
            EngineHost.building--;
            EngineHost.Sync(copy);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineHost.All().Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            EngineHost.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            EngineHost.Sync(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            EngineHost.Sync(this);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                foreach (T c in t.gameObject.components.OfType<T>()) return c;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            // Searches inactive children too, unlike Unity's GetComponentInChildren without
            // arguments, which skips inactive objects.
            return EngineHost.Tree(this).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>An active object by name, or by a path "a/b/c" that ends in its name.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            return EngineHost.All().FirstOrDefault(go => go.activeInHierarchy && EngineHost.EndsIn(go.transform, parts));
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                EngineHost.Call(b, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        internal bool awoken, started, onEnabled;

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        internal Component CloneFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.awoken = c.started = c.onEnabled = false;
            return c;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // World position is only the sum of local positions. Rotation and scale, which Unity
            // applies, do not exist here.
            get { return parent is null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent is null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parent is null) EngineHost.roots.Remove(gameObject); else parent.children.Remove(this);
            parent = newParent;
            if (parent is null) EngineHost.roots.Add(gameObject); else parent.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t is null) return null;
            }
            return t;
        }

        public void Translate(Vector3 translation) { localPosition = localPosition + translation; }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; EngineHost.Sync(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        /// <summary>
        /// Returns nothing, where Unity returns a Coroutine that can be stopped later.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            EngineHost.Advance(new EngineHost.Routine { owner = this, body = routine });
        }

        public void Invoke(string methodName, float time) { StartCoroutine(InvokeLater(methodName, time)); }

        private IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            EngineHost.Call(this, methodName, null);
        }
    }

    /// <summary>Not a Unity member: the host registers scenes and steps frames through it.</summary>
    public static class EngineHost
    {
        internal class Routine { internal MonoBehaviour owner; internal IEnumerator body; internal long frame; internal double at; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
        internal static int building;
        internal static string pendingScene;
        internal static Scene activeScene;
        private static long frame;
        private static double time;

        public static void AddScene(string name, int buildIndex, Action build)
        {
            scenes[name] = new KeyValuePair<int, Action>(buildIndex, build);
        }

        /// <summary>One frame: Start where due, Update, coroutines and invokes, then a requested scene load.</summary>
        public static void Step(float deltaTime)
        {
            frame++;
            time += deltaTime;
            // smoothDeltaTime is just the step's value, not smoothed over frames as in Unity.
            Time.deltaTime = Time.smoothDeltaTime = deltaTime;
            List<MonoBehaviour> live = All().SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started && Runs(b)).ToList())
            {
                b.started = true;
                Call(b, "Start", null);
            }
            // Only Start and Update are called per frame. LateUpdate and FixedUpdate, which Unity
            // also calls, never run here.
            foreach (MonoBehaviour b in live.Where(b => b.started && Runs(b)).ToList()) Call(b, "Update", null);
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame <= frame && r.at <= time + 1e-6) Advance(r);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                foreach (GameObject go in roots.Where(go => !go.keep).ToList()) Destroy(go);
                activeScene = new Scene(name);
                building++;
                try { scenes[name].Value(); } finally { building--; }
                foreach (GameObject go in roots.ToList()) Sync(go);
            }
        }

        /// <summary>Destroys every object, kept ones too, and drops coroutines: a fresh engine for a test.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToList()) Destroy(go);
            routines.Clear();
            pendingScene = null;
        }

        private static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static IEnumerable<GameObject> All() { return roots.ToList().SelectMany(Tree); }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));
        }

        internal static bool EndsIn(Transform t, string[] parts)
        {
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t is null || t.gameObject.name != parts[i]) return false;
            }
            return true;
        }

        /// <summary>Calls a script's method by name, private ones too, as the engine's messages do.</summary>
        internal static void Call(Component c, string methodName, object value)
        {
            MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A missing method is skipped silently, whereas Unity's SendMessage reports an error
            // for a message with no receiver.
            if (m == null) return;
            // An exception from the script is rethrown to the caller and ends the Step in
            // progress. Unity instead logs it and goes on with the frame.
            try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>Awake and OnEnable for what became active, OnDisable for what no longer is.</summary>
        internal static void Sync(GameObject go)
        {
            if (building > 0 || go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToList())
            {
                if (active && !c.awoken)
                {
                    c.awoken = true;
                    Call(c, "Awake", null);
                }
                bool on = active && (!(c is Behaviour b) || b.enabled);
                if (c.awoken && on != c.onEnabled)
                {
                    c.onEnabled = on;
                    Call(c, on ? "OnEnable" : "OnDisable", null);
                }
            }
            foreach (Transform t in go.transform.children.ToList()) Sync(t.gameObject);
        }

        internal static void Destroy(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform t in go.transform.children.ToList()) Destroy(t.gameObject);
            foreach (Component c in go.components.ToList())
            {
                if (c.onEnabled) Call(c, "OnDisable", null);
                if (c.awoken) Call(c, "OnDestroy", null);
                c.onEnabled = false;
                c.destroyed = true;
            }
            go.destroyed = true;
            if (go.transform.parent is null) roots.Remove(go); else go.transform.parent.children.Remove(go.transform);
        }

        internal static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            var go = new GameObject(original.name) { active = original.active };
            go.transform.localPosition = original.transform.localPosition;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component c in original.components.Skip(1))
            {
                Component copy = c.CloneFor(go);
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time.</summary>
        internal static void Advance(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame + 1;
            r.at = r.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            if (!routines.Contains(r)) routines.Add(r);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void Save() { }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) { return generator.Next(minInclusive, maxExclusive); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 unless a host assigns them. Unity reports the real screen and
        /// offers no setter.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Always reports a local network unless a host sets it. Unity's property is read-only and
        /// reports the device's state.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// Returns the first Camera on an active object, ignoring tags and enabled. Unity returns
        /// the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public static class AudioSource
    {
        /// <summary>
        /// Only logs the clip's name. Unity plays the sound, and its AudioSource is a component
        /// rather than a static class.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("[sound] " + clip.name); }
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class Material { public Color color = new Color(1f, 1f, 1f); }
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }
    public class GUIText : Behaviour { public int fontSize; }
    public class Canvas : Behaviour { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name) { this.name = name; }
        public string name { get; }
        /// <summary>The stand-in has one scene, so kept (DontDestroyOnLoad) objects are listed too.</summary>
        public GameObject[] GetRootGameObjects() { return EngineHost.roots.ToArray(); }
    }

    /// <summary>A load happens at the end of the current frame; an unknown scene loads nothing.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (EngineHost.scenes.ContainsKey(sceneName)) EngineHost.pendingScene = sceneName;
            else Console.WriteLine("Scene " + sceneName + " couldn't be loaded: it is not in the build settings.");
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            string name = EngineHost.scenes.Where(s => s.Value.Key == sceneBuildIndex).Select(s => s.Key).FirstOrDefault();
            LoadScene(name ?? "with build index " + sceneBuildIndex);
        }

        public static Scene GetActiveScene() { return EngineHost.activeScene; }
    }
}
