/*
 * Shows its own object at start only when GameController.DebugMode is set.
 */
using UnityEngine;

public class DebugObjSelf : MonoBehaviour
{

    void Start()
    {
        this.gameObject.SetActive(GameController.DebugMode);    
    }
}
