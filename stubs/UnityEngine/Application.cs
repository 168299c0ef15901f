// Stand-in for UnityEngine's Time, Debug, Application, SceneManager, Input and the platform
// classes: values come from Runtime (fixed time step, data folder, scene loading); devices are
// plain holders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Runtime.DeltaTime; } }
        /// <summary>
        /// In this stub this is the same value as deltaTime; Unity's unscaled value ignores
        /// Time.timeScale, and this stub has no timeScale property.
        /// </summary>
        public static float unscaledDeltaTime { get { return Runtime.DeltaTime; } }
        public static float time { get { return Runtime.Time; } }
        /// <summary>
        /// In this stub this is game time, unlike Unity, where it is the real time since start-up,
        /// counted regardless of timeScale or pauses.
        /// </summary>
        public static float realtimeSinceStartup { get { return Runtime.Time; } }
    }

    public static class Debug
    {
        static void Write(string kind, object message)
        {
            Console.Out.WriteLine(kind + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

    public static class Application
    {
        public static string version { get; set; } = "1.0.0";
        public static string productName { get { return "Shogi"; } }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
        public static int targetFrameRate { get; set; } = 60;
        public static string persistentDataPath { get { System.IO.Directory.CreateDirectory(Runtime.DataPath); return Runtime.DataPath; } }
        public static string dataPath { get { return System.IO.Path.Combine(Runtime.DataPath, "Assets"); } }
        public static string streamingAssetsPath { get { return System.IO.Path.Combine(Runtime.ResourcesPath, "StreamingAssets"); } }
        public static string loadedLevelName { get { return Runtime.ActiveScene; } }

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
        /// <summary>
        /// This stub gives a fixed portrait size that the program may set; in Unity, width and
        /// height report the actual screen and cannot be assigned.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Player"; } }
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
        public static bool GetKeyDown(KeyCode key) { return Runtime.keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return Runtime.mouseDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return Runtime.mouseUp.Contains(button); }

        /// <summary>A tap as the Player gives it: down and up in the next frame.</summary>
        public static void Tap(int button, Vector3 position)
        {
            mousePosition = position;
            Runtime.mouseDown.Add(button);
            Runtime.mouseUp.Add(button);
        }
    }

    /// <summary>The keys the game reads.</summary>
    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>A Java class of an Android plugin: there is none here, so a call does nothing.</summary>
    public class AndroidJavaClass
    {
        public AndroidJavaClass(string className) { }
        public void CallStatic(string methodName, params object[] args) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Runtime.ActiveScene }; }

        public static void LoadScene(string sceneName) { Runtime.LoadScene(sceneName); }

        public static void LoadScene(int sceneBuildIndex) { Runtime.LoadScene(Runtime.SceneNames[sceneBuildIndex]); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Runtime.LoadScene(sceneName);
            // The scene change is asked for at once, and the operation counts as done only when
            // the active scene is sceneName and the frame count has passed the one recorded here;
            // Unity instead loads in the background and reports progress.
            int frame = Runtime.FrameCount;
            return new AsyncOperation { doneCheck = () => Runtime.ActiveScene == sceneName && Runtime.FrameCount > frame };
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(Runtime.SceneNames[sceneBuildIndex]); }
    }
}
