/*
 * Forwards SE requests to SoundManager, but drops any Call made before this component's first
 * Update has run, so requests during scene start stay silent.
 */
using UnityEngine;

public class SECaller : MonoBehaviour
{
    private bool endIni = false;

    void Update()
    {
        endIni = true;
    }

    /// <summary>
    /// SEを鳴らす
    /// </summary>
    /// <param name="seIndex"></param>
    public void Call(int seIndex)
    {
        if(!endIni)
        {
            return;
        }

        if (SoundManager.instance)
        {
            SoundManager.instance.CallSE(seIndex);
        }
    }
}
