using System;
using JALNEDOR.Json;
using UnityEngine;

namespace JALNEDOR
{
    /// <summary>
    /// ランキング送受信
    /// </summary>
    public static class Ranking
    {
        /// <summary>
        /// ランキング情報の取得
        /// </summary>
        /// <param name="dateTime">日付</param>
        /// <param name="getType">0：月別　1：日別</param>
        /// <param name="success"></param>
        /// <param name="failure"></param>
        /// <returns></returns>
        public static JsonController<RankingJson> GetRankingList(DateTime dateTime, int getType, Action<RankingJson> success = null, Action failure = null)
        {
            // The dateTime and getType values are passed through as request parameters; getType
            // follows the doc comment, 0 for monthly and 1 for daily.
            return new JsonController<RankingJson>(Url.Ranking("GetRankingList"), success, failure, "dateTime", dateTime, "getType", getType);
        }
        /// <summary>
        /// ランキング情報の送信
        /// </summary>
        /// <param name="success"></param>
        /// <param name="failure"></param>
        /// <returns></returns>
		public static JsonController<RankingJson> InsertRankingList(Action<RankingJson> success = null, Action failure = null)
        {
            // Every field comes from SaveData at call time, so the request carries whatever score
            // and name are saved when this runs, not when the result arrives.
            return new JsonController<RankingJson>(Url.Ranking("InsertRankingList2"), success, failure, 
                "generate_id", SaveData.GenerateId
                , "user_name", SaveData.UserName
                , "score", SaveData.OnlineRankingMonthlyScore
                , "score_daily", SaveData.OnlineRankingDailyScore
				, "country", Application.systemLanguage
            );
        }
        /// <summary>
        /// 名前の変更
        /// </summary>
        /// <param name="success"></param>
        /// <param name="failure"></param>
        /// <returns></returns>
		public static JsonController<RankingJson> UpDateRankingNameList(Action<RankingJson> success = null, Action failure = null)
        {
            // The new name is read from SaveData, so SaveData.UserName must already hold it before
            // this is called.
            return new JsonController<RankingJson>(Url.Ranking("UpDateRankingNameList"), success, failure, 
                "generate_id", SaveData.GenerateId
                , "userName", SaveData.UserName);
        }
        /// <summary>
        /// GenerateIDからユーザープロフィールを取得
        /// </summary>
        /// <param name="generate_id"></param>
        /// <param name="success"></param>
        /// <param name="failure"></param>
        /// <returns></returns>
        public static JsonController<RankingCustomUserJson> GetUserProfileList(string generate_id, Action<RankingCustomUserJson> success = null, Action failure = null){
            // Only the generate_id is sent; the reply fills userList, which may be null or empty
            // when nothing matches.
            return new JsonController<RankingCustomUserJson>(Url.Ranking("GetUserProfileList"), success, failure, "generate_id", generate_id);
        }
        /// <summary>
        /// ランダムなユーザーアイコンプロフィールリストの取得
        /// </summary>
        /// <param name="ignore_string1"></param>
        /// <param name="ignore_string2"></param>
        /// <param name="success"></param>
        /// <param name="failure"></param>
        /// <returns></returns>
        public static JsonController<RankingCustomUserJson> GetUserIconProfileListRandom(string ignore_string1, string ignore_string2, Action<RankingCustomUserJson> success = null, Action failure = null){
            // The two strings are passed through unchanged as request parameters; this method
            // gives them no meaning.
            return new JsonController<RankingCustomUserJson>(Url.Ranking("GetUserIconProfileListRandom"), success, failure,
            "ignore_string1", ignore_string1, "ignore_string2", ignore_string2);
        }
        /// <summary>
        /// 新規登録ユーザーアイコンプロフィールリストの取得
        /// </summary>
        /// <param name="ignore_string1"></param>
        /// <param name="ignore_string2"></param>
        /// <param name="success"></param>
        /// <param name="failure"></param>
        /// <returns></returns>
        public static JsonController<RankingCustomUserJson> GetUserIconProfileListLatest(string ignore_string1, string ignore_string2, Action<RankingCustomUserJson> success = null, Action failure = null){
            // Same parameters as the random list call; only the endpoint differs.
            return new JsonController<RankingCustomUserJson>(Url.Ranking("GetUserIconProfileListLatest"), success, failure,
            "ignore_string1", ignore_string1, "ignore_string2", ignore_string2);
        }
    }

    /// <summary>
    /// ユーザープロフィールリスト受信用
    /// </summary>
    [Serializable]
    public class RankingCustomUserJson : JsonBase
    {
        /// <summary>
        /// This stays null if the response has no userList field, so callers check it before
        /// indexing.
        /// </summary>
        public System.Collections.Generic.List<RankingCustomUserDto> userList;

        /// <param name="userList"></param>
        public RankingCustomUserJson(System.Collections.Generic.List<RankingCustomUserDto> userList)
        {
            this.userList = userList;
        }
    }
    /// <summary>
    /// Field names must match the server's JSON keys exactly, because the serializer maps by name.
    /// </summary>
    [Serializable]
    public class RankingCustomUserDto
    {
        public int id;					//ID
        public string generate_id;		//管理用ID
        public string name;				//ユーザー名
        public int rank;				//ランキング
        public int rate;				//レート
        public int count_all;			//全対戦数
        public int count_win;			//勝利回数
        public int win_consective;		//連勝回数
        public int tactics;				//伝将
        public string log_battle;		//戦績
        public string icon;				//アイコン、プロフィール

        /// <summary>
        /// A parameterless constructor lets the serializer create instances while reading the list.
        /// </summary>
        public RankingCustomUserDto() { }
    }

    /// <summary>
    /// ランキングデータの送受信でデータを送るクラス
    /// </summary>
    [Serializable]
    public class RankingJson : JsonBase
    {
		/// <summary>
		/// ランキングリスト
		/// </summary>
		public System.Collections.Generic.List<RankingDto> rankingList;

        /// <summary>
        /// 送信結果
        /// </summary>
        public int result;

        /// <param name="result"></param>
        public RankingJson(int result)
        {
            // Only result is set here; rankingList stays null until it is filled from a response.
            this.result = result;
        }
    }

    /// <summary>
    /// ランキングデータの送受信先クラス
    /// </summary>
    [Serializable]
	public class RankingDto 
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
        /// 月間スコア
        /// </summary>
        public int score;
        /// <summary>
        /// 日別スコア
        /// </summary>
        public int score_daily;
        /// <summary>
        /// 挿入日時（日付）
        /// </summary>
        public string insert_date;
        /// <summary>
        /// 挿入日時
        /// </summary>
        public string insert_datetime;
        /// <summary>
        /// 更新日時（日付）
        /// </summary>
        public string update_date;
        /// <summary>
        /// 更新日時
        /// </summary>
        public string update_datetime;
        /// <summary>
        /// 月のスコア
        /// </summary>
        public int score_month;
        /// <summary>
        /// 国
        /// </summary>
        public string country;

        /// <summary>
        /// A parameterless constructor lets the serializer create list entries.
        /// </summary>
        public RankingDto() { }
	}
}
