using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Changes scenes by name and remembers the scenes it left, so that SceneBack returns to the
/// previous one (the title when there is none).
/// </summary>
public class SceneChanger : MonoBehaviour
{
    private static List<string> history = new List<string>();
    private static SceneChanger runner;

    /// <summary>
    /// Set by the screens that load their scene themselves, without the fade.
    /// </summary>
    public static bool FadeOffFlg { get; set; }

    public static void SceneChangeStart(string sceneName)
    {
        string now = SceneManager.GetActiveScene().name;
        if (!string.IsNullOrEmpty(now) && now != sceneName)
        {
            history.Add(now);
        }
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// Changes the scene after wait seconds.
    /// </summary>
    public static void SceneChangeStart(string sceneName, float wait)
    {
        if (runner == null)
        {
            GameObject obj = new GameObject("SceneChanger");
            DontDestroyOnLoad(obj);
            runner = obj.AddComponent<SceneChanger>();
        }
        runner.StartCoroutine(ChangeAfter(sceneName, wait));
    }

    private static IEnumerator ChangeAfter(string sceneName, float wait)
    {
        yield return new WaitForSeconds(wait);
        SceneChangeStart(sceneName);
    }

    public static void SceneBack()
    {
        string sceneName = ShogiSingleton.SceneName.Title.ToString();
        if (history.Count > 0)
        {
            sceneName = history[history.Count - 1];
            history.RemoveAt(history.Count - 1);
        }
        SceneManager.LoadScene(sceneName);
    }
}
