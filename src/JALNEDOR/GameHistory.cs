/*
 * Builds server requests that log play results, diamond and video use, avatar purchases, online
 * errors, events, tags and user feedback. Each static method creates a JsonController<JsonBase>
 * from an endpoint URL (from Url.GameHistory or Url.FeedBack), optional success and failure
 * callbacks, and a flat argument list read as alternating field name and value. Most requests also
 * attach context read at the moment of the call: SaveData.GenerateId, SaveData.LocalVip, a 1/0
 * debug flag from GameController.DebugMode and Application.version. Every method is void, so a
 * caller that needs the outcome must pass the callbacks.
 */
using JALNEDOR.Json;
using LitJson;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace JALNEDOR
{
    /// <summary>
    /// Sends a feedback comment tagged with the caller-supplied generate_id, type and app_ver,
    /// passing null for both callbacks so nothing reports back to the caller.
    /// </summary>
    public static class FeedBack
    {
        public static void Send(string generate_id, int type, string comment, string app_ver)
        {
            var cont = new JsonController<JsonBase>(Url.FeedBack("Send"), null, null,
                "generate_id", generate_id,
                "type", type,
                "comment", comment,
                "app_ver", app_ver
                );
        }
    }

    /// <summary>
    /// Groups the game-history logging calls with the name tables and numeric ids for diamond
    /// spends and video rewards.
    /// </summary>
    public class GameHistory
    {
        /// <summary>
        /// Entries follow the order of DiamondUseType; because that enum starts at 1, a member's
        /// entry sits at index value minus 1, for example Densho (4) at index 3.
        /// </summary>
        public static string[] DiamondUseTitleArray = new string[]
{
"ヒント",
"詰め解答",
"棋譜拡張",
"電将",
"小判でオンライン",
};
        public enum DiamondUseType
        {
            Hint = 1,
            TsumiAnswer = 2,
            KifuExtend = 3,
            Densho = 4,
            KobanOnline = 5,
        }

        /// <summary>
        /// Laid out like DiamondUseTitleArray against VideoType, so Matta (2) sits at index 1 and
        /// PetitVip (3) at index 2.
        /// </summary>
        public static string[] VideoTitleArray = new string[]
{
"おみくじ",
"待った",
"プチプレミアム",
};

        public enum VideoType
        {
            Omikuji = 1,
            Matta = 2,
            PetitVip = 3,
        }

        /// <summary>
        /// Logs a finished normal game to the InsertGameNormal2 endpoint, sending teai after the
        /// shared context fields.
        /// </summary>
        public static void InsertGameNormal(int level, int result, int play_count, int play_time, int finish_type, int sub_int, string sub_string, int teai, Action<JsonBase> success = null, Action failure = null)
        {
            // The fields after the callbacks are positional pairs, so each new field name must be
            // followed directly by its value.
            var cont = new JsonController<JsonBase>(Url.GameHistory("InsertGameNormal2"), success, failure,
                "generate_id", SaveData.GenerateId,
                "level", level,
                "result", result,
                "play_count", play_count,
                "play_time", play_time,
                "finish_type", finish_type,
                "vip", SaveData.LocalVip,
                "debug", GameController.DebugMode ? 1 : 0,
                "sub_int", sub_int,
                "sub_string", sub_string,
                "app_ver", Application.version,
                "teai", teai
                );
        }
        /// <summary>
        /// Logs a stage attempt identified by difficult and number, with answer and the same shared
        /// fields as InsertGameNormal but no teai.
        /// </summary>
        public static void InsertGameStage(int difficult, int number, int result, int play_count, int play_time, int answer, int sub_int, string sub_string, Action<JsonBase> success = null, Action failure = null)
        {
            var cont = new JsonController<JsonBase>(Url.GameHistory("InsertGameStage"), success, failure,
                "generate_id", SaveData.GenerateId,
                "difficult", difficult,
                "number", number,
                "result", result,
                "play_count", play_count,
                "play_time", play_time,
                "answer", answer,
                "vip", SaveData.LocalVip,
                "debug", GameController.DebugMode ? 1 : 0,
                "sub_int", sub_int,
                "sub_string", sub_string,
                "app_ver", Application.version
                );
        }
        /// <summary>
        /// Sends the kifu string with play_order, play_unique, oute_count, matta_use, tsumi_max and
        /// tsumi_info to InsertKifu2; the other fields match InsertGameNormal, teai included.
        /// </summary>
        public static void InsertKifu(string kifu, int level, int result, int play_count, int play_time, int play_order, int play_unique, int oute_count, int matta_use, int tsumi_max, string tsumi_info, int sub_int, string sub_string, int teai, Action<JsonBase> success = null, Action failure = null)
        {
            var cont = new JsonController<JsonBase>(Url.GameHistory("InsertKifu2"), success, failure,
                "generate_id", SaveData.GenerateId,
                "kifu", kifu,
                "level", level,
                "result", result,
                "play_count", play_count,
                "play_time", play_time,
                "play_order", play_order,
                "play_unique", play_unique,
                "oute_count", oute_count,
                "matta_use", matta_use,
                "tsumi_max", tsumi_max,
                "tsumi_info", tsumi_info,
                "vip", SaveData.LocalVip,
                "debug", GameController.DebugMode ? 1 : 0,
                "sub_int", sub_int,
                "sub_string", sub_string,
                "app_ver", Application.version,
                "teai", teai
                );
        }
        /// <summary>
        /// Logs one diamond use with type_name, type_id, use_num and rest_num, plus level, play
        /// count and the tsume and kifu fields, all sent on every call.
        /// </summary>
        public static void InsertDiamondUse(string type_name, int type_id, int use_num, int rest_num, int play_level, int play_count, int tsume_difficult, int tsume_number, int kifu_use, int kifu_max, int sub_int, string sub_string, Action<JsonBase> success = null, Action failure = null)
        {
            var cont = new JsonController<JsonBase>(Url.GameHistory("InsertDiamondUse"), success, failure,
                "generate_id", SaveData.GenerateId,
                "type_name", type_name,
                "type_id", type_id,
                "use_num", use_num,
                "rest_num", rest_num,
                "play_level", play_level,
                "play_count", play_count,
                "tsume_difficult", tsume_difficult,
                "tsume_number", tsume_number,
                "kifu_use", kifu_use,
                "kifu_max", kifu_max,
                "vip", SaveData.LocalVip,
                "debug", GameController.DebugMode ? 1 : 0,
                "sub_int", sub_int,
                "sub_string", sub_string,
                "app_ver", Application.version
                );
        }
        /// <summary>
        /// Logs a video reward with type_name, type_id, get_type and get_num, plus the current
        /// play_level and play_count.
        /// </summary>
        public static void InsertVideo(string type_name, int type_id, int get_type, int get_num, int play_level, int play_count, int sub_int, string sub_string, Action<JsonBase> success = null, Action failure = null)
        {
            var cont = new JsonController<JsonBase>(Url.GameHistory("InsertVideo"), success, failure,
                "generate_id", SaveData.GenerateId,
                "type_name", type_name,
                "type_id", type_id,
                "get_type", get_type,
                "get_num", get_num,
                "play_level", play_level,
                "play_count", play_count,
                "vip", SaveData.LocalVip,
                "debug", GameController.DebugMode ? 1 : 0,
                "sub_int", sub_int,
                "sub_string", sub_string,
                "app_ver", Application.version
                );
        }
        /// <summary>
        /// Logs an avatar purchase: avatar_id, avatar_name, set_info, price and gold_have, together
        /// with the shared context fields.
        /// </summary>
        public static void InsertAvatarBuy(string generate_id, int type, int avatar_id, string avatar_name, string set_info, int price, int gold_have, int sub_int, string sub_string, Action<JsonBase> success = null, Action failure = null)
        {
            var cont = new JsonController<JsonBase>(Url.GameHistory("InsertAvatarBuy"), success, failure,
                "generate_id", SaveData.GenerateId,
                "type", type,
                "avatar_id", avatar_id,
                "avatar_name", avatar_name,
                "set_info", set_info,
                "price", price,
                "gold_have", gold_have,
                "vip", SaveData.LocalVip,
                "debug", GameController.DebugMode ? 1 : 0,
                "sub_int", sub_int,
                "sub_string", sub_string,
                "app_ver", Application.version
                );
        }
        /// <summary>
        /// Reports an online error against generate_id_enemy and play_id; int1 to int3 and string1
        /// to string3 are passed through unchanged, with string2 and string3 defaulting to empty
        /// strings so shorter calls can omit them.
        /// </summary>
        public static void InsertOnlineError(string generate_id_enemy, string play_id, string name, int type, int int1, int int2, int int3, string string1, string string2 = "", string string3 = "", Action<JsonBase> success = null, Action failure = null)
        {
            var cont = new JsonController<JsonBase>(Url.GameHistory("InsertOnlineError"), success, failure,
                "generate_id", SaveData.GenerateId,
                "generate_id_enemy", generate_id_enemy,
                "play_id", play_id,
                "name", name,
                "type", type,
                "int1", int1,
                "int2", int2,
                "int3", int3,
                "string1", string1,
                "string2", string2,
                "string3", string3,
                "vip", SaveData.LocalVip,
                "debug", GameController.DebugMode ? 1 : 0,
                "app_ver", Application.version
                );
        }
        /// <summary>
        /// Logs an event item grant to InsertUserEvent2; unlike most calls it also sends
        /// SaveData.UserName and has no sub_int or sub_string fields.
        /// </summary>
        public static void InsertUserEvent(int event_id, int event_sub_id, int event_sub_count, int item_id, int item_num, string item_name, Action<JsonBase> success = null, Action failure = null)
        {
            var cont = new JsonController<JsonBase>(Url.GameHistory("InsertUserEvent2"), success, failure,
                "generate_id", SaveData.GenerateId,
                "event_id", event_id,
                "event_sub_id", event_sub_id,
                "event_sub_count", event_sub_count,
                "item_id", item_id,
                "item_num", item_num,
                "item_name", item_name,
                "vip", SaveData.LocalVip,
                "debug", GameController.DebugMode ? 1 : 0,
                "app_ver", Application.version,
                "user_name", SaveData.UserName
                );
        }
        /// <summary>
        /// Both generate ids come from the caller here rather than from SaveData, SaveData.UserName
        /// is added, and other1 and other2 are always sent as 0.
        /// </summary>
        public static void InsertDenshoUseHistory(string room_id, string play_id, string generate_id, string generate_id_enemy, int use_type, int use_num, int rank, int rate, int play_count, int play_time, Action<JsonBase> success = null, Action failure = null)
        {
            var cont = new JsonController<JsonBase>(Url.GameHistory("InsertDenshoUseHistory"), success, failure,
                "room_id", room_id,
                "play_id", play_id,
                "generate_id", generate_id,
                "generate_id_enemy", generate_id_enemy,
                "user_name", SaveData.UserName,
                "use_type", use_type,
                "use_num", use_num,
                "rank", rank,
                "rate", rate,
                "play_count", play_count,
                "play_time", play_time,
                "vip", SaveData.LocalVip,
                "debug", GameController.DebugMode ? 1 : 0,
                "other1", 0,
                "other2", 0,
                "app_ver", Application.version
                );
        }
        /// <summary>
        /// Sends only tag_id and play_id beyond the shared generate_id, vip, debug and app_ver
        /// fields.
        /// </summary>
        public static void InsertTagHistory(int tag_id, string play_id, Action<JsonBase> success = null, Action failure = null)
        {
            var cont = new JsonController<JsonBase>(Url.GameHistory("InsertTagHistory"), success, failure,
                "generate_id", SaveData.GenerateId,
                "tag_id", tag_id,
                "play_id", play_id,
                "vip", SaveData.LocalVip,
                "debug", GameController.DebugMode ? 1 : 0,
                "app_ver", Application.version
                );
        }

        /// <summary>
        /// Logs a daily tsume attempt with moves and end_type plus play_count, play_time and the
        /// shared context fields.
        /// </summary>
        public static void InsertDailyTsume(int moves, int end_type, int play_count, int play_time, int sub_int, string sub_string, Action<JsonBase> success = null, Action failure = null)
        {
            var cont = new JsonController<JsonBase>(Url.GameHistory("InsertDailyTsume"), success, failure,
                "generate_id", SaveData.GenerateId,
                "moves", moves,
                "end_type", end_type,
                "play_count", play_count,
                "play_time", play_time,
                "vip", SaveData.LocalVip,
                "debug", GameController.DebugMode ? 1 : 0,
                "sub_int", sub_int,
                "sub_string", sub_string,
                "app_ver", Application.version
                );
        }
    }
}
