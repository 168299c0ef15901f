/*
 * Client wrappers for the stage win rate, take-over user and tips server endpoints. Each method
 * builds a JsonController with an address from a Url helper, the success and failure callbacks,
 * and then request parameters given as alternating name and value. The serializable DTO and Json
 * classes give the shapes that the typed controllers hand back to the success callbacks.
 */
using JALNEDOR.Json;
using System;
using System.Collections.Generic;

namespace JALNEDOR
{
    /// <summary>
    /// ステージの勝率
    /// </summary>
    public class StageWinRate
    {
        /// <summary>
        /// Returns the controller so the caller can keep it; the success callback receives a
        /// StageWinRateJson holding stageWinRateList.
        /// </summary>
        public JsonController<StageWinRateJson> GetStageWinRate(int stageNum, string tblName, Action<StageWinRateJson> success, Action failure)
        {
            // Parameters after the callbacks pair up as name then value, so an odd count or a
            // swapped order would misalign them.
            return new JsonController<StageWinRateJson>(Url.StageWinRate("GetStageWinRate")
                , success
                , failure
                ,
                "stageNum", stageNum,
                "tblName", tblName);
        }

        /// <summary>
        /// Returns nothing and both callbacks default to null, so callers can send an update
        /// without handling the reply.
        /// </summary>
        public void UpdateStageWinRate(int te, string tblName, int stageNumber, int lose, Action<JsonBase> success = null, System.Action failure = null)
        {
            new JsonController<JsonBase>(Url.StageWinRate("UpdateStageWinRate")
                , success
                , failure
                ,
                "te", te,
                "tblName", tblName,
                "stageNumber", stageNumber,
                "lose", lose);
        }
    }

    [Serializable]
    public class StageWinRateDto
    {
        public int id;
        public int te;
        public int number;
        public int int01;
        public int int02;
    }

    [Serializable]
    public class StageWinRateJson : JsonBase
    {
        public List<StageWinRateDto> stageWinRateList;
    }

    /// <summary>
    /// 引き継ぎユーザー.
    /// </summary>
    public class TakeOverUser
    {

        /// <summary>
        /// 引き継ぎユーザーを入れる
        /// </summary>
        /// <param name="success"></param>
        /// <param name="failure"></param>
        public static void InsertTakeOverUser(Action<JsonBase> success = null, Action failure = null)
        {
            // Sends the generated user ID, the system language enum, the app version and the
            // device model; the ID key uses a different spelling style from the other keys and
            // must match what the endpoint expects.
            new JsonController<JsonBase>(
                Url.TakeOverUser("InsertTakeOverUser")
                , success
                , failure
                , "generate_id", MainManager.User.GenerateId,
                "language", UnityEngine.Application.systemLanguage,
                "appVer", UnityEngine.Application.version,
                "model", UnityEngine.SystemInfo.deviceModel);
        }
    }

    public class Tips
    {
        public JsonController<TipsJson> GetTips(Action<TipsJson> success, Action failure)
        {
            // Sends no parameters; the response's TipsList holds the tip records.
            return new JsonController<TipsJson>(Url.Tips("GetTips"), success, failure);
        }
    }

    [Serializable]
    public class TipsDto
    {
        public int id;
        public int active;
        public int target;
        public string title;
        public string message;
        public string time_count;
    }

    [Serializable]
    public class TipsJson : JsonBase
    {
        public List<TipsDto> TipsList;
    }
}
