using UnityEngine;
using UnityEngine.UI;
using Stores;
using JALNEDOR.Json;

/// <summary>
/// Field names act as JSON keys; renaming one breaks the mapping to the server data.
/// </summary>
[System.Serializable]
public class HistoryKifuDto
{
	/// <summary>
	/// id
	/// </summary>
	public int id;
	/// <summary>
	/// 管理ID
	/// </summary>
	public string generate_id;
	/// <summary>
	/// 棋譜
	/// </summary>
	public string kifu;
	/// <summary>
	/// 級数
	/// </summary>
	public int level;
	/// <summary>
	/// 結果
	/// </summary>
	public int result;
	/// <summary>
	/// 対局手数
	/// </summary>
	public int play_count;
	/// <summary>
	/// 対局時間
	/// </summary>
	public int play_time;
	/// <summary>
	/// 先手 or  後手
	/// </summary>
	public int play_order;
	/// <summary>
	/// ユニーク
	/// </summary>
	public int play_unique;
	/// <summary>
	/// 王手回数
	/// </summary>
	public int oute_count;
	/// <summary>
	/// 待った使用回数（0 or 1）
	/// </summary>
	public int matta_use;
	/// <summary>
	/// 詰み最大値
	/// </summary>
	public int tsumi_max;
	/// <summary>
	/// 詰み情報
	/// </summary>
	public string tsumi_info;
	/// <summary>
	/// vip or not
	/// </summary>
	public int vip;
	/// <summary>
	/// デバッグモード（0 or 1）
	/// </summary>
	public int debug;
	/// <summary>
	/// 任意のint値を入力する場所（整数）
	/// </summary>
	public int sub_int;
	/// <summary>
	/// 任意のSTRING値を入力場所
	/// </summary>
	public string sub_string;
	/// <summary>
	/// アプリバージョン
	/// </summary>
	public string app_ver;
	/// <summary>
	/// 挿入日（日付のみ）
	/// </summary>
	public string insert_date;
	/// <summary>
	/// 挿入日時
	/// </summary>
	public string insert_datetime;
}

/// <summary>
/// 棋譜履歴データの送受信でデータを送るクラス
/// </summary>
[System.Serializable]
public class HistoryKifuJson : JsonBase
{
	/// <summary>
	/// 棋譜履歴リスト
	/// </summary>
	public System.Collections.Generic.List<HistoryKifuDto> historyKifuList;

	/// <summary>
	/// 送信結果
	/// </summary>
	public int result;
	
	/// <param name="result"></param>
	public HistoryKifuJson(int result)
	{
		// Only result is set; historyKifuList stays null until a response fills it.
		this.result = result;
	}
}
