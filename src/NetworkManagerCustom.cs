using UnityEngine;

/// <summary>
/// Finds online opponents and holds the match: the room, both players and what the opponent's
/// side last sent.
/// </summary>
public class NetworkManagerCustom : MonoBehaviour
{
    public static NetworkManagerCustom Instance { get; set; }

    /// <summary>
    /// A rated or friend game has been matched.
    /// </summary>
    public static bool IsMatching { get; set; }

    /// <summary>
    /// No opponent was found; the waiting game against the computer is played.
    /// </summary>
    public static bool IsWaiting { get; set; }

    public static bool FriendMode { get; set; }
    public static bool FriendRoomHost { get; set; }
    public static bool FriendRoomClient { get; set; }
    public static string FriendPassword { get; set; }

    public static OnlineDto OnlineUserData { get; set; }
    public static OnlineDto OnlineEnemyData { get; set; }

    public static string FinalRoomName { get; set; }
    public static string PrevRoomName { get; set; }
    public static string HostGenerateId { get; set; }
    public static int PlayIdCount { get; set; }
    public static int EnemyPlayCount { get; set; }

    /// <summary>
    /// This side moves first.
    /// </summary>
    public bool isSente;
    public bool networkPauseFlg;

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static void FriendReset()
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public void FindInternetMatch()
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public void Disconnect()
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public void ForceDisconnect()
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public void BeforeDisconnectOff()
    {
        throw new System.NotImplementedException("GAP #9");
    }

    /// <summary>
    /// Ends the game by a disconnect, won or lost.
    /// </summary>
    public void DisconnectResult(bool win)
    {
        throw new System.NotImplementedException("GAP #9");
    }

    /// <summary>
    /// Both players' ids joined by "!".
    /// </summary>
    public static string GetAllGenerateId()
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public static string GetEnemyGenerateId()
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public static string GetEnemyUserName()
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public static string GetOtherData()
    {
        throw new System.NotImplementedException("GAP #9");
    }

    /// <summary>
    /// The opponent's rank, -1 before it has arrived.
    /// </summary>
    public static int GetEnemyRank()
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public static int GetEnemyForceResult()
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public static bool GetReady()
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public static bool GetRetry()
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public static bool GetEnemyRetry()
    {
        throw new System.NotImplementedException("GAP #9");
    }
}
