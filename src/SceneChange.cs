/*
 * Static helpers that start a scene load through SceneLoader with a fade effect, by build index or
 * by name. FadeIn calls FirstScene, FadeInOut calls ChangeScene and FadeInOutAsync calls
 * ChangeSceneAsync. FadeInAsync makes the same FirstScene call as FadeIn.
 */
using UnityEngine;


public class SceneChange {


  public static void FadeIn(int sceneBuildIndex) {
    SceneLoader.FirstScene(sceneBuildIndex, CreateSceneChangeFadeInOut());
  }
  public static void FadeIn(string sceneName) {
    SceneLoader.FirstScene(sceneName, CreateSceneChangeFadeInOut());
  }
  public static void FadeInAsync(int sceneBuildIndex) {
    SceneLoader.FirstScene(sceneBuildIndex, CreateSceneChangeFadeInOut());
  }
  public static void FadeInAsync(string sceneName) {
    SceneLoader.FirstScene(sceneName, CreateSceneChangeFadeInOut());
  }

  public static void FadeInOut(int sceneBuildIndex) {
    SceneLoader.ChangeScene(sceneBuildIndex, CreateSceneChangeFadeInOut());
  }
  public static void FadeInOut(string sceneName) {
    SceneLoader.ChangeScene(sceneName, CreateSceneChangeFadeInOut());
  }
  public static void FadeInOutAsync(int sceneBuildIndex) {
    SceneLoader.ChangeSceneAsync(sceneBuildIndex, CreateSceneChangeFadeInOut());
  }
  public static void FadeInOutAsync(string sceneName) {
    SceneLoader.ChangeSceneAsync(sceneName, CreateSceneChangeFadeInOut());
  }

  /// <summary>
  /// SceneChangeEffect FadeInOut オブジェクトを生成する
  /// </summary>
  private static SceneChangeEffect.FadeInOut CreateSceneChangeFadeInOut() {
    // Every call instantiates a new effect from the prefab under Resources and deactivates it
    // before passing it on.
    Object obj = Resources.Load("SceneChangeEffect/FadeInOut");
    GameObject gameObj = Object.Instantiate(obj) as GameObject;
    gameObj.SetActive(false);
    return gameObj.GetComponent<SceneChangeEffect.FadeInOut>();
  }
}
