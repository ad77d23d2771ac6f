// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events, UnityEngine.SceneManagement, UnityEngine.UI):
// only the members the game's scripts call. It draws nothing; Engine runs the objects' messages, timers and
// scene loads frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        // Copies a GameObject's name, tag and place; its components are not copied.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        /// <summary>
        /// A component passed in here throws an invalid cast, while Unity keeps that component's
        /// whole GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<T>()).FirstOrDefault();
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public Transform transform;
        readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool kept;

        public GameObject(string name) {
            this.name = name;
            Engine.Objects.Add(this);
            AddComponent<Transform>();
        }

        public bool activeSelf => active;
        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            if (component is Transform t) {
                components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            if (active && !Engine.building && component is Behaviour b) Engine.Wake(b);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value) {
            if (active == value) return;
            active = value;
            if (Engine.building) return;
            foreach (var b in GetComponents<Behaviour>()) {
                if (value) Engine.Wake(b);
                else if (b.awake && b.enabled) Engine.Call(b, "OnDisable");
            }
        }

        /// <summary>
        /// Any string works as a tag in this stub, and an unknown one gives null; Unity throws for
        /// a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Objects.FirstOrDefault(o => o.active && o.tag == tag);
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
        bool on = true;
        internal bool awake, started;

        public bool enabled {
            get => on;
            set {
                if (on == value) return;
                on = value;
                if (awake && gameObject.activeSelf) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => on && gameObject.activeSelf;
    }

    public class MonoBehaviour : Behaviour {
        class Routine { public IEnumerator steps; public float at; public bool invoked; }
        readonly List<Routine> routines = new List<Routine>();

        public static void print(object message) => Console.WriteLine(message);

        public void Invoke(string methodName, float time) => Run(Call(methodName, time, -1), true);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Run(Call(methodName, time, repeatRate), true);
        public void CancelInvoke() => routines.RemoveAll(r => r.invoked);
        public void StartCoroutine(IEnumerator routine) => Run(routine, false);

        IEnumerator Call(string methodName, float time, float repeatRate) {
            for (var wait = time; wait >= 0; wait = repeatRate) {
                yield return new WaitForSeconds(wait);
                Engine.Call(this, methodName);
            }
        }

        void Run(IEnumerator steps, bool invoked) {
            var routine = new Routine { steps = steps, invoked = invoked };
            routines.Add(routine);
            Step(routine);
        }

        void Step(Routine routine) {
            if (routine.steps.MoveNext()) routine.at = Time.time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
            else routines.Remove(routine);
        }

        // Steps every routine whose wait has run out in scaled time.
        internal void Tick() {
            // A routine on an inactive object is only paused here and resumes when the object is
            // reactivated, while Unity stops an object's coroutines when it is deactivated.
            foreach (var routine in routines.ToList())
                if (routines.Contains(routine) && Time.time >= routine.at) Step(routine);
        }
    }

    public class WaitForSeconds {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Plays the engine's part: the loaded objects, their messages, the clock and the keys.</summary>
    public static class Engine {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static bool Quit;
        internal static bool building;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static void Press(KeyCode key) => keys.Add(key);

        /// <summary>One frame of deltaTime unscaled seconds: the scene load asked for last frame, Start, Update, timers, LateUpdate.</summary>
        public static void Frame(float deltaTime) {
            SceneManager.Swap();
            Time.time += deltaTime * Time.timeScale;
            foreach (var b in Live()) if (b.awake && !b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            foreach (var b in Live()) if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (var b in Live().OfType<MonoBehaviour>()) if (b.gameObject.activeSelf) b.Tick();
            foreach (var b in Live()) if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
            keys.Clear();
        }

        static List<Behaviour> Live() => Objects.SelectMany(o => o.GetComponents<Behaviour>()).ToList();

        /// <summary>Sends a message to every script of the object, as the physics engine or the editor does.</summary>
        public static void Send(GameObject target, string message, object argument = null) {
            foreach (var b in target.GetComponents<Behaviour>()) Call(b, message, argument);
        }

        internal static void Call(Behaviour target, string message, object argument = null) {
            if (target.destroyed) return;
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try {
                method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            } catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        internal static void Wake(Behaviour b) {
            if (!b.awake) {
                b.awake = true;
                Call(b, "Awake");
            }
            if (b.enabled) Call(b, "OnEnable");
        }

        internal static void Unload() {
            foreach (var o in Objects.Where(o => !o.kept).ToList()) {
                Objects.Remove(o);
                o.destroyed = true;
                foreach (var c in o.GetComponents<Component>()) c.destroyed = true;
            }
        }

        // Builds a scene, then wakes its active objects in the order they were made.
        internal static void Build(Action build) {
            var first = Objects.Count;
            building = true;
            build();
            building = false;
            foreach (var o in Objects.Skip(first).Where(o => o.activeSelf).ToList())
                foreach (var b in o.GetComponents<Behaviour>()) Wake(b);
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation;

        public void LookAt(Transform target) {
            float x = target.position.x - position.x, y = target.position.y - position.y, z = target.position.z - position.z;
            var degrees = 180 / MathF.PI;
            rotation.eulerAngles = new Vector3(-MathF.Atan2(y, MathF.Sqrt(x * x + z * z)) * degrees, MathF.Atan2(x, z) * degrees, 0);
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta;
        public Vector3 localPosition;
    }

    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    // Held as Euler angles in degrees, which is all the scripts need.
    public struct Quaternion {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
        public override string ToString() => eulerAngles.ToString();
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Rigidbody : Component { public bool isKinematic; }
    public class Collider : Component { }
    public class ContactPoint { public Vector3 point; }
    public class Collision { public ContactPoint[] contacts; }
    public class AudioSource : Behaviour { public float volume = 1; }
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour {
        public RuntimeAnimatorController runtimeAnimatorController;
        public void SetTrigger(string name) => Console.WriteLine(gameObject.name + " animator trigger: " + name);
    }

    public static class Time {
        public static float timeScale = 1;
        internal static float time;
    }

    public enum KeyCode { Escape, Space }

    public static class Input {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        /// <summary>
        /// A key pressed in a frame counts as both down and up in this stub, while Unity reports
        /// key up only on the frame the key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => Engine.keys.Contains(key);
    }

    public enum ScreenOrientation { LandscapeLeft }
    public static class Screen { public static ScreenOrientation orientation; }

    public static class Application {
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);

        public static void Quit() {
            Console.WriteLine("Application quit");
            Engine.Quit = true;
        }
    }

    public static class Debug {
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>
        /// Values live only in memory for this process, while Unity saves PlayerPrefs between runs.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Gizmos {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) => Console.WriteLine($"Gizmo cube at {center}, size {size}");
        public static void DrawWireCube(Vector3 center, Vector3 size) => Console.WriteLine($"Gizmo wire cube at {center}, size {size}");
    }

    public abstract class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public class SerializeField : Attribute { }
}

namespace UnityEngine.Events {
    public class UnityEvent {
        Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0> {
        Action<T0> calls;
        public void AddListener(Action<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager {
        static readonly List<Scene> scenes = new List<Scene>();
        static readonly List<Action> builders = new List<Action>();
        static int active = -1, next = -1;

        /// <summary>Adds a scene to the end of the build list, with the code that makes its objects.</summary>
        public static void AddToBuild(string name, Action build) {
            scenes.Add(new Scene { name = name, buildIndex = scenes.Count });
            builders.Add(build);
        }

        public static Scene GetActiveScene() => scenes[active];

        public static void LoadScene(string sceneName) {
            next = scenes.FindIndex(s => s.name == sceneName);
            if (next < 0) Debug.LogError("Scene '" + sceneName + "' is not in the build list");
        }

        public static void LoadScene(int sceneBuildIndex) => next = sceneBuildIndex;

        // Called between frames: the loaded objects, but for the kept ones, give way to the next scene.
        internal static void Swap() {
            if (next < 0) return;
            active = next;
            next = -1;
            Engine.Unload();
            Engine.Build(builders[active]);
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour { public string text; }
    public class Button : Behaviour { public bool interactable = true; }
    public class Image : Behaviour { public float fillAmount = 1; }

    public class Slider : Behaviour {
        float current;
        public Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();

        public float value {
            get => current;
            set {
                current = value;
                // This setter neither clamps nor skips an unchanged value, while Unity's Slider
                // clamps to its range (0 to 1 by default) and invokes onValueChanged only when the
                // value changes.
                onValueChanged.Invoke(value);
            }
        }
    }
}
