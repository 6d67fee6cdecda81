// Stand-in for the game engine's scripting API (UnityEngine), which can't be had here: only the
// members this project calls, and the engine's own work done small (frames, contacts, scenes).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public enum Space
    {
        World
    }

    public enum TouchPhase
    {
        Began,
        Moved
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : this; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360;
            Vector3 v = axis.normalized * (float)Math.Sin(half);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Min(float a, float b) { return Math.Min(a, b); }

        public static float Log10(float f) { return (float)Math.Log10(f); }
    }

    public static class Time
    {
        /// <summary>
        /// Written by Engine.Frame, and smoothDeltaTime always equals deltaTime here. In Unity both
        /// are read-only, and smoothDeltaTime is smoothed over recent frames.
        /// </summary>
        public static float deltaTime, smoothDeltaTime;
    }

    /// <summary>The touch screen and mouse; the host sets what a finger does before a frame.</summary>
    public static class Input
    {
        /// <summary>
        /// Settable fields in this stub; in Unity touchCount is a read-only property fed by the
        /// device, and phase and mouseX do not exist.
        /// </summary>
        public static int touchCount;
        public static TouchPhase phase;
        public static float mouseX;

        /// <summary>
        /// The index is ignored and every touch shares one phase, unlike Unity, which returns the
        /// touch at that index.
        /// </summary>
        public static Touch GetTouch(int index) { return new Touch { phase = phase }; }

        /// <summary>
        /// Only "Mouse X" gives a value and any other name gives 0, whereas Unity reads the axis
        /// set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse X" ? mouseX : 0; }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// NextDouble never reaches 1, while Unity's Random.value can return 1.
        /// </summary>
        public static float value { get { return (float)random.NextDouble(); } }
    }

    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static void DeleteKey(string key) { values.Remove(key); }
    }

    /// <summary>
    /// There is no == or bool overload here, so a destroyed object still differs from null, unlike
    /// in Unity.
    /// </summary>
    public class Object
    {
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                copy.Attach(component.Clone());
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Removes at once and only takes game objects, so destroying a component throws. Unity
            // can destroy a component alone and finishes destruction after the frame's update.
            Engine.Remove((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag;

        public GameObject()
        {
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// No OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Awake is not called here, while Unity calls it at once on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            component.started = false;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class MonoBehaviour : Component
    {
    }

    /// <summary>Objects have no parents here, so local and world positions are the same.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);

        public Vector3 localPosition { get { return position; } set { position = value; } }

        public void Translate(Vector3 translation, Space relativeTo) { position += translation; }
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override Component Clone()
        {
            var copy = (Renderer)base.Clone();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    /// <summary>A sphere: two colliders touch while their centres are closer than their radii together.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    /// <summary>
    /// The engine's loop. A frame runs Start once for each newly active component, then the
    /// contacts, Update and LateUpdate; a scene load takes effect at the frame's end, where every
    /// object is destroyed and the builder that the host registered for the scene runs, then Awake.
    /// </summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string sceneToLoad;
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Frame(float seconds)
        {
            Time.deltaTime = Time.smoothDeltaTime = seconds;
            foreach (var component in Active().Where(c => !c.started))
            {
                component.started = true;
                Call(component, "Start");
            }
            Contacts();
            foreach (var component in Active().Where(c => c.started)) Call(component, "Update");
            foreach (var component in Active().Where(c => c.started)) Call(component, "LateUpdate");
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                objects.ToList().ForEach(Remove);
                touching.Clear();
                Scenes[scene]();
                foreach (var component in objects.SelectMany(o => o.components).ToList()) Call(component, "Awake");
            }
        }

        internal static void Remove(GameObject gameObject)
        {
            if (objects.Remove(gameObject))
            {
                gameObject.SetActive(false);
                gameObject.components.ForEach(c => Call(c, "OnDestroy"));
            }
        }

        private static List<Component> Active()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
        }

        private static void Contacts()
        {
            var colliders = Active().OfType<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius) now.Add((a, b));
                }
            }
            foreach (var pair in now.Except(touching)) Touch(pair.Item1, pair.Item2, "Enter");
            foreach (var pair in touching.Except(now)) Touch(pair.Item1, pair.Item2, "Exit");
            touching = now;
        }

        private static void Touch(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            // Solid pairs get no OnCollisionExit, and no Stay messages are sent, unlike Unity.
            if (!trigger && phase == "Exit") return;
            string method = trigger ? "OnTrigger" + phase : "OnCollisionEnter";
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                object argument = trigger ? other : new Collision { gameObject = other.gameObject };
                self.gameObject.components.ToList().ForEach(c => Call(c, method, argument));
            }
        }

        private static void Call(Component component, string method, params object[] arguments)
        {
            if (!component.gameObject.activeSelf && method != "OnDestroy") return;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            component.GetType().GetMethod(method, flags)?.Invoke(component, arguments);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke() { listeners.ToList().ForEach(call => call()); }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
    }
}
