// Stand-in for the Unity engine (namespace UnityEngine), which can't be had here. It is not the
// engine: it holds only the members that the game's scripts call, run in the engine's order of
// messages on scaled time, and the few host calls (Engine) with which the example and the tests
// register scenes and run frames. There is no device: what would reach one prints a line instead.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public static Object Instantiate(Object original)
        {
            var source = (GameObject)original;
            // The cast throws for anything but a GameObject, unlike Unity, which also clones a
            // component passed in.
            return source.Clone(source.transform.position, source.transform.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return ((GameObject)original).Clone(position, rotation);
        }

        /// <summary>Keeps the object, and its children, when the active scene unloads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).Keep();
        }
    }

    public sealed class GameObject : Object
    {
        public string name;
        internal readonly List<Component> components = new List<Component>();
        internal int scene = Engine.sceneIndex;
        internal bool destroyed;

        public GameObject(string name)
        {
            // Every object gets a RectTransform, unlike Unity, where a plain GameObject has only a
            // Transform.
            this.name = name;
            // Every object carries a RectTransform here, as a UI object does.
            transform = new RectTransform { gameObject = this };
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy =>
            !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf)
                return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!Engine.building && was != activeInHierarchy)
                Engine.Activation(this, value);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            // The serializer leaves public and [SerializeField] arrays and lists empty, not null.
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var fieldType = field.FieldType;
                bool list = fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>);
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && (list || fieldType.IsArray) && field.GetValue(component) == null)
                    field.SetValue(component, list ? Activator.CreateInstance(fieldType) : Array.CreateInstance(fieldType.GetElementType(), 0));
            }
            components.Add(component);
            if (!Engine.building && activeInHierarchy && component is MonoBehaviour behaviour)
                behaviour.Activate();
            return component;
        }

        internal GameObject Clone(Vector3 position, Quaternion rotation)
        {
            // Only this object's components are copied and its children are not, unlike Unity,
            // which copies the whole hierarchy.
            var copy = new GameObject(name + "(Clone)") { activeSelf = activeSelf };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in components)
                copy.components.Add(component.CopyTo(copy));
            if (copy.activeInHierarchy)
                Engine.Activation(copy, true);
            return copy;
        }

        internal void Keep()
        {
            scene = -1;
            foreach (var child in transform.children)
                child.gameObject.Keep();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            // A shallow copy: reference fields, arrays included, point at the same instances as
            // the original's.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;
        public Quaternion rotation;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    /// <summary>
    /// A script: its messages (Awake, OnEnable, OnDisable, Start, Update) are found by name,
    /// private or public, and sent in the engine's order.
    /// </summary>
    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        bool isEnabled = true;
        internal bool awoken, onEnableSent, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (!awoken)
                    return;
                if (value)
                    Activate();
                else
                    Deactivate();
            }
        }

        internal bool Runs => isEnabled && gameObject.activeInHierarchy;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        /// <summary>
        /// Returns nothing here, unlike Unity, which returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopAllCoroutines() => Engine.StopCoroutines(this);

        public static void print(object message) => Console.WriteLine(message);

        internal void Activate()
        {
            if (!gameObject.activeInHierarchy)
                return;
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (Runs && !onEnableSent)
            {
                onEnableSent = true;
                Send("OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (!onEnableSent)
                return;
            onEnableSent = false;
            Send("OnDisable");
        }

        /// <summary>Calls the method of that name that takes no argument, if the script has one.</summary>
        internal void Send(string message)
        {
            var key = (GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                // A Start written as an IEnumerator is called, but its enumerator is discarded and
                // its body never runs, unlike Unity, which runs it as a coroutine.
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                // The script's exception leaves Frame and stops the host, unlike Unity, which logs
                // it and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal override Component CopyTo(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CopyTo(owner);
            copy.awoken = copy.onEnableSent = copy.started = false;
            return copy;
        }
    }

    /// <summary>
    /// The host's part: scenes registered in build order, frames run on scaled time, keys pressed.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string name, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static int sceneIndex = -1, frame, pendingScene = -1;
        internal static bool building;
        internal static double time;

        /// <summary>Registers a scene as the next in build order; build creates its objects.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Holds a key down for the next frame.</summary>
        public static void PressKey(KeyCode key) => keys.Add(key);

        internal static bool IsKeyDown(KeyCode key) => keys.Contains(key);

        /// <summary>Runs frames of the given real length for that many seconds.</summary>
        public static void Run(float seconds, float frameLength = 1 / 30f)
        {
            for (int i = (int)Math.Ceiling(seconds / frameLength - 0.001); i > 0; i--)
                Frame(frameLength);
        }

        public static void Frame(float frameLength = 1 / 30f)
        {
            frame++;
            if (pendingScene >= 0)
            {
                int next = pendingScene;
                pendingScene = -1;
                LoadNow(next);
            }
            foreach (var load in loads.ToArray())
                load.Advance();
            Time.deltaTime = frameLength * Time.timeScale;
            time += Time.deltaTime;
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours)
                if (!behaviour.started && behaviour.Runs)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            foreach (var behaviour in behaviours)
                if (behaviour.started && behaviour.Runs)
                    behaviour.Send("Update");
            foreach (var invoke in invokes.ToArray())
                if (invoke.at <= time && invokes.Remove(invoke) && !invoke.owner.gameObject.destroyed)
                    invoke.owner.Send(invoke.name);
            foreach (var routine in routines.ToArray())
                routine.Step();
            keys.Clear();
        }

        /// <summary>Unloads every scene, kept objects too, and sets time back, for a new launch.</summary>
        public static void Reset()
        {
            Unload(objects.ToList());
            invokes.Clear();
            loads.Clear();
            routines.Clear();
            scenes.Clear();
            keys.Clear();
            sceneIndex = pendingScene = -1;
            frame = 0;
            time = 0;
            Time.timeScale = 1;
        }

        internal static string SceneName(int index) => index < 0 ? "" : scenes[index].name;

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

        /// <summary>
        /// Unloads the active scene's objects but those kept, then builds the new scene completely
        /// before its first Awake.
        /// </summary>
        internal static void LoadNow(int index)
        {
            Unload(objects.FindAll(o => o.scene == sceneIndex));
            sceneIndex = index;
            building = true;
            try
            {
                scenes[index].build();
            }
            finally
            {
                building = false;
            }
            foreach (var root in objects.FindAll(o => o.scene == index && o.transform.parent == null && o.activeSelf))
                Activation(root, true);
        }

        /// <summary>Sends OnDisable down the active roots of these objects, then destroys them all.</summary>
        static void Unload(List<GameObject> gone)
        {
            foreach (var root in gone)
                if (root.transform.parent == null && root.activeInHierarchy)
                    Activation(root, false);
            foreach (var target in gone)
                target.destroyed = true;
            objects.RemoveAll(o => o.destroyed);
        }

        /// <summary>Sends the activation messages to an object and its active children.</summary>
        internal static void Activation(GameObject target, bool active)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList())
                if (active)
                    behaviour.Activate();
                else
                    behaviour.Deactivate();
            foreach (var child in target.transform.children.ToList())
                if (child.gameObject.activeSelf)
                    Activation(child.gameObject, active);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            routine.Next();
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        /// <summary>
        /// A coroutine: resumes on the next frame after yield return null, or once its
        /// WaitForSeconds has passed in scaled time; ends with its object's deactivation.
        /// </summary>
        class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            double resumeAt;
            int lastFrame;

            internal void Step()
            {
                if (!owner.gameObject.activeInHierarchy)
                    routines.Remove(this);
                else if (frame > lastFrame && time >= resumeAt)
                    Next();
            }

            internal void Next()
            {
                lastFrame = frame;
                if (!body.MoveNext())
                    routines.Remove(this);
                else
                    resumeAt = body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            }
        }
    }

    public sealed class AsyncOperation
    {
        readonly int scene;

        internal AsyncOperation(int scene) => this.scene = scene;

        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation { get; set; } = true;

        /// <summary>One frame to reach 0.9, then the switch once activation is allowed.</summary>
        internal void Advance()
        {
            // Loading takes one frame to reach 0.9, and the switch comes on the next frame at the
            // earliest, whatever the scene.
            if (progress < 0.9f)
                progress = 0.9f;
            else if (allowSceneActivation)
            {
                Engine.loads.Remove(this);
                Engine.LoadNow(scene);
                progress = 1;
                isDone = true;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    /// <summary>Ints and strings kept in a text file in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FileName))
                        foreach (var line in File.ReadAllLines(FileName))
                            values[line.Split('\t')[0]] = line.Substring(line.IndexOf('\t') + 1);
                }
                return values;
            }
        }

        /// <summary>
        /// Values are stored as text, so a key written with SetString and holding digits reads back
        /// as a number, unlike Unity, which keeps ints and strings apart.
        /// </summary>
        public static int GetInt(string key) => Values.TryGetValue(key, out var value) && int.TryParse(value, out var number) ? number : 0;

        public static string GetString(string key) => Values.TryGetValue(key, out var value) ? value : "";

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Rewrites the whole file on every write, unlike Unity, which writes to disk on quit
            // or on PlayerPrefs.Save.
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + p.Value));
    }

    public static class Application
    {
        /// <summary>
        /// A fixed string here, unlike Unity, which gives the build's bundle identifier.
        /// </summary>
        public static string identifier => "com.example.shooter";

        /// <summary>The last address asked for, and whether quitting was asked for.</summary>
        public static string lastOpenedURL;
        public static bool quitRequested;

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Console.WriteLine("[device] open " + url);
        }

        public static void Quit()
        {
            // The program keeps running; only the flag and a printed line record the call.
            quitRequested = true;
            Console.WriteLine("[device] quit");
        }
    }

    public static class Handheld
    {
        public static int vibrations;

        public static void Vibrate()
        {
            vibrations++;
            Console.WriteLine("[device] vibrate");
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            level = index;
            Console.WriteLine("[device] quality level " + index);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode
    {
        Escape
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Plays nothing; keeps the last clip asked for.</summary>
    public class AudioSource : Component
    {
        public AudioClip lastPlayed;

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;

        /// <summary>The first active camera.</summary>
        public static Camera main =>
            Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class CanvasGroup : Component
    {
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Holds no components, so identity is just the default value, unlike Unity, where identity
        /// differs from a default quaternion.
        /// </summary>
        public static Quaternion identity => new Quaternion();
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
        public static int FloorToInt(float f) => (int)Math.Floor(f);

        public static int Max(int a, int b) => Math.Max(a, b);
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public sealed class SerializeField : Attribute
    {
    }

    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which adds the required component when the script is
        /// added.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }
}
