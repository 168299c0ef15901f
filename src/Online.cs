/*
 * Sends and reads a player's online profile. GetOnline asks by generate_id. UpdateOnline posts
 * profile and stat values along with the app version, the system language and three SaveData
 * balances. UpdateAll fills UpdateOnline entirely from SaveData and the debug flag, and
 * UpdateVipBonusGetDatetime posts one timestamp. OnlineDto carries one profile row, and its
 * UserInit copies local SaveData into an existing row. OnlineJson wraps the list of rows a reply
 * holds.
 */
using JALNEDOR.Json;
using UnityEngine;

/// <summary>
/// オンライン情報取得・更新
/// </summary>
public class Online : MonoBehaviour
{
    #region 関数群
    /// <summary>
    /// 取得
    /// </summary>
    public JALNEDOR.Json.JsonController<OnlineJson> GetOnline(string generate_id, System.Action<OnlineJson> success, System.Action failure)
    {
        // Only generate_id is sent, and success and failure have no defaults here, unlike the
        // other methods in this class.
        return new JALNEDOR.Json.JsonController<OnlineJson>(JALNEDOR.Url.Online("GetOnline"), success, failure, 
        "generate_id", generate_id);
    }
    /// <summary>
    /// 更新
    /// </summary>
    public JALNEDOR.Json.JsonController<OnlineJson> UpdateOnline(string name, int rank, int rate, int count_all, int count_win, int win_consective, int tactics, string log_battle, string icon, string information, int vip, int debug, System.Action<OnlineJson> success = null, System.Action failure = null)
    {
        // The generate_id sent is always SaveData.GenerateId rather than a parameter, so this
        // updates the local player only. koban, douka and densho are filled from SaveData.Diamond,
        // SaveData.Sakin and SaveData.Densho, none of which are parameters.
        return new JALNEDOR.Json.JsonController<OnlineJson>(JALNEDOR.Url.Online("UpdateOnline2"), success, failure,
        "generate_id", SaveData.GenerateId
        , "name", name
        , "language", Application.systemLanguage.ToString()
        , "app_ver", Application.version
        , "rank", rank
        , "rate", rate
        , "count_all", count_all
        , "count_win", count_win
        , "win_consective", win_consective
        , "tactics", tactics
        , "log_battle", log_battle
        , "icon", icon
        , "information", information
        , "vip", vip
		, "debug", debug
        , "koban", SaveData.Diamond
        , "douka", SaveData.Sakin
        , "densho", SaveData.Densho
        );
    }

    /// <summary>
    /// 保存データでオンライン情報を更新
    /// </summary>
    public static void UpdateAll()
    {
        // UpdateOnline is an instance method, so an Online object is made here just to call it,
        // and nothing is kept from it afterwards.
        Online online = new Online();
        // Both callbacks are null, so this call reports neither success nor failure. debug becomes
        // 1 when GameController.DebugMode is true and 0 otherwise.
        online.UpdateOnline(
            SaveData.UserName
            , SaveData.OnlineRank
            , SaveData.OnlineRate
            , SaveData.OnlineCountAll
            , SaveData.OnlineCountWin
            , SaveData.OnlineWinConsective
            , SaveData.OnlineTactics
            , SaveData.OnlineBattleLog
            , SaveData.OnlineIcon
            , SaveData.OnlineInformation
            , SaveData.LocalVip
            , GameController.DebugMode ? 1 : 0
            , null, null);
    }
    /// <summary>
    /// VIPボーナス受取日時の更新
    /// </summary>
    public JALNEDOR.Json.JsonController<OnlineJson> UpdateVipBonusGetDatetime(System.DateTime vip_bonus_get_datetime, System.Action<OnlineJson> success = null, System.Action failure = null)
    {
        // The DateTime is handed to JsonController as it is, so its text form is decided by that
        // class.
        return new JALNEDOR.Json.JsonController<OnlineJson>(JALNEDOR.Url.Online("UpdateVipBonusGetDatetime"), success, failure,
            "generate_id", SaveData.GenerateId
            , "vip_bonus_get_datetime", vip_bonus_get_datetime
            );
    }
    #endregion
}

/// <summary>
/// オンラインデータの送受信先クラス
/// </summary>
[System.Serializable]
public class OnlineDto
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
    public string name;
    /// <summary>
    /// 登録時の言語
    /// </summary>
    public string language;
    /// <summary>
    /// アプリバージョン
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
    /// <summary>
    /// vipボーナス受取日時
    /// </summary>
    public string vip_bonus_get_datetime;
    /// <summary>
    /// ダイアモンド所持数
    /// </summary>
    public int koban;
    /// <summary>
    /// 砂金所持数
    /// </summary>
    public int douka;

    /// <summary>
    /// ユーザー情報を上書きする
    /// </summary>
    public void UserInit(){
        // od is only another name for this, so every assignment below changes this object in
        // place.
        OnlineDto od = this;
        od.name = SaveData.UserName;
        od.rank = SaveData.OnlineRank;
        od.rate = SaveData.OnlineRate;
        od.count_all = SaveData.OnlineCountAll;
        od.count_win = SaveData.OnlineCountWin;
        od.win_consective = SaveData.OnlineWinConsective;
        od.log_battle = SaveData.OnlineBattleLog;
        od.icon = SaveData.OnlineIcon;
        // language and app_ver come from the running app, not from SaveData.
        od.language = Application.systemLanguage.ToString();
        od.koban = SaveData.Diamond;
        od.douka = SaveData.Sakin;
        od.app_ver = UnityEngine.Application.version;
        // tactics is taken from SaveData.SenkeiBest. id, generate_id, information, vip, debug and
        // vip_bonus_get_datetime are left as they were.
        od.tactics = SaveData.SenkeiBest;
    }
}

/// <summary>
/// オンラインデータの送受信でデータを送るクラス
/// </summary>
[System.Serializable]
public class OnlineJson : JsonBase
{
    public System.Collections.Generic.List<OnlineDto> onlineList;
}
