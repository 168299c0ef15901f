using System.Collections.Generic;
using UnityEngine;
using JALNEDOR.Json;

/// <summary>
/// オンラインの対局情報を送る
/// </summary>
public class OnlinePlay : MonoBehaviour
{
    #region 関数群
    /// <summary>
    /// 送る処理
    /// </summary>
	public static JALNEDOR.Json.JsonController<OnlinePlayJson> SendOnlinePlay(string room_id, string play_id, string generate_id, string generate_id_enemy, int rank, int rank_enemy, int rate, int rate_enemy, int result, int play_count, int play_time, int wait_time, int other, int other2, System.Action<OnlinePlayJson> success = null, System.Action failure = null)
    {
        // other maps to the "other1" key; the parameter and key names differ.
        return new JALNEDOR.Json.JsonController<OnlinePlayJson>(JALNEDOR.Url.OnlinePlay("Send2"), success, failure, 
        "room_id", room_id
        , "play_id", play_id
        , "generate_id", generate_id
        , "generate_id_enemy", generate_id_enemy
        , "rank", rank
        , "rank_enemy", rank_enemy
        , "rate", rate
        , "rate_enemy", rate_enemy
        , "result", result
        , "play_count", play_count
        , "play_time", play_time
        , "wait_time", wait_time
        , "app_ver", Application.version
		, "vip", SaveData.LocalVip
        , "debug", GameController.DebugMode ? 1 : 0
		, "other1", other
		, "other2", other2
        );
    }
    #endregion
}

/// <summary>
/// オンライン対局データの送受信先クラス
/// </summary>
[System.Serializable]
public class OnlinePlayDto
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
/// オンライン対局データの送受信でデータを送るクラス
/// </summary>
[System.Serializable]
public class OnlinePlayJson : JALNEDOR.Json.JsonBase
{
    /// <summary>
    /// onlineList stays null if the response omits it.
    /// </summary>
    public System.Collections.Generic.List<OnlinePlayDto> onlineList;
}
