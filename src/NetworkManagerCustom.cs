/*
 * Runs online matchmaking and the match's message exchange through the server relay.
 * FindInternetMatch starts a search, and Update then sends Find requests, with at most one request
 * in flight, until Paired stores the room and both players. After that, each Poll sends the queued
 * outbox and puts the opponent's events into the inbox, which ApplyEvents hands to the game
 * controller in order. Leave bumps a session counter so that replies from an abandoned search or
 * room are dropped. Other classes read the match state through the static getters.
 */
using System;
using System.Collections.Generic;
using JALNEDOR;
using JALNEDOR.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Finds online opponents and holds the match: the room, both players and what the opponent's
/// side last sent. Both sides talk through the server's relay (Url.Relay): Find until paired,
/// then one Poll a frame that carries this side's events and brings the other side's.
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
    /// <summary>
    /// This device was paused during the game.
    /// </summary>
    public bool networkPauseFlg;

    // この端末の状態と相手から届いた状態
    internal static bool ready;
    /// <summary>
    /// Set by NetworkPlayer on this side; GetReady and GetRetry are true only when this flag and
    /// the opponent's matching flag are both set.
    /// </summary>
    internal static bool retry;
    static bool enemyReady;
    static bool enemyRetry;
    static string allGenerateId = string.Empty;
    static string enemyGenerateId = string.Empty;
    static string enemyUserName = string.Empty;
    static string otherData = string.Empty;
    /// <summary>
    /// -1 means the opponent's rank has not arrived; Paired and BeforeDisconnectOff put it back to
    /// -1.
    /// </summary>
    static int enemyRank = -1;
    static int enemyForceResult;

    /// <summary>
    /// Null means there is no room: Send drops events and Update stops polling.
    /// </summary>
    string room;
    bool seeking;
    float seekTime;
    /// <summary>
    /// True while a Find or Poll request is in flight, so that no second request starts until it
    /// ends.
    /// </summary>
    bool asking;
    /// <summary>
    /// Each callback keeps the value it started with and ignores its reply if this has changed.
    /// Example: Find starts with session 3, Leave raises it to 4, and the late pairing reply is
    /// dropped.
    /// </summary>
    int session;
    /// <summary>
    /// Seconds left before the scene switches from the waiting game to the matched game; 0 means no
    /// switch is pending.
    /// </summary>
    float changeTimer;
    readonly List<string> outbox = new List<string>();
    readonly Queue<string> inbox = new Queue<string>();

    private void Awake()
    {
        Instance = this;
        // Keeps the search and the room alive across scene changes.
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
        if (seeking)
        {
            seekTime += Time.deltaTime;
            // 時間内に相手が見つからなければCPUとの待ち対局（探すのは続ける）
            if (!IsWaiting && !FriendMode && seekTime >= ServerSave.MatchingTimeOutTime)
            {
                IsWaiting = true;
                isSente = true;
                SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.OnlineGame.ToString());
            }
        }
        if (changeTimer > 0f)
        {
            changeTimer -= Time.deltaTime;
            // Example: Paired sets 2, and about two seconds of frames later the OnlineGame scene
            // is loaded again with the real match.
            if (changeTimer <= 0f)
            {
                SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.OnlineGame.ToString());
            }
        }
        // Runs every frame, so events held back because the game controller was missing or not
        // started are applied once it is ready.
        ApplyEvents();

        // One request at a time; the next one is sent in a later frame after this reply or
        // failure.
        if (asking) return;
        if (seeking) Ask();
        else if (room != null) Poll();
    }

    private void OnApplicationPause(bool pause)
    {
        // Only ever set here; BeforeDisconnectOff clears it at the next game start.
        if (pause) networkPauseFlg = true;
    }

    private void OnLevelWasLoaded(int level)
    {
        // 対局シーンを離れたら部屋を出る
        if (SceneManager.GetActiveScene().name != ShogiSingleton.SceneName.OnlineGame.ToString())
        {
            // Any scene other than the online game ends the search or the room, and clears
            // IsMatching and IsWaiting.
            Disconnect();
        }
    }

    public static void FriendReset()
    {
        FriendMode = false;
        FriendRoomHost = false;
        FriendRoomClient = false;
        FriendPassword = string.Empty;
        // Only a running search is stopped; a room that is already matched is kept.
        if (Instance != null && Instance.seeking) Instance.Disconnect();
    }

    public void FindInternetMatch()
    {
        // Leave drops any earlier room or search and its queues before the new search starts.
        Leave();
        seeking = true;
        seekTime = 0f;
    }

    public void Disconnect()
    {
        Leave();
        IsMatching = false;
        IsWaiting = false;
    }

    /// <summary>
    /// Stops the search (the cancel of the matching screen), or leaves the game.
    /// </summary>
    public void ForceDisconnect()
    {
        Disconnect();
    }

    /// <summary>
    /// At the start of a game: what the opponent sent for the last game (rank, forced result) and
    /// this device's pause are forgotten.
    /// </summary>
    public void BeforeDisconnectOff()
    {
        networkPauseFlg = false;
        enemyRank = -1;
        enemyForceResult = 0;
    }

    /// <summary>
    /// Ends the game by a disconnect, won or lost.
    /// </summary>
    public void DisconnectResult(bool win)
    {
        if (OnlineGameController.Instance)
        {
            OnlineGameController.Instance.NetworkDisconnect(win);
        }
    }

    /// <summary>
    /// Both players' ids joined by "!".
    /// </summary>
    public static string GetAllGenerateId()
    {
        return allGenerateId;
    }

    public static string GetEnemyGenerateId()
    {
        return enemyGenerateId;
    }

    public static string GetEnemyUserName()
    {
        return enemyUserName;
    }

    public static string GetOtherData()
    {
        return otherData;
    }

    /// <summary>
    /// The opponent's rank, -1 before it has arrived.
    /// </summary>
    public static int GetEnemyRank()
    {
        return enemyRank;
    }

    public static int GetEnemyForceResult()
    {
        return enemyForceResult;
    }

    public static bool GetReady()
    {
        return ready && enemyReady;
    }

    public static bool GetRetry()
    {
        return retry && enemyRetry;
    }

    public static bool GetEnemyRetry()
    {
        return enemyRetry;
    }

    /// <summary>
    /// Queues one event ("kind:value") for the opponent; without a room there is no one to tell.
    /// </summary>
    internal static void Send(string kind, object value)
    {
        // Events sent while there is no room are lost, not kept for later.
        if (Instance == null || Instance.room == null) return;
        Instance.outbox.Add(kind + ":" + value);
    }

    void Ask()
    {
        // Example: role 0 is a rated search, 1 is a friend host and 2 is a friend client.
        int role = !FriendMode ? 0 : FriendRoomHost ? 1 : 2;
        int asked = session;
        asking = true;
        new JsonController<RelayJson>(Url.Relay("Find"), json =>
        {
            if (asked != session) return;
            asking = false;
            // Result 0 is a pairing and 2 means the friend password has no room. Any other result
            // keeps seeking, and the next frame asks again.
            if (json.result == 0)
            {
                Paired(json);
            }
            else if (json.result == 2)
            {
                // 合言葉の部屋がない
                Leave();
                // Leave has already set seeking to false, so FriendReset only clears the friend
                // fields and does not leave a second time.
                FriendReset();
                if (OnlineTaikyokuSetUpManager.Instance)
                {
                    OnlineTaikyokuSetUpManager.Instance.FriendClientFailure();
                }
            }
        }, () =>
        {
            // On a failure the search continues, and the next frame sends another Find.
            if (asked == session) asking = false;
        },
            "generate_id", SaveData.GenerateId,
            "name", SaveData.UserName,
            "rate", SaveData.OnlineRate,
            "rate_diff", ServerSave.OnlineMatchingRateSelectUse == 1 ? ServerSave.OnlineMatchingRateSelectDiff : 0,
            "last_id", ServerSave.OnlineMatchingRateSelectLastUser == 1 ? ServerSave.OnlineMatchingRateSelectLastUserId : string.Empty,
            "play_id_count", SaveData.OnlinePlayIdCount,
            "role", role,
            "password", FriendMode ? FriendPassword : string.Empty);
    }

    void Paired(RelayJson json)
    {
        seeking = false;
        room = json.room;
        FinalRoomName = json.room;
        HostGenerateId = json.host_id;
        allGenerateId = json.all_id;
        enemyGenerateId = json.enemy_id;
        isSente = json.sente == 1;
        PlayIdCount = json.play_id_count;
        EnemyPlayCount = json.enemy_play_count;
        OnlineUserData = new OnlineDto();
        OnlineUserData.UserInit();
        OnlineUserData.generate_id = SaveData.GenerateId;
        OnlineEnemyData = new OnlineDto();
        OnlineEnemyData.generate_id = enemyGenerateId;
        // Clears the flags and opponent data left from the previous match.
        ready = retry = enemyReady = enemyRetry = false;
        enemyUserName = otherData = string.Empty;
        enemyRank = -1;
        enemyForceResult = 0;

        IsMatching = true;
        // When a match is found during the CPU waiting game, the controller is told first and the
        // scene change waits two seconds.
        if (IsWaiting && OnlineGameController.Instance)
        {
            // 待ち対局中に相手が見つかった
            OnlineGameController.Instance.networkReady = true;
            changeTimer = 2f;
        }
        else
        {
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.OnlineGame.ToString());
        }
        // Cleared after the check above, so Update's timeout cannot start another waiting game.
        IsWaiting = false;
    }

    void Poll()
    {
        int asked = session;
        asking = true;
        new JsonController<RelayJson>(Url.Relay("Poll"), json =>
        {
            if (asked != session) return;
            asking = false;
            if (json.events != null)
            {
                foreach (string e in json.events) inbox.Enqueue(e);
            }
            // The opponent left. A synthetic "gone:1" event ends the game as a win for this side,
            // and clearing room stops polling and sending.
            if (json.gone == 1)
            {
                // 相手が切断した。部屋はもう使わない
                inbox.Enqueue("gone:1");
                room = null;
                outbox.Clear();
            }
            // Applies the new events at once instead of waiting for the next Update.
            ApplyEvents();
        }, () =>
        {
            if (asked == session) asking = false;
        }, Fields());
        // The queued events are already in this request's fields, so clearing here stops them
        // being sent again next frame.
        outbox.Clear();
    }

    /// <summary>
    /// Stops the search and leaves the room; the events not yet sent go with it.
    /// </summary>
    void Leave()
    {
        if (seeking || room != null)
        {
            // Sends events still in the outbox with the Leave request, with no reply handling.
            new JsonController<RelayJson>(Url.Relay("Leave"), null, null, Fields());
        }
        // Makes any reply still in flight stale; see session.
        ++session;
        seeking = false;
        asking = false;
        room = null;
        changeTimer = 0f;
        outbox.Clear();
        inbox.Clear();
    }

    object[] Fields()
    {
        // Key-value pairs with one "event" key for each queued event. Example: outbox
        // ["ready:1","rank:5"] gives room, r, generate_id, id, event, ready:1, event, rank:5.
        var fields = new List<object> { "room", room ?? string.Empty, "generate_id", SaveData.GenerateId };
        foreach (string e in outbox)
        {
            fields.Add("event");
            fields.Add(e);
        }
        return fields.ToArray();
    }

    /// <summary>
    /// Applies the opponent's events in order; those for the game wait until it has started.
    /// </summary>
    void ApplyEvents()
    {
        while (inbox.Count > 0)
        {
            // Peek instead of Dequeue: a return below leaves the event at the head, so later
            // events cannot overtake it.
            string e = inbox.Peek();
            int colon = e.IndexOf(':');
            string kind = colon < 0 ? e : e.Substring(0, colon);
            // Example: "move:6,7,5,7,3,0" gives kind "move" and value "6,7,5,7,3,0". With no colon
            // the whole string is the kind and the value is empty.
            string value = colon < 0 ? string.Empty : e.Substring(colon + 1);
            OnlineGameController game = OnlineGameController.Instance ? OnlineGameController.Instance : null;
            int n;
            // n stays 0 when the value is not a whole integer, such as a name or a move.
            int.TryParse(value, out n);
            switch (kind)
            {
                case "ready": enemyReady = n == 1; break;
                case "retry": enemyRetry = n == 1; break;
                case "name": enemyUserName = value; break;
                case "other": otherData = value; break;
                case "rank": enemyRank = n; break;
                case "force": enemyForceResult = n; break;
                case "greeting":
                    // A greeting waits until the game controller exists.
                    if (game == null) return;
                    game.enemyGreetingNumber = n;
                    break;
                case "gone":
                    if (game == null) return;
                    game.NetworkDisconnect(true);
                    break;
                default:
                    // Moves, selections, time and resignations wait until the game has started.
                    if (game == null || !game.NetworkGameStarted) return;
                    string[] v = value.Split(',');
                    if (kind == "move")
                    {
                        // The fields are, in order, from dan, from suji, to dan, to suji, piece
                        // and a promotion flag of "1". This is the order NetworkPlayer.SetMove
                        // writes them.
                        var te = new GameProgram.Te(new GameProgram.Pos(int.Parse(v[0]), int.Parse(v[1])), new GameProgram.Pos(int.Parse(v[2]), int.Parse(v[3])), (KOMAINF)int.Parse(v[4]), v[5] == "1");
                        game.MoveOnline(te);
                    }
                    else if (kind == "select") game.EnemyKomaSelectGet(int.Parse(v[0]), int.Parse(v[1]), int.Parse(v[2]));
                    else if (kind == "time") game.enemyIncreaseTime = n;
                    else if (kind == "resign") game.netResign = true;
                    break;
            }
            // Removed only after it has been applied.
            inbox.Dequeue();
        }
    }
}

/// <summary>
/// The relay's reply: the match (Find), or the opponent's events (Poll).
/// </summary>
[Serializable]
public class RelayJson : JsonBase
{
    /// <summary>
    /// 0 means Find paired the players; 2 means no room has the friend password.
    /// </summary>
    public int result;
    public string room;
    public string host_id;
    public string all_id;
    public string enemy_id;
    /// <summary>
    /// 1 means this side moves first.
    /// </summary>
    public int sente;
    public int play_id_count;
    public int enemy_play_count;
    public List<string> events;
    /// <summary>
    /// 1 means the opponent has left the room.
    /// </summary>
    public int gone;
}
