// Stand-in for UnityEngine's Time, Debug, Application, SceneManager, Input and the platform
// classes: values come from Runtime (fixed time step, data folder, scene loading); devices are
// plain holders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Runtime.DeltaTime * timeScale; } }
        public static float unscaledDeltaTime { get { return Runtime.DeltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get { return Runtime.Time; } }
        public static float unscaledTime { get { return Runtime.Time; } }
        public static float realtimeSinceStartup { get { return Runtime.Time; } }
        public static float timeSinceLevelLoad { get { return Runtime.Time - Runtime.SceneLoadedAt; } }
        public static int frameCount { get { return Runtime.FrameCount; } }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static bool Quiet;

        static void Write(string kind, object message)
        {
            if (Quiet) return;
            Console.Out.WriteLine(kind + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write("Warning: ", string.Format(format, args)); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError(message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static bool isDebugBuild { get { return true; } }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

    public static class Application
    {
        public static string version { get; set; } = "1.0.0";
        public static string productName { get { return "Shogi"; } }
        public static string identifier { get { return "shogi.app"; } }
        public static string companyName { get { return ""; } }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return true; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; } = 60;
        public static bool runInBackground { get; set; }
        public static string persistentDataPath { get { System.IO.Directory.CreateDirectory(Runtime.DataPath); return Runtime.DataPath; } }
        public static string temporaryCachePath { get { return System.IO.Path.Combine(Runtime.DataPath, "cache"); } }
        public static string dataPath { get { return System.IO.Path.Combine(Runtime.DataPath, "Assets"); } }
        public static string streamingAssetsPath { get { return System.IO.Path.Combine(Runtime.ResourcesPath, "StreamingAssets"); } }
        public static string loadedLevelName { get { return Runtime.ActiveScene; } }
        public static int loadedLevel { get { return Runtime.SceneIndex(Runtime.ActiveScene); } }

        /// <summary>The addresses the game asked to open (no browser here).</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Debug.Log("OpenURL " + url);
        }

        public static void LoadLevel(string name) { Runtime.LoadScene(name); }

        public static void LoadLevel(int index) { Runtime.LoadScene(Runtime.SceneNames[index]); }

        public static void Quit() { Runtime.Quit(); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get { return 320f; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Player"; } }
        public static string deviceName { get { return "Player"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }

        // A stable id per data folder, as a device keeps its own.
        public static string deviceUniqueIdentifier
        {
            get
            {
                string path = System.IO.Path.Combine(Runtime.DataPath, "device-id");
                if (!System.IO.File.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(Runtime.DataPath);
                    System.IO.File.WriteAllText(path, Guid.NewGuid().ToString("N"));
                }
                return System.IO.File.ReadAllText(path).Trim();
            }
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return 0; } }
        public static bool GetKeyDown(KeyCode key) { return Runtime.keysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return Runtime.keysHeld.Contains(key) || Runtime.keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButtonDown(int button) { return Runtime.mouseDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return Runtime.mouseUp.Contains(button); }
        public static bool GetMouseButton(int button) { return false; }

        /// <summary>A tap as the Player gives it: down and up in the next frame.</summary>
        public static void Tap(int button, Vector3 position)
        {
            mousePosition = position;
            Runtime.mouseDown.Add(button);
            Runtime.mouseUp.Add(button);
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Home = 278
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public T Get<T>(string fieldName) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded { get { return true; } }
        public bool IsValid() { return name != null; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void RaiseLoaded(string name, int index)
        {
            sceneLoaded?.Invoke(new Scene { name = name, buildIndex = index }, LoadSceneMode.Single);
        }

        public static int sceneCountInBuildSettings { get { return Runtime.SceneNames.Length; } }

        public static Scene GetActiveScene() { return new Scene { name = Runtime.ActiveScene, buildIndex = Runtime.SceneIndex(Runtime.ActiveScene) }; }

        public static void LoadScene(string sceneName) { Runtime.LoadScene(sceneName); }

        public static void LoadScene(int sceneBuildIndex) { Runtime.LoadScene(Runtime.SceneNames[sceneBuildIndex]); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { Runtime.LoadScene(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            int frame = Runtime.FrameCount;
            op.doneCheck = () => Runtime.ActiveScene == sceneName && Runtime.FrameCount > frame;
            Runtime.WhenDone(() => op.allowSceneActivation, () => Runtime.LoadScene(sceneName));
            return op;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(Runtime.SceneNames[sceneBuildIndex]); }
    }
}
