/*
 * Plays BGM and SE through a single AudioSource held by one persistent instance. Awake keeps the
 * first instance, keeps it across scene loads, and copies the initial on/off flags from
 * ShogiSingleton's settings, so ShogiSingleton.instance must already exist. CallBGM assigns the
 * clip and plays it only while BGM is on, and SettingChengeBGM later starts or stops that same
 * clip. SE clips play as one-shots on the same source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{//SEを鳴らすスクリプト
    public static SoundManager instance;
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip[] bgmClip;
    [SerializeField]
    private AudioClip[] seClip;

    public bool bgmState;
    public bool seState;

    private readonly string bgmKey = "BGM";
    private readonly string seKey = "SE";

    void Awake()
    {
        
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this);

        bgmState = ShogiSingleton.instance.gameSetting.soundBGM;
        seState = ShogiSingleton.instance.gameSetting.soundKoma;

        if(!bgmState)
        {
            audioSource.Stop();
        }
    }

    public void Start()
    {
        
    }

    /// <summary>
    /// BGMを鳴らす
    /// </summary>
    /// <param name="index"></param>
    public void CallBGM(int index)
    {
        // Asking for the clip that is already assigned does nothing, so the BGM is not restarted.
        if(audioSource.clip == bgmClip[index])
        {
            return;
        }

        audioSource.clip = bgmClip[index];

        // With BGM off the clip is still assigned, so turning BGM on later plays it.
        if (!bgmState)
        {
            return;
        }
        audioSource.Play();
    }
    /// <summary>
    /// SEを鳴らす
    /// </summary>
    /// <param name="index"></param>
    public void CallSE(int index)
    {
        if (!seState)
        {
            return;
        }

        // PlayOneShot plays over the current BGM without replacing the assigned clip.
        audioSource.PlayOneShot(seClip[index]);
    }

    public void SettingChengeBGM(bool s)
    {
        if(bgmState == s)
        {
            return;
        }
        bgmState = s;
        if (s)
        {
            audioSource.Play();
        }
        else
        {
            audioSource.Stop();
        }
    }

    public void SettingChengeSE(bool s)
    {
        if (seState == s)
        {
            return;
        }
        seState = s;
    }
}
