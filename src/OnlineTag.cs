/*
 * Builds JSON requests for tags attached to game records: inserting one, reading them by record,
 * by owner, by play or all at once, and sending edit, like, report and delete updates. Each method
 * passes an endpoint name to JALNEDOR.Url.OnlineTag and its arguments as alternating key/value
 * pairs to JsonController, with optional success and failure callbacks. Replies are OnlineTagJson,
 * except the owner like list, which reads OnlineTagLikeJson.
 */
using UnityEngine;
using JALNEDOR.Json;

/// <summary>
/// 対局記録に付けるタグの送受信
/// </summary>
public class OnlineTag : MonoBehaviour
{
    #region 関数群
    /// <summary>
    /// タグ登録
    /// </summary>
    public static JALNEDOR.Json.JsonController<OnlineTagJson> InsertOnlineTag(int platform, int order_id, string play_id, string owner_id, int owner_rank, string name, int player1_rank, int player2_rank, string player1_name, string player2_name, int tag_trun, string tag_process, string tag_comment, System.Action<OnlineTagJson> success = null, System.Action failure = null)
    {
        // Besides the thirteen given values, this adds vip, debug and app_ver from
        // SaveData.LocalVip, GameController.DebugMode (1 or 0) and Application.version. tag_trun
        // is sent under that exact key.
        return new JALNEDOR.Json.JsonController<OnlineTagJson>(JALNEDOR.Url.OnlineTag("InsertOnlineTag"), success, failure,
        "platform", platform
        , "order_id", order_id
        , "play_id", play_id
        , "owner_id", owner_id
        , "owner_rank", owner_rank
        , "name", name
        , "player1_rank", player1_rank
        , "player2_rank", player2_rank
        , "player1_name", player1_name
        , "player2_name", player2_name
        , "tag_trun", tag_trun
        , "tag_process", tag_process
        , "tag_comment", tag_comment
        , "vip", SaveData.LocalVip
        , "debug", GameController.DebugMode ? 1 : 0
        , "app_ver", Application.version
        );
    }
    /// <summary>
    /// タグ取得
    /// </summary>
    public static JALNEDOR.Json.JsonController<OnlineTagJson> GetOnlineTagList(int id, string ng_id, System.Action<OnlineTagJson> success = null, System.Action failure = null)
    {
        // ng_id goes with this read and with the all-tags read. The owner and play lists send only
        // owner_id or play_id.
        return new JALNEDOR.Json.JsonController<OnlineTagJson>(JALNEDOR.Url.OnlineTag("GetOnlineTagList"), success, failure, 
        "id", id
        , "ng_id", ng_id
        );
    }

    /// <summary>
    /// 全タグ取得
    /// </summary>
	public static JALNEDOR.Json.JsonController<OnlineTagJson> GetOnlineTagAllList(string ng_id, System.Action<OnlineTagJson> success = null, System.Action failure = null)
	{
		// Uses the same ng_id key as GetOnlineTagList but sends no record id, so only ng_id shapes
		// the request.
		return new JALNEDOR.Json.JsonController<OnlineTagJson>(JALNEDOR.Url.OnlineTag("GetOnlineTagAllList"), success, failure, 
		"ng_id", ng_id
        );
	}

	/// <summary>
	/// 自分がタグ作ったの一覧取得
	/// </summary>
	public static JALNEDOR.Json.JsonController<OnlineTagJson> GetOnlineTagOwnerList(string owner_id, System.Action<OnlineTagJson> success = null, System.Action failure = null)
	{
		// Lists tags by owner_id alone, and ng_id is not sent.
		return new JALNEDOR.Json.JsonController<OnlineTagJson>(JALNEDOR.Url.OnlineTag("GetOnlineTagOwnerList"), success, failure, 
		"owner_id", owner_id
        );
	}

