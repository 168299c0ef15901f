/*
 * Flips the assigned object's active state on every ActiveChange call.
 */
using UnityEngine;

public class DebugDenUseingBG : MonoBehaviour
{
    [SerializeField]
    private GameObject gameObject;


    public void ActiveChange()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }
}
