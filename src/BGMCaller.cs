/*
 * Plays the BGM clip whose index is set on this component once, on its first Update, through
 * SoundManager; nothing plays when no SoundManager instance exists.
 */
using UnityEngine;

public class BGMCaller : MonoBehaviour
{
    [SerializeField]
    private int index;
    private bool endIni = false;

    void Update()
    {
        if(!endIni)
        {
            endIni = true;
            Call(index);
        }
    }
    
    /// <summary>
    /// BGMを鳴らす
    /// </summary>
    /// <param name="seIndex"></param>
    public void Call(int seIndex)
    {
        if (SoundManager.instance)
        {
            SoundManager.instance.CallBGM(seIndex);
        }
    }
}
