/*
 * Builds JSON requests for ibisha and furibisha tallies. SendIbifuri posts two counts and
 * GetIbifuriList asks for the list, both through JsonController with endpoint names resolved by
 * JALNEDOR.Url.Ibifuri. Replies are read into IbifuriJson, whose ibifuriList holds IbifuriDto
 * rows.
 */
using System.Collections.Generic;
using UnityEngine;
using JALNEDOR.Json;
using UnityEngine.UI;

/// <summary>
/// 居飛車・振り飛車の集計送受信
/// </summary>
public class Ibifuri : MonoBehaviour
{
    #region 関数群
    /// <summary>
    /// 送る処理
    /// </summary>
    public static JALNEDOR.Json.JsonController<IbifuriJson> SendIbifuri(int ibisha, int ibifuri_enemy, System.Action<IbifuriJson> success = null, System.Action failure = null)
    {
        // Arguments after the callbacks alternate key then value, and the second count goes out
        // under the key ibifuri_enemy, not furibisha.
        return new JALNEDOR.Json.JsonController<IbifuriJson>(JALNEDOR.Url.Ibifuri("Send"), success, failure, 
        "ibisha", ibisha
        , "ibifuri_enemy", ibifuri_enemy
        );
    }
    /// <summary>
    /// 一覧取得
    /// </summary>
    public static JALNEDOR.Json.JsonController<IbifuriJson> GetIbifuriList(System.Action<IbifuriJson> success = null, System.Action failure = null)
    {
        // Passes no key/value pairs after the callbacks, so the endpoint name is all this request
        // carries.
        return new JALNEDOR.Json.JsonController<IbifuriJson>(JALNEDOR.Url.Ibifuri("GetIbifuriList"), success, failure);
    }
    #endregion
}

/// <summary>
/// 居飛車・振り飛車データの送受信先クラス
/// </summary>
[System.Serializable]
public class IbifuriDto
{
    /// <summary>
    /// Copies all five values as given, with no checks on the counts or the date strings.
    /// </summary>
    public IbifuriDto(int id, int ibisha, int furibisha, string insert_date, string insert_datetime)
    {
        this.id = id;
        this.ibisha = ibisha;
        this.furibisha = furibisha;
        this.insert_date = insert_date;
        this.insert_datetime = insert_datetime;
    }
    /// <summary>
    /// ID
    /// </summary>
    public int id;
    /// <summary>
    /// 居飛車
    /// </summary>
    public int ibisha;
    /// <summary>
    /// 振り飛車
    /// </summary>
    public int furibisha;
    /// <summary>
    /// 登録日（日付）
    /// </summary>
    public string insert_date;
    /// <summary>
    /// 登録日時
    /// </summary>
    public string insert_datetime;
}

[System.Serializable]
public class IbifuriJson : JsonBase
{
    /// <summary>
    /// Has no result field and no declared constructor, so the implicit parameterless constructor
    /// applies.
    /// </summary>
    public List<IbifuriDto> ibifuriList;
}
