/*
 * Starts a scene change to the title scene through SceneChanger.
 */
using UnityEngine;

public class AnimetionEvent : MonoBehaviour {

    public void TitleScene() { SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString()); }
}
