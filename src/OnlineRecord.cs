/*
 * Builds JSON requests for stored online game records: one send and several lookups, by player, by
 * lists of ids or play ids, by name, or for a single game's kifu. Each static method hands an
 * endpoint name to JALNEDOR.Url.OnlineRecord and passes its arguments as alternating key/value
 * pairs to JsonController, together with optional success and failure callbacks. Most replies are
 * typed OnlineRecordJson, whose onlineRecordList holds OnlineRecordDto rows. GetHistoryKifuList
 * uses the same endpoint base but reads a HistoryKifuJson.
 */
using System.Collections.Generic;
using UnityEngine;
using JALNEDOR.Json;

/// <summary>
/// 対局記録の送信・取得
/// </summary>
public class OnlineRecord : MonoBehaviour
{
    #region 関数群
    /// <summary>
    /// 送る処理
    /// </summary>
    public static JALNEDOR.Json.JsonController<OnlineRecordJson> SendOnlineRecord(string play_id, string generate_id, string generate_id_enemy, string name, string name_enemy, int play_order, string kifu, int rank, int rank_enemy, int result, int play_count, int play_time, string senkei_id, string avatar, string avatar_enemy, int platform, int platform_enemy, System.Action<OnlineRecordJson> success = null, System.Action failure = null)
    {
        // Every other parameter is sent under its own name as key, in parameter order, plus
        // app_ver taken from Application.version.
        return new JALNEDOR.Json.JsonController<OnlineRecordJson>(JALNEDOR.Url.OnlineRecord("Send"), success, failure,
        "play_id", play_id
        , "generate_id", generate_id
        , "generate_id_enemy", generate_id_enemy
        , "name", name
        , "name_enemy", name_enemy
        , "play_order", play_order
        , "kifu", kifu
        , "rank", rank
        , "rank_enemy", rank_enemy
        , "result", result
        , "play_count", play_count
        , "play_time", play_time
        , "senkei_id",senkei_id
        , "avatar", avatar
        , "avatar_enemy", avatar_enemy
        , "app_ver", Application.version
        , "platform", platform
        , "platform_enemy", platform_enemy
        );
    }

    /// <summary>
    /// 取得処理
    /// 指定日数分の対局リスト取得
    /// </summary>
    public static JALNEDOR.Json.JsonController<OnlineRecordJson> GetOnlineRecordList(string generate_id, int platform, int days, int page, System.Action<OnlineRecordJson> success = null, System.Action failure = null)
    {
        // The endpoint is GetOnlineRecordListDays, not the method name. days and page are
        // forwarded unchecked, so a zero or negative value reaches the request as given.
        return new JALNEDOR.Json.JsonController<OnlineRecordJson>(JALNEDOR.Url.OnlineRecord("GetOnlineRecordListDays"), success, failure, 
        "generate_id", generate_id,
        "platform", platform,
        "days", days,
        "page", page
        );
    }
    /// <summary>
    /// Looks up records for several generate_id values at once, with the same days and page paging
    /// as GetOnlineRecordList but without a platform argument.
    /// </summary>
    public static JALNEDOR.Json.JsonController<OnlineRecordJson> GetOnlineRecordListGenerateIDHst(string[] generateIdHst, int days, int page, System.Action<OnlineRecordJson> success = null, System.Action failure = null)
    {
        // The whole string array is passed as one value under generateIdHst, and how an array, a
        // null or an empty array is encoded is left to JsonController.
        return new JALNEDOR.Json.JsonController<OnlineRecordJson>(JALNEDOR.Url.OnlineRecord("GetOnlineRecordListGenerateIDHst"), success, failure, 
        "generateIdHst", generateIdHst,
        "days", days,
        "page", page);
    }

    /// <summary>
    /// 特定IDの対局棋譜のみ取得
    /// </summary>
    public static JALNEDOR.Json.JsonController<OnlineRecordJson> GetOnlineRecordKifuList(int id, int platform, System.Action<OnlineRecordJson> success = null, System.Action failure = null)
    {
        // The endpoint name ends in AddPlatform, and the platform value travels with the id on
        // this request.
        return new JALNEDOR.Json.JsonController<OnlineRecordJson>(JALNEDOR.Url.OnlineRecord("GetOnlineRecordKifuListAddPlatform"), success, failure, 
        "id", id,        
        "platform", platform
        );
    }
    /// <summary>
    /// Uses the same reply type as GetOnlineRecordKifuList but is keyed by generate_id instead of a
    /// record id.
    /// </summary>
    public static JALNEDOR.Json.JsonController<OnlineRecordJson> GetOnlineRecordAllKifuList(string generate_id, int platform, System.Action<OnlineRecordJson> success = null, System.Action failure = null)
    {
        return new JALNEDOR.Json.JsonController<OnlineRecordJson>(JALNEDOR.Url.OnlineRecord("GetOnlineRecordAllKifuList"), success, failure, 
        "generate_id", generate_id,        
        "platform", platform
        );
    }

    /// <summary>
    /// 特定のplay_idに含まれる対局を検索
    /// </summary>
	public static JALNEDOR.Json.JsonController<OnlineRecordJson> GetOnlineRecordPlayIdList(string play_id_list, int senkei_id, int page, System.Action<OnlineRecordJson> success = null, System.Action failure = null)
	{
		// play_id_list is one string, so several play ids must already be joined by the caller.
		// senkei_id is an int here, although OnlineRecordDto and SendOnlineRecord keep it as a
		// string.
		return new JALNEDOR.Json.JsonController<OnlineRecordJson>(JALNEDOR.Url.OnlineRecord("GetOnlineRecordPlayIdList"), success, failure, 
        "play_id_list", play_id_list,
        "senkei_id", senkei_id,
        "page", page
        );
	}

