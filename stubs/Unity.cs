// Stand-in for the Unity engine (UnityEngine.dll): only the members the game's scripts call,
// and Engine, the player's frame loop, which the start and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the UnityEngine members the game calls, plus Engine, a frame loop that the start
    /// and the tests step by hand: each Step calls Start once per component, then Update on active
    /// objects, then resumes coroutines whose frame and wait have passed, then runs messages posted
    /// from the Java-side stubs, and finally advances time and clears input. GameObjects add
    /// themselves to one scene list, which Find, LoadScene and Step all read.
    /// </summary>
    public class Object
    {
        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Unlike Unity, this stub never removes the child from its old parent and cannot take a
        /// null parent.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);
        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class GameObject : Object
    {
        public string name;
        public readonly Transform transform;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        /// <summary>
        /// Unlike Unity, SetActive here calls no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            // Awake runs here even on an inactive object, whereas Unity waits until the object is
            // active.
            Engine.Call(component, "Awake");
            if (activeSelf)
                Engine.Call(component, "OnEnable");
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponentInChildren<T>() where T : Component =>
            (T)GetComponent(typeof(T)) ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.activeSelf && g.name == name);

        public void SendMessage(string methodName, object value = null)
        {
            var receivers = components.Where(c => c.GetType().GetMethod(methodName, Engine.Any) != null).ToList();
            if (receivers.Count == 0)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            foreach (var receiver in receivers)
                if (Engine.Call(receiver, methodName, value) is IEnumerator routine)
                    ((MonoBehaviour)receiver).StartCoroutine(routine);
        }
    }

    /// <summary>The player's frame loop. Stepping it and putting input into the next frame is the one thing real Unity lacks.</summary>
    public static class Engine
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<Routine> routines = new List<Routine>();
        static List<Action> fromJava = new List<Action>();
        static int frame;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public float wake; public int frame; }

        public static void Touch(Vector2 position) => Input.touch = new Touch { phase = TouchPhase.Began, position = position };
        public static void Key(KeyCode key) => Input.key = key;

        /// <summary>A scene change: every object goes but those kept with DontDestroyOnLoad.</summary>
        public static void LoadScene()
        {
            foreach (var gone in scene.Where(g => !g.kept).ToList())
            {
                scene.Remove(gone);
                gone.components.ForEach(c => Call(c, "OnDisable"));
            }
            routines.RemoveAll(r => !scene.Contains(r.owner.gameObject));
        }

        public static void Wait(float seconds) => Step((int)Math.Ceiling(seconds / Time.deltaTime));

        public static void Step(int frames = 1)
        {
            for (; frames > 0; frames--)
            {
                var live = scene.Where(g => g.activeSelf).SelectMany(g => g.components).ToList();
                foreach (var component in live)
                    if (started.Add(component))
                        Call(component, "Start");
                foreach (var component in live.Where(c => c.gameObject.activeSelf))
                    Call(component, "Update");
                foreach (var routine in routines.Where(r => r.frame < frame && r.wake <= Time.realtimeSinceStartup).ToList())
                    Resume(routine);
                var sent = fromJava;
                fromJava = new List<Action>();
                sent.ForEach(message => message());
                Time.realtimeSinceStartup += Time.deltaTime;
                frame++;
                Input.touch = null;
                Input.key = null;
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            routine.wake = Time.realtimeSinceStartup + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
        }

        /// <summary>What the Java side sends arrives on the next frame, never inside the call that caused it.</summary>
        internal static void Post(Action message) => fromJava.Add(message);

        internal static object Call(object target, string name, params object[] args)
        {
            var method = target.GetType().GetMethod(name, Any);
            return method?.Invoke(target, method.GetParameters().Length == 0 ? null : args);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in PlayerPrefs.txt in the working directory, read back on first use.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;
        static Dictionary<string, string> Prefs => prefs ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var value) ? value : defaultValue;
        /// <summary>
        /// A key stored as a float makes int.Parse throw here, whereas Unity returns the default
        /// for a key of another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => int.Parse(GetString(key, defaultValue.ToString()));
        public static float GetFloat(string key, float defaultValue = 0) => float.Parse(GetString(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        public static void SetString(string key, string value) => Prefs[key] = value;
        public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
        public static void SetFloat(string key, float value) => Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void DeleteAll() => Prefs.Clear();
        /// <summary>
        /// Nothing reaches the file until Save; Unity also writes PlayerPrefs when the application
        /// quits.
        /// </summary>
        public static void Save() => File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "\t" + p.Value));
    }

    public static class Time
    {
        /// <summary>
        /// This is a fixed 0.02 s per frame, whereas Unity's value varies with the frame rate.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Input
    {
        internal static Touch? touch;
        internal static KeyCode? key;
        public static int touchCount => touch == null ? 0 : 1;
        /// <summary>
        /// The index is ignored here; Unity throws for an index beyond touchCount.
        /// </summary>
        public static Touch GetTouch(int index) => touch.Value;
        public static bool GetKeyDown(KeyCode code) => key == code;
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape = 27 }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        /// <summary>The bundle id that Unity's player settings give the build; a placeholder here.</summary>
        public static string identifier = "com.example.game";
        /// <summary>Set by Quit; the start stops on it.</summary>
        public static bool hasQuit;
        /// <summary>
        /// This only logs, whereas Unity would load the named scene.
        /// </summary>
        public static void LoadLevel(string name) => Debug.Log("Application.LoadLevel " + name);
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            hasQuit = true;
        }
    }

    public static class Random
    {
        static readonly System.Random numbers = new System.Random();
        public static int Range(int min, int max) => numbers.Next(min, max);
    }

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    /// <summary>Wraps an object of the Java side's stand-ins; calls reach it by reflection.</summary>
    public class AndroidJavaObject : IDisposable
    {
        internal readonly object target;
        internal AndroidJavaObject(object target) { this.target = target; }

        public T Call<T>(string methodName, params object[] args) => Wrap<T>(Engine.Call(target, methodName, Unwrap(args)));
        public void Dispose() { }

        internal static T Wrap<T>(object value) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value) : (T)value;
        internal static object[] Unwrap(object[] args) => args.Select(a => a is AndroidJavaObject j ? j.target : a).ToArray();
    }

    /// <summary>Finds the Java side's stand-in class of that full name; none is a missing Java class.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(AppDomain.CurrentDomain.GetAssemblies()
            .Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
            ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className)) { }

        Type type => (Type)target;
        public void CallStatic(string methodName, params object[] args) => Static(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Static(methodName, args));
        public T GetStatic<T>(string fieldName) => Wrap<T>(type.GetField(fieldName).GetValue(null));
        object Static(string name, object[] args) => type.GetMethod(name, BindingFlags.Static | BindingFlags.Public).Invoke(null, Unwrap(args));
    }

    /// <summary>A C# listener that the Java side calls, through Invoke only.</summary>
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }
        public virtual object Invoke(string methodName, object[] args) => Engine.Call(this, methodName, args);
    }
}
