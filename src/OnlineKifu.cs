using System.Collections.Generic;
using UnityEngine;
using JALNEDOR.Json;

/// <summary>
/// オンライン対局の棋譜を送る
/// </summary>
public class OnlineKifu : MonoBehaviour
{
    #region 関数群
    /// <summary>
    /// 送る処理
    /// </summary>
    public static JALNEDOR.Json.JsonController<OnlineKifuJson> SendOnlineKifu(string room_id, string play_id, string generate_id, string generate_id_enemy, int play_order, string kifu, int rank, int rank_enemy, int rate, int rate_enemy, int result, int play_count, int play_time, int other2, string senkei_list, int densho_count, System.Action<OnlineKifuJson> success = null, System.Action failure = null)
    {
        // Version, VIP, debug and friend mode are read from global state when the call is made,
        // not from the arguments.
        return new JALNEDOR.Json.JsonController<OnlineKifuJson>(JALNEDOR.Url.OnlineKifu("Send3"), success, failure, 
        "room_id", room_id
        , "play_id", play_id
        , "generate_id", generate_id
        , "generate_id_enemy", generate_id_enemy
        , "play_order", play_order
        , "kifu", kifu
        , "rank", rank
        , "rank_enemy", rank_enemy
        , "rate", rate
        , "rate_enemy", rate_enemy
        , "result", result
        , "play_count", play_count
        , "play_time", play_time
		, "senkei_list", senkei_list
        , "app_ver", Application.version
		, "vip", SaveData.LocalVip
		, "debug", GameController.DebugMode ? 1 : 0
		, "other1", 0
		, "other2", other2
		, "densho_count", densho_count
        , "friend", NetworkManagerCustom.FriendMode ? 1 : 0
        );
    }
    #endregion
}

/// <summary>
/// オンライン棋譜データの送受信先クラス
/// </summary>
[System.Serializable]
public class OnlineKifuDto
{
    /// <summary>
    /// ID
    /// </summary>
    public int id;
    /// <summary>
    /// 管理ID
    /// </summary>
    public string generate_id;
    /// <summary>
    /// ユーザー名
    /// </summary>
    public string user_name;
    /// <summary>
    /// 登録時の国コード
    /// </summary>
    public string country_code;
    /// <summary>
    /// 登録時のバージョン
    /// </summary>
    public string app_ver;
    /// <summary>
    /// ランキング
    /// </summary>
    public int rank;
    /// <summary>
    /// レート
    /// </summary>
    public int rate;
    /// <summary>
    /// 全対戦数
    /// </summary>
    public int count_all;
    /// <summary>
    /// 勝利回数
    /// </summary>
    public int count_win;
    /// <summary>
    /// 連勝回数
    /// </summary>
    public int win_consective;
    /// <summary>
    /// 伝将
    /// </summary>
    public int tactics;
    /// <summary>
    /// 戦績
    /// </summary>
    public string log_battle;
    /// <summary>
    /// アイコン、プロフィール
    /// </summary>
    public string icon;
    /// <summary>
    /// 運営からのお知らせ
    /// </summary>
    public string information;
    /// <summary>
    /// VIP
    /// </summary>
    public int vip;
	/// <summary>
	/// デバッグモード（0 or 1）
	/// </summary>
	public int debug;
}

/// <summary>
/// オンライン棋譜データの送受信でデータを送るクラス
/// </summary>
[System.Serializable]
public class OnlineKifuJson : JALNEDOR.Json.JsonBase
{
    /// <summary>
    /// The list name onlineList matches the other online responses; the key must match the server.
    /// </summary>
    public System.Collections.Generic.List<OnlineKifuDto> onlineList;
}