	/// <summary>
	/// 自分がタグ作ったの一覧取得（いいねカウント用
	/// </summary>
	public static JALNEDOR.Json.JsonController<OnlineTagLikeJson> GetOnlineTagOwnerLikeList(string owner_id, System.Action<OnlineTagLikeJson> success = null, System.Action failure = null)
	{
		// Sends the same owner_id request as GetOnlineTagOwnerList, but the reply is read as
		// OnlineTagLikeJson rather than OnlineTagJson.
		return new JALNEDOR.Json.JsonController<OnlineTagLikeJson>(JALNEDOR.Url.OnlineTag("GetOnlineTagOwnerLikeList"), success, failure, 
		"owner_id", owner_id
        );
	}

	/// <summary>
	/// 対局のタグ一覧取得
	/// </summary>
	public static JALNEDOR.Json.JsonController<OnlineTagJson> GetOnlineTagPlayList(string play_id, System.Action<OnlineTagJson> success = null, System.Action failure = null)
	{
		// Lists tags for one play_id only.
		return new JALNEDOR.Json.JsonController<OnlineTagJson>(JALNEDOR.Url.OnlineTag("GetOnlineTagPlayList"), success, failure, 
		"play_id", play_id
        );
	}

	/// <summary>
	/// 自分のタグ更新
	/// </summary>
	public static JALNEDOR.Json.JsonController<OnlineTagJson> UpdateOnlineTagOwner(int id, string play_id, string name, int tag_trun, string tag_process, string tag_comment, System.Action<OnlineTagJson> success = null, System.Action failure = null)
	{
		// No owner_id is sent, so the tag is picked by id and play_id alone. Owner rank and player
		// names and ranks set at insert are not resent.
		return new JALNEDOR.Json.JsonController<OnlineTagJson>(JALNEDOR.Url.OnlineTag("UpdateOnlineTagOwner"), success, failure, 
		"id", id
		, "play_id", play_id
		, "name", name
		, "tag_trun", tag_trun
		, "tag_process", tag_process
		, "tag_comment", tag_comment
        );
	}


	/// <summary>
	/// いいね更新
	/// </summary>
	public static JALNEDOR.Json.JsonController<OnlineTagJson> UpdateOnlineTagLikeUP(int id, string play_id, System.Action<OnlineTagJson> success = null, System.Action failure = null)
	{
		// Only id and play_id are sent, the same pair used by UpdateOnlineTagNG and
		// UpdateOnlineTagDelete, so the endpoint name alone tells these updates apart.
		return new JALNEDOR.Json.JsonController<OnlineTagJson>(JALNEDOR.Url.OnlineTag("UpdateOnlineTagLikeUP"), success, failure, 
		"id", id
		, "play_id", play_id
        );
	}

	/// <summary>
	/// いいね更新
	/// </summary>
	public static JALNEDOR.Json.JsonController<OnlineTagJson> UpdateOnlineTagLikeGET(string owner_id, System.Action<OnlineTagJson> success = null, System.Action failure = null)
	{
		// Keyed by owner_id instead of a tag id, unlike the other update calls.
		return new JALNEDOR.Json.JsonController<OnlineTagJson>(JALNEDOR.Url.OnlineTag("UpdateOnlineTagLikeGET"), success, failure, 
		"owner_id", owner_id
        );
	}

	/// <summary>
	/// 不適切なタグの報告
	/// </summary>
	public static JALNEDOR.Json.JsonController<OnlineTagJson> UpdateOnlineTagNG(int id, string play_id, System.Action<OnlineTagJson> success = null, System.Action failure = null)
	{
		return new JALNEDOR.Json.JsonController<OnlineTagJson>(JALNEDOR.Url.OnlineTag("UpdateOnlineTagNG"), success, failure, 
		"id", id
		, "play_id", play_id
        );
	}

	/// <summary>
	/// 削除
	/// </summary>
	public static JALNEDOR.Json.JsonController<OnlineTagJson> UpdateOnlineTagDelete(int id, string play_id, System.Action<OnlineTagJson> success = null, System.Action failure = null)
	{
		// Deletion goes through an endpoint named as an update and sends the same id and play_id
		// pair as the like and NG calls.
		return new JALNEDOR.Json.JsonController<OnlineTagJson>(JALNEDOR.Url.OnlineTag("UpdateOnlineTagDelete"), success, failure, 
		"id", id
		, "play_id", play_id
        );
	}
    #endregion
}
