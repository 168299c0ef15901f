/*
 * Spawns an active copy of the prefab at the prefab's own position and scale on each DebugCreate
 * call.
 */
using UnityEngine;

public class DebugDenshoEf : MonoBehaviour
{
    [SerializeField]
    private GameObject pref;

    public void DebugCreate()
    {
        var ef = GameObject.Instantiate(pref);
        ef.transform.position = pref.transform.position;
        ef.transform.localScale = pref.transform.localScale;
        ef.SetActive(true);
    }

}
