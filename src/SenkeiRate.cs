/*
 * Builds JsonController<SenkeiRateJson> requests for two Url.SenkeiRate endpoints and defines
 * their reply types. "Send" takes sendSenkeiData with a win value, and "GetSenkeiRateList" takes a
 * day value. Both pass parameters as alternating name and value pairs.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using JALNEDOR;
using JALNEDOR.Json;

public class SenkeiRate : MonoBehaviour {
	/// <summary>
	/// sendSenkeiData goes through as a single string, so the caller encodes any structure inside
	/// it.
	/// </summary>
	public static JsonController<SenkeiRateJson> SendSenkeiRate(
	string sendSenkeiData,
	int win,
	Action<SenkeiRateJson> success = null,
	Action failure = null
)
	{
		return new JsonController<SenkeiRateJson>
		(
			Url.SenkeiRate("Send"),
			success,
			failure,
			new object[]
			{
				"sendSenkeiData", sendSenkeiData,
				"win", win
			}
		);
	}

	public static JsonController<SenkeiRateJson> GetSenkeiRateList(
	int day,
	Action<SenkeiRateJson> success = null,
	Action failure = null
)
	{
		return new JsonController<SenkeiRateJson>
		(
			Url.SenkeiRate("GetSenkeiRateList"),
			success,
			failure,
			new object[]
			{
				"day", day
			}
		);
	}

}

[Serializable]
public class SenkeiRateJson : JsonBase
{
	public List<SenkeiRateDto> senkeiRateList;
}

[Serializable]
public class SenkeiRateDto
{
    public int id;
    public int senkei_id;
    public int count;
    public int win;
    public string insert_date;
    public string insert_datetime;

    /// <summary>
    /// Sets every field from its matching argument.
    /// </summary>
    public SenkeiRateDto(int id, int senkei_id, int count, int win, string insert_date, string insert_datetime)
    {
        this.id = id;
        this.senkei_id = senkei_id;
        this.count = count;
        this.win = win;
        this.insert_date = insert_date;
        this.insert_datetime = insert_datetime;
    }
}
