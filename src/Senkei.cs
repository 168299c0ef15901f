/// <summary>
/// 戦型送信API
/// </summary>
/// 

using UnityEngine;
using System.Collections.Generic;
using System;
using JALNEDOR;
using JALNEDOR.Json;

/// <summary>
/// Holds static helpers only. Each builds a JsonController&lt;SenkeiJson&gt; for a Url.Senkei
/// endpoint and passes parameters as a flat array that alternates a name and its value.
/// </summary>
public class Senkei : MonoBehaviour {

    /// <summary>
    /// Sends one game record to the "Send" endpoint. The parameter names match SenkeiDto's fields
    /// one for one, except id and the two insert dates, which appear only in the reply. success and
    /// failure default to null.
    /// </summary>
    public static JsonController<SenkeiJson> SendSenkei(
		string generate_id,
        string generate_id_enemy,
        int rate,
        int rate_enemy,
		string play_id,
		int result,
		int senkei_id_1,
		int senkei_id_2,
		int senkei_id_3,
		int kakoi_id_1,
		int kakoi_id_2,
		int kakoi_id_3,
		int ibifuri,
        int ibifuri_enemy,
        int ibifuri_type,
		Action<SenkeiJson> success = null,
		Action failure = null
    )
    {
        return new JsonController<SenkeiJson>
		(
			Url.Senkei("Send"),
			success,
			failure,
			new object[]
			{
                "generate_id", generate_id,
                "generate_id_enemy", generate_id_enemy,
                "rate", rate,
                "rate_enemy", rate_enemy,
                "play_id", play_id,
				"result", result,
				"senkei_id_1", senkei_id_1,
				"senkei_id_2", senkei_id_2,
				"senkei_id_3", senkei_id_3,
                "kakoi_id_1", kakoi_id_1,
                "kakoi_id_2", kakoi_id_2,
                "kakoi_id_3", kakoi_id_3,
                "ibifuri", ibifuri,
                "ibifuri_enemy", ibifuri_enemy,
                "ibifuri_type", ibifuri_type
            }
		);
    }

	/// <summary>
	/// Queries the "GetSenkeiIdList" endpoint with a single senkei_id parameter.
	/// </summary>
	public static JsonController<SenkeiJson> GetSenkeiIdList(
	int senkei_id,
	Action<SenkeiJson> success = null,
	Action failure = null
)
	{
		return new JsonController<SenkeiJson>
		(
			Url.Senkei("GetSenkeiIdList"),
			success,
			failure,
			new object[]
			{
				"senkei_id", senkei_id
			}
		);
	}

}

/// <summary>
/// The reply shape for both calls: a JsonBase plus a list of rows.
/// </summary>
[Serializable]
public class SenkeiJson : JsonBase
{
	public List<SenkeiDto> senkeiList;
}

/// <summary>
/// One row, with public snake_case fields that line up with the keys used in the requests.
/// </summary>
[Serializable]
public class SenkeiDto
{
    public int id;
    public string generate_id; //先手局面ID
    public string generate_id_enemy; //後手局面ID
    public int rate;//先手レート
    public int rate_enemy;//後手レート
    public string play_id;
    public int result;
    public int senkei_id_1;
	public int senkei_id_2;
	public int senkei_id_3;
	public int kakoi_id_1;
	public int kakoi_id_2;
	public int kakoi_id_3;
	public int ibifuri;
    public int ibifuri_enemy;
    public int ibifuri_type;
    public string insert_date;
    public string insert_datetime;
}
