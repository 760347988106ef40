// Stand-in for the Unity engine (UnityEngine): objects, components, the player loop, input,
// screen, time and the values the app's scripts use. Only what the scripts and the host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Destroys a GameObject with its children; anything else has nothing to free here.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is removed here, together with its children, and at once; Unity
            // waits until the end of the frame and also removes a destroyed component, which here
            // stays.
            if (obj is GameObject go) Player.Remove(go);
        }

        /// <summary>
        /// Clones the object with its children and components. Public and [SerializeField] fields
        /// are copied; references to parts of the original point at the clone's parts.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, null, map);
            clone.name = original.name + "(Clone)";
            // The rotation argument is ignored here; Unity applies it to the clone.
            clone.transform.position = position;
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            return clone;
        }

        static GameObject Copy(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            var to = new GameObject(from.name);
            map[from] = to;
            map[from.transform] = to.transform;
            to.SetActive(from.activeSelf);
            to.transform.parent = parent;
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localScale = from.transform.localScale;
            foreach (var c in from.components.Where(c => !(c is Transform)))
            {
                map[c] = to.AddComponent(c.GetType());
            }
            foreach (var child in from.transform.children)
            {
                Copy(child.gameObject, to.transform, map);
            }
            return to;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    object v = f.GetValue(from);
                    if (v is Object o && map.ContainsKey(o)) v = map[o];
                    else if (v is Array a)
                    {
                        v = a.Clone();
                        if (v is Object[] items)
                        {
                            for (int i = 0; i < items.Length; i++)
                            {
                                if (items[i] != null && map.ContainsKey(items[i])) items[i] = map[items[i]];
                            }
                        }
                    }
                    else if (v != null && !(v is Object) && !(v is string) && !v.GetType().IsValueType) continue;
                    f.SetValue(to, v);
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>The scene the object was made in; null for a prefab.</summary>
        internal readonly string scene = Player.scene;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            if (scene != null) Player.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
            // behaviours.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            // No Awake or OnEnable is called here, unlike Unity, which calls them when a component
            // is added to an active object.
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    /// <summary>
    /// Position without rotation or scale maths: the world position is the parent's plus the
    /// local one.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }
    }

    public class RectTransform : Transform
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// The player loop, run by the host: a frame calls Start once and then Update on every enabled
    /// behaviour of an active object, rebuilds dirty UI graphics, applies the scene loads asked for
    /// during the frame and ends the frame's input.
    /// </summary>
    public static class Player
    {
        /// <summary>The scene that new objects belong to; null makes prefabs.</summary>
        public static string scene;
        public static readonly List<GameObject> objects = new List<GameObject>();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var live = Behaviours();
            foreach (var b in live.Where(b => !b.started && Alive(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in live.Where(Alive))
            {
                Call(b, "Update");
            }
            foreach (var g in Behaviours().OfType<Graphic>().Where(g => g.dirty))
            {
                g.Rebuild();
            }
            SceneManager.Apply();
            Input.EndFrame();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Alive(MonoBehaviour b)
        {
            return b.enabled && b.gameObject.activeInHierarchy;
        }

        static void Call(MonoBehaviour b, string method)
        {
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
            go.transform.parent = null;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here and 1080 by 1920 unless changed; Unity's are read-only and report the
        /// device screen.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum SystemLanguage { Unknown, English, Japanese }

    public static class Application
    {
        static string dataPath;

        /// <summary>A phone unless the host says otherwise.</summary>
        public static bool isEditor { get; set; }

        /// <summary>The last URL handed to the phone's browser or mailer.</summary>
        public static string openedURL { get; set; }

        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PhotoData")).FullName;
            set => dataPath = value;
        }

        public static SystemLanguage systemLanguage =>
            Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.Unknown;

        public static void OpenURL(string url)
        {
            // Only records and prints the URL; Unity hands it to the system.
            openedURL = url;
            Console.WriteLine("open URL: " + url);
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The machine name here, not a device model as in Unity.
        /// </summary>
        public static string deviceModel => Environment.MachineName;
        public static string operatingSystem => RuntimeInformation.OSDescription;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static int Abs(int value) => Math.Abs(value);
        public static float Abs(float value) => Math.Abs(value);
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// One finger, which also drives mouse button 0 as on a phone. The host puts it down and
    /// moves it with Press and lifts it with Release.
    /// </summary>
    public static class Input
    {
        static Touch touch;

        public static int touchCount { get; private set; }
        public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[] { touch };
        public static Vector3 mousePosition => touch.position;

        /// <summary>
        /// The button number is ignored here, so every button reads the one finger; Unity tells
        /// buttons apart.
        /// </summary>
        public static bool GetMouseButton(int button) => touchCount > 0 && touch.phase != TouchPhase.Ended;
        public static bool GetMouseButtonDown(int button) => touchCount > 0 && touch.phase == TouchPhase.Began;
        public static bool GetMouseButtonUp(int button) => touchCount > 0 && touch.phase == TouchPhase.Ended;

        public static void Press(Vector2 position)
        {
            touch.phase = touchCount == 0 ? TouchPhase.Began : TouchPhase.Moved;
            touch.position = position;
            touchCount = 1;
        }

        public static void Release()
        {
            touch.phase = TouchPhase.Ended;
        }

        internal static void EndFrame()
        {
            if (touch.phase == TouchPhase.Ended) touchCount = 0;
            touch.phase = TouchPhase.Stationary;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    /// <summary>Keeps the Euler angles it was made from; nothing here rotates.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        /// <summary>
        /// The default value here, with zero angles; in Unity identity is (0, 0, 0, 1) while the
        /// default is all zeros.
        /// </summary>
        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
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

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
