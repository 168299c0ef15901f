/*
 * Sends the player to the Record scene, both from the Record handler and from the escape action
 * registered in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement; //Sceneを扱うために必須

public class RecordReturner : MonoBehaviour
{
    private void Start()
    {
        EscapeManager.instance.escapeAction += () =>
        {
            Record();
        };
    }
    public void Record()
    {
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Record.ToString());
    }
}
