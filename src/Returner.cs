/*
 * Goes back one scene through SceneChanger, from a button or from the escape action hooked up in
 * Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement; //Sceneを扱うために必須
public class Returner : MonoBehaviour
{
    private void Start()
    {
        EscapeManager.instance.escapeAction += () =>
        {
            Back();
        };
    }
    public void Back()
    {
        SceneChanger.SceneBack();
    }
}
