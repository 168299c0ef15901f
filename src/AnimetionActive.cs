/*
 * Shows or hides the serialized gameObj through two public methods; an unassigned gameObj is
 * ignored.
 */
using UnityEngine;

public class AnimetionActive : MonoBehaviour {

    [SerializeField]
    GameObject gameObj;

    public void SetActiveOn()
    {
        if (gameObj != null) gameObj.SetActive(true);
    }

    public void SetActiveOff()
    {
        if (gameObj != null) gameObj.SetActive(false);
    }
}
