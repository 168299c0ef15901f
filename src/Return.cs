/*
 * Button handler that asks SceneChanger to go back one scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Return : MonoBehaviour
{
    public void Back()
    {
        SceneChanger.SceneBack();
    }
}
