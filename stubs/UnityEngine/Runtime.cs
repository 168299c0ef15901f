// Part of the Unity stand-in that the engine hides: the player loop. It sends the messages,
// runs coroutines, Invoke and Destroy, loads scenes (through the builder the Player hands in),
// advances time by one fixed step a frame and waits for web requests, so that runs repeat.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Runtime
    {
        /// <summary>
        /// Time moves forward by exactly this step each frame. In Unity, Time.deltaTime and
        /// Time.time follow the real time that passes between frames.
        /// </summary>
        public const float DeltaTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<Task, Action>> webTasks = new List<KeyValuePair<Task, Action>>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static int suspended;
        static string pendingScene;

        /// <summary>The data folder: PlayerPrefs and Application.persistentDataPath.</summary>
        public static string DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".shogi-player");

        /// <summary>The folder Resources.Load reads.</summary>
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Builds a scene by name; handed in by the Player.</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Scene names in build order (index = build index).</summary>
        public static string[] SceneNames = new string[0];

        public static string ActiveScene = "";
        public static int FrameCount;
        public static float Time;

        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<int> mouseDown = new HashSet<int>();
        internal static readonly HashSet<int> mouseUp = new HashSet<int>();

        class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float at;
        }

        internal static void Register(GameObject g) { objects.Add(g); }

        static bool IsAsset(GameObject g) { return g.transform.root.gameObject.isAsset; }

        internal static GameObject[] SceneObjects() { return objects.Where(g => !g.destroyed && !IsAsset(g)).ToArray(); }

        public static GameObject[] RootObjects() { return SceneObjects().Where(g => g.transform.parent == null).ToArray(); }

        /// <summary>Marks a GameObject as an asset (a prefab): outside the scene, no messages, only cloned.</summary>
        public static void MarkAsset(GameObject g) { g.isAsset = true; }

        public static void Suspend() { suspended++; }

        public static void Resume() { suspended--; }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject g)
        {
            foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour mb) yield return mb;
            foreach (Transform t in g.transform.children.ToArray()) foreach (MonoBehaviour mb in Behaviours(t.gameObject)) yield return mb;
        }

        static IEnumerable<MonoBehaviour> AllBehaviours()
        {
            return SceneObjects().Where(g => g.transform.parent == null).SelectMany(Behaviours).ToArray();
        }

        /// <summary>Brings each behaviour under g up to date: Awake, OnEnable or OnDisable as its state asks.</summary>
        public static void Refresh(GameObject g)
        {
            if (suspended > 0 || g == null || IsAsset(g)) return;
            foreach (MonoBehaviour mb in Behaviours(g).ToArray()) RefreshOne(mb);
        }

        static void RefreshOne(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.gameObject == null || mb.gameObject.destroyed) return;
            bool active = mb.gameObject.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Message(mb, "Awake", null);
            }
            if (mb.destroyed || mb.gameObject.destroyed) return;
            active = mb.gameObject.activeInHierarchy;
            bool enable = active && mb.enabled;
            if (enable && !mb.onEnabledCalled)
            {
                mb.onEnabledCalled = true;
                Message(mb, "OnEnable", null);
            }
            else if (!enable && mb.onEnabledCalled)
            {
                mb.onEnabledCalled = false;
                Message(mb, "OnDisable", null);
            }
            if (!active) coroutines.RemoveAll(c => c.owner == mb);
        }

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethod);
            }
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a message by name if the behaviour has it; an IEnumerator result runs as a coroutine.</summary>
        public static object Message(MonoBehaviour mb, string name, object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return null;
            try
            {
                object r = m.Invoke(mb, args);
                if (r is IEnumerator e) return StartCoroutine(mb, e);
                return r;
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.steppedFrame = FrameCount;
            co.waitingFor = null;
            while (true)
            {
                if (co.stack.Count == 0)
                {
                    co.done = true;
                    coroutines.Remove(co);
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    co.done = true;
                    coroutines.Remove(co);
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingFor = y;
                if (y is WaitForSeconds w) co.resumeAt = Time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waitingFor;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time >= co.resumeAt - 1e-5f;
            if (w is Coroutine other) return other.done;
            if (w is AsyncOperation op) return op.isDone;
            return FrameCount > co.steppedFrame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                MonoBehaviour mb = co.owner;
                if (mb.destroyed || mb.gameObject == null || mb.gameObject.destroyed || !mb.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(co);
                    continue;
                }
                if (Ready(co, endOfFrame)) Step(co);
            }
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            coroutines.Remove(co);
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time)
        {
            invokes.Add(new InvokeEntry { target = mb, method = method, at = Time + time });
        }

        /// <summary>A web request under way, and what makes it seen as done.</summary>
        internal static void AddWebTask(Task t, Action deliver)
        {
            lock (webTasks) webTasks.Add(new KeyValuePair<Task, Action>(t, deliver));
        }

        /// <summary>
        /// Waits for the web requests under way and hands them over as done, so each frame sees them
        /// finished as on a fast network, and never in the middle of a frame.
        /// </summary>
        static void WaitForWeb()
        {
            KeyValuePair<Task, Action>[] pending;
            lock (webTasks)
            {
                pending = webTasks.ToArray();
                webTasks.Clear();
            }
            if (pending.Length == 0) return;
            // Here the frame blocks, for up to 30 seconds, until the web requests finish. In Unity
            // a UnityWebRequest downloads in the background while frames keep running.
            try { Task.WaitAll(pending.Select(p => p.Key).ToArray(), TimeSpan.FromSeconds(30)); } catch (AggregateException) { }
            foreach (var p in pending)
            {
                if (p.Key.IsCompleted) p.Value();
                else lock (webTasks) webTasks.Add(p);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in g.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                g.transform.SetParentRaw(null);
                g.destroyed = true;
                g.transform.destroyed = true;
                objects.Remove(g);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb)
                {
                    if (mb.onEnabledCalled)
                    {
                        mb.onEnabledCalled = false;
                        Message(mb, "OnDisable", null);
                    }
                    if (mb.awoken) Message(mb, "OnDestroy", null);
                    coroutines.RemoveAll(co => co.owner == mb);
                    invokes.RemoveAll(i => i.target == (object)mb);
                }
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        /// <summary>Asks for a scene; it is loaded at the end of the frame (or at the start of the next one).</summary>
        public static void LoadScene(string name) { pendingScene = name; }

        public static int SceneIndex(string name) { return Array.IndexOf(SceneNames, name); }

        static void LoadPending()
        {
            while (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        /// <summary>Destroys what is not kept with DontDestroyOnLoad and builds the named scene.</summary>
        public static void LoadNow(string name)
        {
            foreach (GameObject g in RootObjects()) if (!g.keepOnLoad) DestroyNow(g);
            destroys.RemoveAll(d => d.Key.destroyed);
            ActiveScene = name;
            SceneBuilder?.Invoke(name);
            int index = SceneIndex(name);
            foreach (MonoBehaviour mb in AllBehaviours())
            {
                if (mb.isActiveAndEnabled) Message(mb, "OnLevelWasLoaded", new object[] { index });
            }
        }

        /// <summary>One frame of the player loop.</summary>
        public static void Frame()
        {
            LoadPending();
            WaitForWeb();
            FrameCount++;
            Time += DeltaTime;
            try
            {
                foreach (MonoBehaviour mb in AllBehaviours())
                {
                    if (!mb.started && mb.awoken && mb.isActiveAndEnabled && !mb.destroyed)
                    {
                        mb.started = true;
                        Message(mb, "Start", null);
                    }
                }
                // This loop sends no FixedUpdate, unlike Unity, which calls FixedUpdate at fixed
                // time steps before Update.
                foreach (MonoBehaviour mb in AllBehaviours())
                {
                    if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Message(mb, "Update", null);
                }
                foreach (InvokeEntry i in invokes.ToArray())
                {
                    if (i.at > Time + 1e-5f || !invokes.Contains(i)) continue;
                    if (i.target.destroyed) { invokes.Remove(i); continue; }
                    invokes.Remove(i);
                    Message(i.target, i.method, null);
                }
                RunCoroutines(false);
                foreach (MonoBehaviour mb in AllBehaviours())
                {
                    if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Message(mb, "LateUpdate", null);
                }
                RunCoroutines(true);
                foreach (var d in destroys.ToArray())
                {
                    if (d.Value > Time + 1e-5f) continue;
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            finally
            {
                keysDown.Clear();
                mouseDown.Clear();
                mouseUp.Clear();
            }
            LoadPending();
        }

        /// <summary>Sends OnApplicationPause to every behaviour.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in AllBehaviours()) Message(mb, "OnApplicationPause", new object[] { paused });
        }

        /// <summary>Ends the run as Unity does: OnApplicationQuit everywhere, then PlayerPrefs written.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in AllBehaviours()) Message(mb, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        /// <summary>Forgets every object, coroutine and setting of this run (a new start of the app).</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) if (!g.destroyed) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            pendingScene = null;
            ActiveScene = "";
            FrameCount = 0;
            Time = 0f;
            PlayerPrefs.Unload();
            Application.OpenedUrls.Clear();
            lock (webTasks) webTasks.Clear();
        }

        public static void PressKey(KeyCode key) { keysDown.Add(key); }
    }
}
