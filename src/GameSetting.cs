/*
 * Holds the settings for a game: three plain fields live on the instance, while every property
 * reads and writes an int in SaveData, with booleans stored as 1 for true and 0 for false. The
 * first and later player getters return fixed or online values instead of the stored ones while
 * NetworkManagerCustom reports waiting or matching. Their setters still write SaveData in every
 * case, so a value set during online play is returned only once both flags are false.
 */
using System;
using UnityEngine;
using USIAdapter;

/// <summary>
/// 対局の設定
/// </summary>
[Serializable]
public class GameSetting
{

    public TacticsGameSetting tacticsGameSetting;
    public bool kifuAutoPlayMode = false;  //棋譜自動再生
    public bool shidouMode = false;

    public PlayerType firstPlayer
    {
        get
        {
            // While waiting or matching online, the first player is always Player and the stored
            // value is ignored.
            if (NetworkManagerCustom.IsWaiting || NetworkManagerCustom.IsMatching)
            {
                return PlayerType.Player;
            }

            // The int is cast without a range check, so a stored number that is not a defined
            // PlayerType member comes back as an undefined enum value.
            return (PlayerType)SaveData.firstPlayerGS;
        }
        set { SaveData.firstPlayerGS = (int)value; }
    }
    public PlayerType laterPlayer
    {
        get
        {
            // Waiting is checked before matching, so if both flags are true the later player comes
            // from OnlineWaintingLevel rather than Player.
            if (NetworkManagerCustom.IsWaiting)
            {
                return (PlayerType)SaveData.OnlineWaintingLevel;
            }
            if (NetworkManagerCustom.IsMatching)
            {
                return PlayerType.Player;
            }
            return (PlayerType)SaveData.laterPlayerGS;
        }
        set { SaveData.laterPlayerGS = (int)value; }
    }
    public PlayerType hintAILevel
    {
        get { return (PlayerType)SaveData.hintAILevelGS; }
        set { SaveData.hintAILevelGS = (int)value; }
    }
    public PlayerType kentouAILevel
    {
        get { return (PlayerType)SaveData.kentouAILevelGS; }
        set { SaveData.kentouAILevelGS = (int)value; }
    }
    public PlayerType kaisetsuAILevel
    {
        get { return (PlayerType)SaveData.kaisetsuAILevelGS; }
        set { SaveData.kaisetsuAILevelGS = (int)value; }
    }
    public bool movesMark
    {
        // Only a stored 1 reads as true, so any other value, such as 2 or -1, reads as false.
        get { return SaveData.movesMarkGS == 1 ? true : false; }
        set { SaveData.movesMarkGS = value ? 1 : 0; }
    }
    public bool notSleep
    {
        get { return SaveData.notSleepGS == 1 ? true : false; }
        set { SaveData.notSleepGS = value ? 1 : 0; }
    }
    public bool outeLinePrint
    {
        get { return SaveData.outeLinePrintGS == 1 ? true : false; }
        set { SaveData.outeLinePrintGS = value ? 1 : 0; }
    }
    public int goAbleMark
    {
        get { return SaveData.goAbleMarkGS; }
        set { SaveData.goAbleMarkGS = value; }
    }
    public bool soundBGM
    {
        get { return SaveData.soundBGMGS == 1 ? true : false; }
        set { SaveData.soundBGMGS = value ? 1 : 0; }
    }
    public bool soundKoma
    {
        get { return SaveData.soundKomaGS == 1 ? true : false; }
        set { SaveData.soundKomaGS = value ? 1 : 0; }
    }
    public int moveSpeed
    {
        get { return SaveData.moveSpeedGS; }
        set { SaveData.moveSpeedGS = value; }
    }
    public bool situationGauge
    {
        // The backing field is situationGageGS, spelled differently from the property.
        get { return SaveData.situationGageGS == 1 ? true : false; }
        set { SaveData.situationGageGS = value ? 1 : 0; }
    }
}