	/// <summary>
	/// 名前で検索
	/// </summary>
	public static JALNEDOR.Json.JsonController<OnlineRecordJson> GetOnlineRecordListMatchName(string name, int page, System.Action<OnlineRecordJson> success = null, System.Action failure = null)
    {
        // Only the name and the page number are sent, and no platform or day range narrows this
        // search.
        return new JALNEDOR.Json.JsonController<OnlineRecordJson>(JALNEDOR.Url.OnlineRecord("GetOnlineRecordListMatchName"), success, failure, 
        "name", name,
        "page", page
        );
    }

    /// <summary>
    /// 特定play_idの対局棋譜のみ取得
    /// </summary>
    public static JALNEDOR.Json.JsonController<OnlineRecordJson> GetOnlineRecordPlayIDOnlyList(string play_id, int platform, int play_order, System.Action<OnlineRecordJson> success = null, System.Action failure = null)
    {
        // Narrows to one play_id, further keyed by platform and play_order.
        return new JALNEDOR.Json.JsonController<OnlineRecordJson>(JALNEDOR.Url.OnlineRecord("GetOnlineRecordPlayIDOnlyList"), success, failure,
        "play_id", play_id,
        "platform", platform,
        "play_order", play_order
        );
    }

    /// <summary>
    /// 任意のIDのオンライン対局結果一覧取得
    /// </summary>
    public static JALNEDOR.Json.JsonController<OnlineRecordJson> GetOnlineRecordListID(int[] id, System.Action<OnlineRecordJson> success = null, System.Action failure = null)
    {
        // Sends an int array of record ids under the single key id.
        return new JALNEDOR.Json.JsonController<OnlineRecordJson>(JALNEDOR.Url.OnlineRecord("GetOnlineRecordListID"), success, failure,
        "id", id
        );
    }


    /// <summary>
    /// 任意のIDの棋譜を取得
    /// </summary>
    public static JALNEDOR.Json.JsonController<HistoryKifuJson> GetHistoryKifuList(int id, System.Action<HistoryKifuJson> success = null, System.Action failure = null)
    {
        // Reads a HistoryKifuJson instead of an OnlineRecordJson, so the reply list is
        // historyKifuList of HistoryKifuDto rows.
        return new JALNEDOR.Json.JsonController<HistoryKifuJson>(JALNEDOR.Url.OnlineRecord("GetHistoryKifuList"), success, failure,
        "id", id
        );
    }
    #endregion
}
/// <summary>
/// オンライン対局記録の送受信先クラス
/// </summary>
[System.Serializable]
public class OnlineRecordDto
{
    /// <summary>
    /// Sets the seven given values and makes both avatar fields empty strings rather than null.
    /// Every other field keeps its default of null or 0.
    /// </summary>
    public OnlineRecordDto(int id, string name, string name_enemy, int play_order, int result, string senkei_id, string insert_datetime) {
        this.id = id;
        this.name = name;
        this.name_enemy = name_enemy;
        this.play_order = play_order;
        this.result = result;
        this.senkei_id = senkei_id;
        avatar = string.Empty;
        avatar_enemy = string.Empty;
        this.insert_datetime = insert_datetime;
    }
    /// <summary>
    /// ID
    /// </summary>
    public int id;
    /// <summary>
    /// No summary is given for active or play_id. play_id is the same key that SendOnlineRecord and
    /// the play_id lookups use.
    /// </summary>
    public int active;
    public string play_id;
    /// <summary>
    /// 自分の管理ID
    /// </summary>
    public string generate_id;
    /// <summary>
    /// 相手の管理ID
    /// </summary>
    public string generate_id_enemy;
    /// <summary>
    /// 自分の名前
    /// </summary>
    public string name;
    /// <summary>
    /// 相手の名前
    /// </summary>
    public string name_enemy;
    /// <summary>
    /// 先手 or 後手
    /// </summary>
    public int play_order;
    /// <summary>
    /// 棋譜
    /// </summary>
    public string kifu;
    /// <summary>
    /// 自分ランキング
    /// </summary>
    public int rank;
    /// <summary>
    /// 相手ランキング
    /// </summary>
    public int rank_enemy;
    /// <summary>
    /// 結果 勝敗 or 引分
    /// </summary>
    public int result;
    /// <summary>
    /// 対局手数
    /// </summary>
    public int play_count;
    /// <summary>
    /// 対局時間（秒）
    /// </summary>
    public int play_time;
    /// <summary>
    /// 自分の戦型
    /// </summary>
    public string senkei_id;
    /// <summary>
    /// 自分のアバター
    /// </summary>
    public string avatar;
    /// <summary>
    /// 相手のアバター
    /// </summary>
    public string avatar_enemy;
    /// <summary>
    /// 登録時のバージョン
    /// </summary>
    public string app_ver;
    /// <summary>
    /// 自分の起動プラットフォーム
    /// </summary>
    public int platform;
    /// <summary>
    /// 敵の起動プラットフォーム
    /// </summary>
    public int platform_enemy;
    /// <summary>
    /// 挿入日
    /// </summary>
    public string insert_date;
    /// <summary>
    /// 挿入日時
    /// </summary>
    public string insert_datetime;
}



/// <summary>
/// 対局記録データの送受信でデータを送るクラス
/// </summary>
[System.Serializable]
public class OnlineRecordJson : JsonBase
{
    /// <summary>
    /// 対局記録リスト
    /// </summary>
    public System.Collections.Generic.List<OnlineRecordDto> onlineRecordList;

    /// <summary>
    /// 送信結果
    /// </summary>
    public int result;

    /// <param name="result"></param>
    public OnlineRecordJson(int result)
    {
        // Only result is set here, and onlineRecordList is left null.
        this.result = result;
    }
}
