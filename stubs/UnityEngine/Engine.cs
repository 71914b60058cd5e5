// Stand-in for the Unity engine (UnityEngine): the frame loop that drives scripts as Unity does
// (Awake, OnEnable, Start, Update, coroutines, Invoke, LateUpdate, Destroy with OnDisable and
// OnDestroy, OnGUI, scene loading), with MonoBehaviour, Time, Application and Debug. `Engine` is the
// host's handle on it: the example and the tests register scenes and prefabs and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> prefabBuilders = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly Queue<string[]> nativeMessages = new Queue<string[]>();
        internal static string pendingLevel;
        internal static AsyncOperation pendingOperation;
        internal static bool BuildingAsset;
        internal static int suspend;
        internal static bool Suspended { get { return suspend > 0; } }

        /// <summary>Registers the code that builds a scene's objects, run by Application.LoadLevel.</summary>
        public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }

        /// <summary>Registers the code that builds a prefab, returned by Resources.Load(path); its objects stay out of the scene.</summary>
        public static void RegisterPrefab(string path, Func<Object> build) { prefabBuilders[path] = build; }

        internal static Object LoadPrefab(string path)
        {
            Object o;
            if (prefabs.TryGetValue(path, out o)) return o;
            Func<Object> build;
            if (!prefabBuilders.TryGetValue(path, out build)) return null;
            bool building = BuildingAsset;
            BuildingAsset = true;
            try { o = build(); } finally { BuildingAsset = building; }
            prefabs[path] = o;
            return o;
        }

        internal static void UnloadPrefabs() { prefabs.Clear(); }

        /// <summary>UnitySendMessage, as native code calls it (from any thread): at the start of the next
        /// frame, the root object of that name gets the message with the string argument.</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            lock (nativeMessages) nativeMessages.Enqueue(new[] { objectName, methodName, message });
        }

        static void DeliverNativeMessages()
        {
            string[][] messages;
            lock (nativeMessages) { messages = nativeMessages.ToArray(); nativeMessages.Clear(); }
            foreach (string[] m in messages)
            {
                GameObject go = GameObject.Find("/" + m[0]);
                if (go == null) Debug.LogError("UnitySendMessage: no object " + m[0] + " for " + m[1]);
                else go.SendMessage(m[1], m[2]);
            }
        }

        /// <summary>The live game objects of the scene, in creation order.</summary>
        public static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.m_Destroyed).ToList(); }

        /// <summary>The path of names from the root, as GameObject.Find takes it.</summary>
        public static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }

        internal static void Register(GameObject go) { if (!go.m_IsAsset) scene.Add(go); }

        internal static bool IsAwake(Component c) { return awoken.Contains(c); }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour) || awoken.Contains(c)) return;
            awoken.Add(c);
            Call(c, "Awake", null);
            if (!c.m_Destroyed && ((Behaviour)c).m_Enabled && c.gameObject.activeInHierarchy) Call(c, "OnEnable", null);
        }

        /// <summary>Awake/OnEnable for objects that became active, OnDisable for those that stopped.</summary>
        internal static void ActivationChanged(List<GameObject> tree, Dictionary<GameObject, bool> before)
        {
            if (Suspended) return;
            foreach (GameObject g in tree)
            {
                bool now = g.activeInHierarchy;
                if (now == before[g]) continue;
                foreach (Component c in g.m_Components.ToList())
                {
                    if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                    if (now)
                    {
                        if (!awoken.Contains(c)) Awaken(c);
                        else if (((Behaviour)c).m_Enabled) Call(c, "OnEnable", null);
                    }
                    else
                    {
                        if (((Behaviour)c).m_Enabled && awoken.Contains(c)) Call(c, "OnDisable", null);
                        routines.RemoveAll(r => r.owner == c);
                    }
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed || toDestroy.Contains(obj)) return;
            toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.m_Children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.m_Components.ToList()) DestroyComponent(c);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                go.m_Destroyed = true;
                scene.Remove(go);
                return;
            }
            Component comp = (Component)obj;
            if (comp is Transform) { DestroyNow(comp.gameObject); return; }
            DestroyComponent(comp);
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour && awoken.Contains(c))
            {
                if (((Behaviour)c).m_Enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable", null);
                Call(c, "OnDestroy", null);
            }
            c.m_Destroyed = true;
            c.gameObject.m_Components.Remove(c);
            awoken.Remove(c);
            started.Remove(c);
            routines.RemoveAll(r => r.owner == c);
            invocations.RemoveAll(i => i.owner == c);
        }

        static MethodInfo Find(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methods[key] = m;
            return m;
        }

        /// <summary>Calls a script's method by name, with the argument if it takes one; false when it has none.</summary>
        internal static bool Call(object target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return false;
            object result;
            try
            {
                result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return true;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine(routine);
            return true;
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return scene.ToList().Where(g => !g.m_Destroyed && g.activeInHierarchy)
                .SelectMany(g => g.m_Components.ToList()).OfType<MonoBehaviour>()
                .Where(b => !b.m_Destroyed && b.m_Enabled && awoken.Contains(b)).ToList();
        }

        /// <summary>One frame of deltaTime seconds (before Time.timeScale).</summary>
        public static void Frame(float deltaTime)
        {
            // This frame calls no FixedUpdate on any script, unlike Unity, which runs FixedUpdate
            // at its fixed time step within each frame.
            Time.Advance(deltaTime);
            DeliverNativeMessages();
            foreach (MonoBehaviour b in Running())
                if (!b.m_Destroyed && b.isActiveAndEnabled && started.Add(b)) Call(b, "Start", null);
            foreach (MonoBehaviour b in Running())
                if (!b.m_Destroyed && b.isActiveAndEnabled && started.Contains(b)) Call(b, "Update", null);
            foreach (Invocation i in invocations.ToList())
            {
                if (!invocations.Contains(i) || Time.time < i.at) continue;
                if (i.repeat > 0) i.at += i.repeat; else invocations.Remove(i);
                if (!i.owner.m_Destroyed) Call(i.owner, i.method, null);
            }
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && r.steppedFrame != Time.frameCount && r.Ready()) r.Step();
            foreach (MonoBehaviour b in Running())
                if (!b.m_Destroyed && b.isActiveAndEnabled && started.Contains(b)) Call(b, "LateUpdate", null);
            // OnGUI is called once per frame here. Unity calls it several times in a frame, once
            // for each GUI event such as layout and repaint, and a script may tell these apart
            // through Event.current.
            foreach (MonoBehaviour b in Running())
                if (!b.m_Destroyed && b.isActiveAndEnabled && started.Contains(b)) Call(b, "OnGUI", null);
            GUI.EndFrame();
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingLevel != null) LoadPending();
        }

        static void LoadPending()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject g in scene.ToList())
                if (!g.m_Destroyed && g.transform.parent == null && !g.m_KeepOnLoad) DestroyNow(g);
            Application.loadedLevelName = level;
            Action build;
            if (!sceneBuilders.TryGetValue(level, out build)) { Debug.LogError("Level '" + level + "' has no scene builder"); return; }
            List<GameObject> old = scene.ToList();
            suspend++;
            try { build(); } finally { suspend--; }
            List<GameObject> made = scene.Where(g => !old.Contains(g)).ToList();
            ActivationChanged(made, made.ToDictionary(g => g, g => false));
            // The asynchronous load ends at the end of the frame it was asked in, with progress
            // going from 0 straight to 1. In Unity such a load runs over several frames, reports
            // progress in between, and can be held back by allowSceneActivation, which this stub
            // lacks.
            if (pendingOperation != null) { pendingOperation.isDone = true; pendingOperation.progress = 1f; pendingOperation = null; }
        }

        /// <summary>Loads a scene at once, as the host does at start.</summary>
        public static void LoadScene(string name) { pendingLevel = name; LoadPending(); }

        /// <summary>OnApplicationQuit for every script, then PlayerPrefs saved.</summary>
        public static void Quit()
        {
            foreach (GameObject g in scene.ToList())
                foreach (Component c in g.m_Components.ToList())
                    if (c is MonoBehaviour && !c.m_Destroyed) Call(c, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }
    }

    internal class Invocation
    {
        public MonoBehaviour owner;
        public string method;
        public float at, repeat;
    }

    internal class Routine
    {
        public MonoBehaviour owner;
        public string name;
        public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        public object wait;
        public Coroutine handle;
        public int steppedFrame = -1;

        public bool Ready()
        {
            if (wait == null) return true;
            WaitForSeconds s = wait as WaitForSeconds;
            if (s != null) return Time.time >= s.until;
            Coroutine c = wait as Coroutine;
            if (c != null) return c.done;
            WWW w = wait as WWW;
            if (w != null) return w.isDone;
            AsyncOperation a = wait as AsyncOperation;
            if (a != null) return a.isDone;
            return true;
        }

        /// <summary>Runs the routine to its next yield.</summary>
        public void Step()
        {
            steppedFrame = Time.frameCount;
            wait = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); more = false; stack.Clear(); break; }
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null) { stack.Push(nested); continue; }
                WaitForSeconds s = y as WaitForSeconds;
                if (s != null) s.until = Time.time + s.seconds;
                wait = y;
                return;
            }
            handle.done = true;
            Engine.routines.Remove(this);
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { internal bool done; }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return Start((IEnumerator)m.Invoke(this, null), methodName);
        }

        Coroutine Start(IEnumerator routine, string name)
        {
            Routine r = new Routine { owner = this, name = name, handle = new Coroutine() };
            r.stack.Push(routine);
            Engine.routines.Add(r);
            r.Step();
            return r.handle;
        }

        public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invocations.Add(new Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
        }
        public void CancelInvoke(string methodName) { Engine.invocations.RemoveAll(i => i.owner == this && i.method == methodName); }
        public bool IsInvoking(string methodName) { return Engine.invocations.Any(i => i.owner == this && i.method == methodName); }
    }

    public sealed class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        /// <summary>
        /// The scaled step is dt times timeScale with no upper limit. Unity caps deltaTime at
        /// Time.maximumDeltaTime, so a long frame here moves time, tweens and timers further than
        /// it would in Unity.
        /// </summary>
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }
    }

    public sealed class Application
    {
        /// <summary>From the setting PERSISTENT_DATA_PATH; else the folder "persistent" beside the program.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        /// <summary>
        /// In Unity this is the game's data folder, which on Android is the APK. Here it is the
        /// folder of the running program.
        /// </summary>
        public static string dataPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>At the end of the frame: the scene's objects go, but those kept by DontDestroyOnLoad, and its builder runs.</summary>
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            Engine.pendingLevel = levelName;
            Engine.pendingOperation = new AsyncOperation();
            return Engine.pendingOperation;
        }

        /// <summary>Hears every message Debug logs, as the game's log file does.</summary>
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Logged(object message, LogType type)
        {
            Console.WriteLine((type == LogType.Log ? "" : type + ": ") + message);
            LogCallback callback = logMessageReceived;
            // The stack trace handed to listeners is always empty here. Unity passes the trace of
            // the call that logged, and for an exception the exception's own trace.
            if (callback != null) callback(message + "", "", type);
        }
    }

    /// <summary>
    /// Unity's LogType also has Assert and Exception, with Error 0, Assert 1, Warning 2, Log 3 and
    /// Exception 4. Here Warning is 1 and Log is 2, so a cast from a number gives another member
    /// than in Unity.
    /// </summary>
    public enum LogType { Error, Warning, Log }

    public sealed class Debug
    {
        public static void Log(object message) { Application.Logged(message, LogType.Log); }
        /// <summary>
        /// The context object is ignored here, and the same holds for the other overloads that take
        /// one. In Unity it is the object the editor's console selects when the message is clicked.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message) { Application.Logged(message, LogType.Error); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogWarning(object message) { Application.Logged(message, LogType.Warning); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
    }
}
