/*
 * Button handler that starts the change to the SenkeiRanking scene through SceneChanger.
 */
using UnityEngine;
using UnityEngine.SceneManagement; //Sceneを扱うために必須
public class OpenSenkeiRankScene : MonoBehaviour
{

    public void SenkeiRanking()
    {
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.SenkeiRanking.ToString());
    }
}
