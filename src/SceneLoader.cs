using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene for SceneChange, showing its fade effect over the change when there is one.
/// </summary>
public static class SceneLoader
{
    /// <summary>
    /// The first scene of the app; it loads as any other change.
    /// </summary>
    public static void FirstScene(int sceneBuildIndex, SceneChangeEffect.FadeInOut effect)
    {
        ChangeScene(sceneBuildIndex, effect);
    }

    public static void FirstScene(string sceneName, SceneChangeEffect.FadeInOut effect)
    {
        ChangeScene(sceneName, effect);
    }

    public static void ChangeScene(int sceneBuildIndex, SceneChangeEffect.FadeInOut effect)
    {
        Show(effect);
        SceneManager.LoadScene(sceneBuildIndex);
    }

    public static void ChangeScene(string sceneName, SceneChangeEffect.FadeInOut effect)
    {
        Show(effect);
        SceneManager.LoadScene(sceneName);
    }

    public static void ChangeSceneAsync(int sceneBuildIndex, SceneChangeEffect.FadeInOut effect)
    {
        Show(effect);
        SceneManager.LoadSceneAsync(sceneBuildIndex);
    }

    public static void ChangeSceneAsync(string sceneName, SceneChangeEffect.FadeInOut effect)
    {
        Show(effect);
        SceneManager.LoadSceneAsync(sceneName);
    }

    /// <summary>
    /// The effect is kept over the load and removes itself when it has faded.
    /// </summary>
    private static void Show(SceneChangeEffect.FadeInOut effect)
    {
        if (effect == null)
        {
            return;
        }
        Object.DontDestroyOnLoad(effect.gameObject);
        effect.gameObject.SetActive(true);
    }
}
