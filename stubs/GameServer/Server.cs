// Stand-in for the app's server: answers every endpoint the game reaches through JALNEDOR.Url,
// keeps what is sent in memory and in a JSON data file, and answers the lists from it. It decides
// nothing a game server would not (no game rules).
//
// Protocol: POST form fields (application/x-www-form-urlencoded, UTF-8; a JSON object body and
// GET query strings are read too) to base + "/Segment/Name". Arrays arrive comma-joined, DateTime
// as "yyyy-MM-dd HH:mm:ss", enums by name. The answer is 200 with a JSON object whose keys are the
// public fields of the reply class the caller parses, plus "serverDateTime" ("yyyy-MM-ddTHH:mm:ss",
// the server's now) on every reply. Unknown endpoint: 404. Lists hold rows with the DTO's field
// names; every stored row has id (1, 2, ... per table), insert_date ("yyyy-MM-dd") and
// insert_datetime ("yyyy-MM-ddTHH:mm:ss"). Pages are 30 rows, page 0 first, newest first.
//
// Endpoints (request fields -> reply keys):
//   Online/GetOnline (generate_id) -> onlineList
//   Online/UpdateOnline2 (OnlineDto fields, koban, douka, densho) -> onlineList (kept per generate_id)
//   Online/UpdateVipBonusGetDatetime (generate_id, vip_bonus_get_datetime) -> onlineList
//   OnlinePlay/Send2, OnlineKifu/Send3 (as sent) -> {}
//   OnlineRecord/Send (as sent) -> result
//   OnlineRecord/GetOnlineRecordListDays (generate_id, platform, days, page),
//     GetOnlineRecordListGenerateIDHst (generateIdHst "id_platform,...", days, page),
//     GetOnlineRecordKifuListAddPlatform (id, platform), GetOnlineRecordAllKifuList (generate_id,
//     platform), GetOnlineRecordPlayIdList (play_id_list, senkei_id, page; one row a play_id),
//     GetOnlineRecordListMatchName (name, page), GetOnlineRecordPlayIDOnlyList (play_id, platform,
//     play_order), GetOnlineRecordListID (id "1,2,...") -> onlineRecordList, result
//   OnlineRecord/GetHistoryKifuList (id of a GameHistory/InsertKifu2 row) -> historyKifuList, result
//   OnlineTag/InsertOnlineTag (as sent) -> onlineTagList [the new tag]
//   OnlineTag/GetOnlineTagList (id, ng_id), GetOnlineTagAllList (ng_id "id_id_..."),
//     GetOnlineTagOwnerList (owner_id), GetOnlineTagOwnerLikeList (owner_id), GetOnlineTagPlayList
//     (play_id) -> onlineTagList (deleted tags and ng_id ones left out; tags keep like_count,
//     like_get, ng_count, delete_flag, update_datetime)
//   OnlineTag/UpdateOnlineTagOwner (id, play_id, name, tag_trun, tag_process, tag_comment),
//     UpdateOnlineTagLikeUP (id, play_id: like_count + 1), UpdateOnlineTagNG (id, play_id:
//     ng_count + 1), UpdateOnlineTagDelete (id, play_id: delete_flag 1) -> onlineTagList [the tag]
//   OnlineTag/UpdateOnlineTagLikeGET (owner_id) -> onlineTagList (owner's tags as they were; then
//     like_get = like_count, the likes collected)
//   Senkei/Send (as sent) -> senkeiList; Senkei/GetSenkeiIdList (senkei_id: rows with it among
//     senkei_id_1..3, kakoi_id_1..3) -> senkeiList
//   SenkeiRate/Send (sendSenkeiData "id,id,...", win 1/0: per opening and day, count + 1, win + win)
//     -> {}; SenkeiRate/GetSenkeiRateList (day: sums of the last `day` days) -> senkeiRateList
//   Ibifuri/Send (ibisha, ibifuri_enemy) -> {}; Ibifuri/GetIbifuriList -> ibifuriList [one row:
//     the 0 (ibisha) and 1 (furibisha) values of Ibifuri/Send and of Senkei/Send ibifuri,
//     ibifuri_enemy]
//   Ranking/InsertRankingList2 (generate_id, user_name, score, score_daily, country: one row a
//     user a day), UpDateRankingNameList (generate_id, userName) -> result
//   Ranking/GetRankingList (dateTime, getType 0 month / 1 day) -> rankingList (top 100), result
//   Ranking/GetUserProfileList (generate_id), GetUserIconProfileListRandom, ...Latest
//     (ignore_string1, ignore_string2: icons left out) -> userList (from Online/UpdateOnline2)
//   GameHistory/InsertGameNormal2, InsertGameStage, InsertKifu2, InsertDiamondUse, InsertVideo,
//     InsertAvatarBuy, InsertOnlineError, InsertUserEvent2, InsertDenshoUseHistory,
//     InsertTagHistory, InsertDailyTsume; FeedBack/Send; TakeOverUser/InsertTakeOverUser -> {}
//   UserEventMaster/GetUserEventMaster -> userEventMasterList; UserEventMaster/GetUserEventHistory
//     (generate_id, event_id: the InsertUserEvent2 rows of the event) -> userEventHistoryList
//   OnlineUnlimitedMaster/GetOnlineUnlimitedMaster -> list; Tips/GetTips -> TipsList
//   StageWinRate/GetStageWinRate (stageNum, tblName) -> stageWinRateList; StageWinRate/
//     UpdateStageWinRate (te, tblName, stageNumber, lose: int01 + 1, int02 + lose) -> {}
//
// Endpoints of the classes still missing in src (the client classes are written to these):
//   User/Register () -> user {generateId} (a new id, 32 hex digits)
//   User/Login (generate_id) -> user {generateId}, result 0; an unknown id: user null, result 1
//   Referrer/SendReferrerTypeUser (generate_id) -> {}
//   General/GetGeneralList () -> generalList [{id, int1..int4, string1..string4}], read from the
//     settings file (general.json beside the binary, or --general FILE) on each request
//   Present/GetPresentList (generate_id) -> presentList [{id, itemId, count, description, start
//     "yyyy-MM-dd HH:mm:ss"}]: the presents for this user (generate_id "" = every user) whose start
//     has come and that were not listed to this user before; listing hands them over, so they move
//     to the history
//   Present/GetPresentHistoryList (generate_id) -> presentList, start = when it was handed over
//   Incentive/GetDefaultIncentive () -> incentive {id, title, message, textOk, textNg,
//     incentiveType, incentiveVolume, url ...} (the first seeded row) or null
//   Takeover/* (save-data transfer) reply result, savedata_var (-1 = usable) and, where given,
//     takeover {uid, name, generate_id, data, savedata_ver, insert_datetime, update_datetime}.
//     result: 0 ok, 1 the ID (name) is taken, 2 unknown ID or wrong password.
//     CheckName (name) -> result 1 if taken, else 0
//     CheckPassword (uid, password) -> result 0 if it is that account's password, else 2
//     InsertData (generate_id, name, password, data, savedata_ver) -> takeover (new uid)
//     UpdateName (uid, password, name) -> takeover; UpdatePassword (uid, password, new_password)
//     TransferData (generate_id, name, password, savedata_ver) -> takeover; savedata_var is the
//       kept savedata_ver when it differs from the one sent, else -1
//     SaveBeforeTakeOver (generate_id, data) -> result (the device's data kept aside)
//
// Data file (--data FILE, written after each change, read at start; seed state by writing it
// before the start): one JSON object, a table a key, each an array of rows:
//   kept from requests: users, online, onlinePlay, onlineKifu, onlineRecord, onlineTag, senkei,
//   senkeiRate, ibifuri, ranking, gameHistory (kind = endpoint name), feedback, stageWinRate,
//   takeover, takeoverBefore, takeoverUser, presentGet (present_id, generate_id);
//   seeded by hand: present {id, generate_id, itemId, count, description, start}, incentive,
//   tips, userEventMaster, onlineUnlimitedMaster (rows as the DTOs declare them, given back as
//   they stand).
//
// The relay of online games (NetworkManagerCustom; rooms live in memory, not in the data file):
//   Relay/Find (generate_id, name, rate, rate_diff (0 = any), last_id (pair with no one of that
//     id), play_id_count, role 0 rated / 1 friend host / 2 friend client, password) -> result
//     (0 paired, 1 waiting, 2 no friend room with that password), room, host_id, all_id
//     "idA!idB", enemy_id, sente (1 when the asker moves first), play_id_count (the host's),
//     enemy_play_count (the pair's earlier rooms). A rated asker is paired with one already
//     waiting (who is the host), a client with the host waiting under its password; who moves
//     first is drawn. Asking again is waiting on (a seeker not asking for RelayTimeout is gone).
//   Relay/Poll (room, generate_id, event ...: strings, in order) -> events (what the other side
//     sent since the last poll, in order), gone 1 when it left or has not polled for RelayTimeout
//     (or the room is unknown).
//   Relay/Leave (generate_id, room, event ...) -> {}: the events go to the other side, then
//     this side has left (waiting or paired).
//
// Handlers sit in one table (path -> handler) and run one at a time under the data lock.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Server
    {
        const int PageSize = 30;

        readonly Dictionary<string, Func<NameValueCollection, JObject>> handlers =
            new Dictionary<string, Func<NameValueCollection, JObject>>(StringComparer.OrdinalIgnoreCase);
        readonly string dataFile;
        readonly JObject data;
        readonly int port;
        HttpListener listener;
        bool dirty;

        public string Url { get { return "http://127.0.0.1:" + port; } }
        public string GeneralFile { get; set; }

        /// <summary>How long a seeker or a player may stop asking before it counts as gone.</summary>
        public TimeSpan RelayTimeout { get; set; } = TimeSpan.FromSeconds(10);

        /// <summary>Port 0 takes a free port.</summary>
        public Server(int port, string dataFile, string generalFile = null)
        {
            this.port = port != 0 ? port : FreePort();
            this.dataFile = dataFile;
            GeneralFile = generalFile ?? Path.Combine(AppContext.BaseDirectory, "general.json");
            data = File.Exists(dataFile) ? (JObject)Parse(File.ReadAllText(dataFile)) : new JObject();

            handlers["/User/Register"] = Register;
            handlers["/User/Login"] = Login;
            handlers["/Referrer/SendReferrerTypeUser"] = SendReferrerTypeUser;
            handlers["/General/GetGeneralList"] = GetGeneralList;
            handlers["/Online/GetOnline"] = f => new JObject { ["onlineList"] = new JArray(Rows("online").Where(r => Str(r, "generate_id") == f["generate_id"])) };
            handlers["/Online/UpdateOnline2"] = UpdateOnline;
            handlers["/Online/UpdateVipBonusGetDatetime"] = UpdateVipBonusGetDatetime;
            handlers["/OnlinePlay/Send2"] = f => Log("onlinePlay", f);
            handlers["/OnlineKifu/Send3"] = f => Log("onlineKifu", f);
            handlers["/OnlineRecord/Send"] = SendOnlineRecord;
            handlers["/OnlineRecord/GetOnlineRecordListDays"] = f => Records(Page(Within(Rows("onlineRecord").Where(r => Str(r, "generate_id") == f["generate_id"] && Int(r, "platform") == I(f, "platform")), f, "days"), f));
            handlers["/OnlineRecord/GetOnlineRecordListGenerateIDHst"] = GetOnlineRecordListGenerateIDHst;
            handlers["/OnlineRecord/GetOnlineRecordKifuListAddPlatform"] = f => Records(Rows("onlineRecord").Where(r => Int(r, "id") == I(f, "id") && Int(r, "platform") == I(f, "platform")));
            handlers["/OnlineRecord/GetOnlineRecordAllKifuList"] = f => Records(Rows("onlineRecord").Where(r => Str(r, "generate_id") == f["generate_id"] && Int(r, "platform") == I(f, "platform")).Reverse());
            handlers["/OnlineRecord/GetOnlineRecordPlayIdList"] = GetOnlineRecordPlayIdList;
            handlers["/OnlineRecord/GetOnlineRecordListMatchName"] = f => Records(Page(Rows("onlineRecord").Where(r => Str(r, "name") == f["name"]), f));
            handlers["/OnlineRecord/GetOnlineRecordPlayIDOnlyList"] = f => Records(Rows("onlineRecord").Where(r => Str(r, "play_id") == f["play_id"] && Int(r, "platform") == I(f, "platform") && Int(r, "play_order") == I(f, "play_order")));
            handlers["/OnlineRecord/GetOnlineRecordListID"] = f => Records(Rows("onlineRecord").Where(r => Ints(f["id"]).Contains(Int(r, "id"))));
            handlers["/OnlineRecord/GetHistoryKifuList"] = GetHistoryKifuList;
            handlers["/OnlineTag/InsertOnlineTag"] = InsertOnlineTag;
            handlers["/OnlineTag/GetOnlineTagList"] = f => Tags(Visible(f).Where(t => Int(t, "id") == I(f, "id")));
            handlers["/OnlineTag/GetOnlineTagAllList"] = f => Tags(Visible(f).OrderByDescending(t => Str(t, "update_datetime")).Take(100));
            handlers["/OnlineTag/GetOnlineTagOwnerList"] = f => Tags(Visible(f).Where(t => Str(t, "owner_id") == f["owner_id"]).OrderByDescending(t => Str(t, "update_datetime")));
            handlers["/OnlineTag/GetOnlineTagOwnerLikeList"] = f => Tags(Visible(f).Where(t => Str(t, "owner_id") == f["owner_id"]).OrderByDescending(t => Str(t, "update_datetime")));
            handlers["/OnlineTag/GetOnlineTagPlayList"] = f => Tags(Visible(f).Where(t => Str(t, "play_id") == f["play_id"]).OrderBy(t => Int(t, "tag_trun")));
            handlers["/OnlineTag/UpdateOnlineTagOwner"] = f => UpdateTag(f, t => { t.Merge(Row(f, "name #tag_trun tag_process tag_comment")); t["update_datetime"] = Now(); });
            handlers["/OnlineTag/UpdateOnlineTagLikeUP"] = f => UpdateTag(f, t => t["like_count"] = Int(t, "like_count") + 1);
            handlers["/OnlineTag/UpdateOnlineTagNG"] = f => UpdateTag(f, t => t["ng_count"] = Int(t, "ng_count") + 1);
            handlers["/OnlineTag/UpdateOnlineTagDelete"] = f => UpdateTag(f, t => { t["delete_flag"] = 1; t["update_datetime"] = Now(); });
            handlers["/OnlineTag/UpdateOnlineTagLikeGET"] = UpdateOnlineTagLikeGet;
            handlers["/Senkei/Send"] = f => new JObject { ["senkeiList"] = new JArray(Insert("senkei", Row(f, "generate_id generate_id_enemy #rate #rate_enemy play_id #result #senkei_id_1 #senkei_id_2 #senkei_id_3 #kakoi_id_1 #kakoi_id_2 #kakoi_id_3 #ibifuri #ibifuri_enemy #ibifuri_type"))) };
            handlers["/Senkei/GetSenkeiIdList"] = GetSenkeiIdList;
            handlers["/SenkeiRate/Send"] = SendSenkeiRate;
            handlers["/SenkeiRate/GetSenkeiRateList"] = GetSenkeiRateList;
            handlers["/Ibifuri/Send"] = f => { Insert("ibifuri", Row(f, "#ibisha #ibifuri_enemy")); return new JObject(); };
            handlers["/Ibifuri/GetIbifuriList"] = GetIbifuriList;
            handlers["/Ranking/InsertRankingList2"] = InsertRanking;
            handlers["/Ranking/UpDateRankingNameList"] = UpdateRankingName;
            handlers["/Ranking/GetRankingList"] = GetRankingList;
            handlers["/Ranking/GetUserProfileList"] = f => Users(Rows("online").Where(r => Str(r, "generate_id") == f["generate_id"]));
            handlers["/Ranking/GetUserIconProfileListRandom"] = f => Users(Profiles(f).OrderBy(r => Guid.NewGuid()).Take(100));
            handlers["/Ranking/GetUserIconProfileListLatest"] = f => Users(Profiles(f).Reverse().Take(100));
            foreach (string kind in new[] { "InsertGameNormal2", "InsertGameStage", "InsertKifu2", "InsertDiamondUse", "InsertVideo", "InsertAvatarBuy", "InsertOnlineError", "InsertUserEvent2", "InsertDenshoUseHistory", "InsertTagHistory", "InsertDailyTsume" })
            {
                handlers["/GameHistory/" + kind] = f => { JObject row = All(f); row.AddFirst(new JProperty("kind", kind)); Insert("gameHistory", row); return new JObject(); };
            }
            handlers["/FeedBack/Send"] = f => Log("feedback", f);
            handlers["/TakeOverUser/InsertTakeOverUser"] = f => Log("takeoverUser", f);
            handlers["/UserEventMaster/GetUserEventMaster"] = f => new JObject { ["userEventMasterList"] = new JArray(Rows("userEventMaster")) };
            handlers["/UserEventMaster/GetUserEventHistory"] = f => new JObject { ["userEventHistoryList"] = new JArray(Rows("gameHistory").Where(r => Str(r, "kind") == "InsertUserEvent2" && Int(r, "event_id") == I(f, "event_id")).Reverse().Take(100).Select(r => Pick(r, "#id #item_id user_name"))) };
            handlers["/OnlineUnlimitedMaster/GetOnlineUnlimitedMaster"] = f => new JObject { ["list"] = new JArray(Rows("onlineUnlimitedMaster")) };
            handlers["/Tips/GetTips"] = f => new JObject { ["TipsList"] = new JArray(Rows("tips")) };
            handlers["/StageWinRate/GetStageWinRate"] = f => new JObject { ["stageWinRateList"] = new JArray(Rows("stageWinRate").Where(r => Str(r, "tblName") == f["tblName"] && Int(r, "number") == I(f, "stageNum"))) };
            handlers["/StageWinRate/UpdateStageWinRate"] = UpdateStageWinRate;
            handlers["/Present/GetPresentList"] = GetPresentList;
            handlers["/Present/GetPresentHistoryList"] = GetPresentHistoryList;
            handlers["/Incentive/GetDefaultIncentive"] = f => new JObject { ["incentive"] = Rows("incentive").FirstOrDefault() };
            handlers["/Takeover/CheckName"] = f => Takeover(Account(f["name"]) != null ? 1 : 0, null);
            handlers["/Takeover/CheckPassword"] = f => Takeover(Owned(f) != null ? 0 : 2, null);
            handlers["/Takeover/InsertData"] = InsertTakeover;
            handlers["/Takeover/UpdateName"] = UpdateTakeoverName;
            handlers["/Takeover/UpdatePassword"] = UpdateTakeoverPassword;
            handlers["/Takeover/TransferData"] = TransferData;
            handlers["/Relay/Find"] = FindMatch;
            handlers["/Relay/Poll"] = PollRoom;
            handlers["/Relay/Leave"] = LeaveRoom;
            handlers["/Takeover/SaveBeforeTakeOver"] = f => { Insert("takeoverBefore", Row(f, "generate_id data")); return Takeover(0, null); };
        }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            var thread = new Thread(() =>
            {
                try
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Answer(context));
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Stop();
            listener.Close();
            listener = null;
        }

        void Answer(HttpListenerContext context)
        {
            int status = 200;
            JObject reply;
            try
            {
                Func<NameValueCollection, JObject> handler;
                if (!handlers.TryGetValue(context.Request.Url.AbsolutePath.TrimEnd('/'), out handler))
                {
                    status = 404;
                    reply = new JObject { ["error"] = "unknown endpoint " + context.Request.Url.AbsolutePath };
                }
                else
                {
                    NameValueCollection form = ReadForm(context.Request);
                    lock (data)
                    {
                        reply = handler(form);
                        if (dirty) Save();
                    }
                    reply["serverDateTime"] = Now();
                }
            }
            catch (Exception e)
            {
                status = 500;
                reply = new JObject { ["error"] = e.Message };
            }
            try
            {
                byte[] body = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception) { }  // the caller has gone
        }

        static NameValueCollection ReadForm(HttpListenerRequest request)
        {
            NameValueCollection form = HttpUtility.ParseQueryString(request.Url.Query);
            if (!request.HasEntityBody) return form;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            if ((request.ContentType ?? "").StartsWith("application/json") && body.TrimStart().StartsWith("{"))
            {
                foreach (JProperty p in ((JObject)Parse(body)).Properties()) form[p.Name] = p.Value.Type == JTokenType.Array ? string.Join(",", p.Value) : (string)p.Value;
            }
            else
            {
                form.Add(HttpUtility.ParseQueryString(body));
            }
            return form;
        }

        void Save()
        {
            dirty = false;
            string dir = Path.GetDirectoryName(Path.GetFullPath(dataFile));
            Directory.CreateDirectory(dir);
            File.WriteAllText(dataFile, data.ToString(Formatting.Indented));
        }

        #region User, Referrer, General

        JObject Register(NameValueCollection f)
        {
            string id = Guid.NewGuid().ToString("N");
            JObject row = Insert("users", new JObject { ["generate_id"] = id });
            row["login_datetime"] = Now();
            return new JObject { ["user"] = new JObject { ["generateId"] = id } };
        }

        JObject Login(NameValueCollection f)
        {
            JObject row = Rows("users").FirstOrDefault(r => Str(r, "generate_id") == f["generate_id"]);
            if (row == null) return new JObject { ["user"] = null, ["result"] = 1 };
            row["login_datetime"] = Now();
            dirty = true;
            return new JObject { ["user"] = new JObject { ["generateId"] = Str(row, "generate_id") }, ["result"] = 0 };
        }

        JObject SendReferrerTypeUser(NameValueCollection f)
        {
            JObject row = Rows("users").FirstOrDefault(r => Str(r, "generate_id") == f["generate_id"]);
            if (row != null && row["referrer_type"] == null)
            {
                row["referrer_type"] = "user";
                dirty = true;
            }
            return new JObject();
        }

        JObject GetGeneralList(NameValueCollection f)
        {
            JToken rows = File.Exists(GeneralFile) ? Parse(File.ReadAllText(GeneralFile)) : new JArray();
            return new JObject { ["generalList"] = rows };
        }

        #endregion

        #region Online, OnlineRecord

        JObject UpdateOnline(NameValueCollection f)
        {
            JObject sent = Row(f, "generate_id name language app_ver #rank #rate #count_all #count_win #win_consective #tactics log_battle icon information #vip #debug #koban #douka #densho");
            return new JObject { ["onlineList"] = new JArray(Profile(f["generate_id"], sent)) };
        }

        JObject UpdateVipBonusGetDatetime(NameValueCollection f)
        {
            JObject sent = Row(f, "vip_bonus_get_datetime");
            return new JObject { ["onlineList"] = new JArray(Profile(f["generate_id"], sent)) };
        }

        /// <summary>The user's online row, made on first use, with the sent fields merged in.</summary>
        JObject Profile(string generateId, JObject sent)
        {
            JObject row = Rows("online").FirstOrDefault(r => Str(r, "generate_id") == generateId)
                ?? Insert("online", new JObject { ["generate_id"] = generateId });
            row.Merge(sent);
            row["update_datetime"] = Now();
            dirty = true;
            return row;
        }

        JObject SendOnlineRecord(NameValueCollection f)
        {
            JObject row = Row(f, "play_id generate_id generate_id_enemy name name_enemy #play_order kifu #rank #rank_enemy #result #play_count #play_time senkei_id avatar avatar_enemy app_ver #platform #platform_enemy");
            row.AddFirst(new JProperty("active", 1));
            Insert("onlineRecord", row);
            return new JObject { ["result"] = 0 };
        }

        JObject GetOnlineRecordListGenerateIDHst(NameValueCollection f)
        {
            // Each entry is "generate_id_platform"; an entry without a platform matches any.
            var ids = new List<Tuple<string, int?>>();
            foreach (string entry in Split(f["generateIdHst"]))
            {
                int cut = entry.LastIndexOf('_');
                int platform;
                if (cut > 0 && int.TryParse(entry.Substring(cut + 1), out platform)) ids.Add(Tuple.Create(entry.Substring(0, cut), (int?)platform));
                else ids.Add(Tuple.Create(entry, (int?)null));
            }
            var rows = Rows("onlineRecord").Where(r => ids.Any(x => x.Item1 == Str(r, "generate_id") && (x.Item2 == null || x.Item2 == Int(r, "platform"))));
            return Records(Page(Within(rows, f, "days"), f));
        }

        JObject GetOnlineRecordPlayIdList(NameValueCollection f)
        {
            // Both players send a record of the same game: one row a play_id, the first one with
            // the opening among its senkei_id.
            var playIds = new HashSet<string>(Split(f["play_id_list"]));
            string senkei = f["senkei_id"] ?? "";
            var rows = Rows("onlineRecord")
                .Where(r => playIds.Contains(Str(r, "play_id")) && Split(Str(r, "senkei_id")).Contains(senkei))
                .GroupBy(r => Str(r, "play_id")).Select(g => g.First());
            return Records(Page(rows, f));
        }

        JObject GetHistoryKifuList(NameValueCollection f)
        {
            var rows = Rows("gameHistory").Where(r => Str(r, "kind") == "InsertKifu2" && Int(r, "id") == I(f, "id"))
                .Select(r => Pick(r, "#id generate_id kifu #level #result #play_count #play_time #play_order #play_unique #oute_count #matta_use #tsumi_max tsumi_info #vip #debug #sub_int sub_string app_ver insert_date insert_datetime"));
            return new JObject { ["historyKifuList"] = new JArray(rows), ["result"] = 0 };
        }

        static JObject Records(IEnumerable<JObject> rows)
        {
            return new JObject { ["onlineRecordList"] = new JArray(rows), ["result"] = 0 };
        }

        #endregion

        #region OnlineTag

        JObject InsertOnlineTag(NameValueCollection f)
        {
            JObject row = Row(f, "#platform #order_id play_id owner_id owner_rank name player1_rank player2_rank player1_name player2_name #tag_trun tag_process tag_comment #vip #debug app_ver");
            row["like_count"] = 0;
            row["like_get"] = 0;
            row["ng_count"] = 0;
            row["delete_flag"] = 0;
            row["update_datetime"] = Now();
            return Tags(new[] { Insert("onlineTag", row) });
        }

        /// <summary>Tags not deleted and not in the sender's NG list (ng_id "id_id_...").</summary>
        IEnumerable<JObject> Visible(NameValueCollection f)
        {
            var ng = new HashSet<int>(Ints((f["ng_id"] ?? "").Replace('_', ',')));
            return Rows("onlineTag").Where(t => Int(t, "delete_flag") == 0 && !ng.Contains(Int(t, "id")));
        }

        JObject UpdateTag(NameValueCollection f, Action<JObject> change)
        {
            JObject tag = Rows("onlineTag").FirstOrDefault(t => Int(t, "id") == I(f, "id") && Str(t, "play_id") == f["play_id"]);
            if (tag == null) return Tags(new JObject[0]);
            change(tag);
            dirty = true;
            return Tags(new[] { tag });
        }

        JObject UpdateOnlineTagLikeGet(NameValueCollection f)
        {
            var tags = Rows("onlineTag").Where(t => Str(t, "owner_id") == f["owner_id"]).ToList();
            JObject reply = Tags(tags);
            foreach (JObject tag in tags) tag["like_get"] = Int(tag, "like_count");
            dirty = true;
            return reply;
        }

        static JObject Tags(IEnumerable<JObject> rows)
        {
            return new JObject { ["onlineTagList"] = new JArray(rows) };
        }

        #endregion

        #region Senkei, SenkeiRate, Ibifuri

        JObject GetSenkeiIdList(NameValueCollection f)
        {
            int id = I(f, "senkei_id");
            string[] slots = { "senkei_id_1", "senkei_id_2", "senkei_id_3", "kakoi_id_1", "kakoi_id_2", "kakoi_id_3" };
            var rows = id == 0 ? new JObject[0] : Rows("senkei").Where(r => slots.Any(s => Int(r, s) == id)).Reverse();
            return new JObject { ["senkeiList"] = new JArray(rows) };
        }

        JObject SendSenkeiRate(NameValueCollection f)
        {
            string today = Today();
            foreach (int id in Ints(f["sendSenkeiData"]))
            {
                JObject row = Rows("senkeiRate").FirstOrDefault(r => Int(r, "senkei_id") == id && Str(r, "insert_date") == today)
                    ?? Insert("senkeiRate", new JObject { ["senkei_id"] = id, ["count"] = 0, ["win"] = 0 });
                row["count"] = Int(row, "count") + 1;
                row["win"] = Int(row, "win") + (I(f, "win") == 1 ? 1 : 0);
            }
            dirty = true;
            return new JObject();
        }

        JObject GetSenkeiRateList(NameValueCollection f)
        {
            var rows = Within(Rows("senkeiRate"), f, "day").GroupBy(r => Int(r, "senkei_id")).Select(g => new JObject
            {
                ["id"] = Int(g.First(), "id"),
                ["senkei_id"] = g.Key,
                ["count"] = g.Sum(r => Int(r, "count")),
                ["win"] = g.Sum(r => Int(r, "win")),
                ["insert_date"] = Today(),
                ["insert_datetime"] = Now()
            }).OrderByDescending(r => Int(r, "count"));
            return new JObject { ["senkeiRateList"] = new JArray(rows) };
        }

        JObject GetIbifuriList(NameValueCollection f)
        {
            // 0 is ibisha and 1 furibisha, as Senkei/Send writes ibifuri and ibifuri_enemy.
            var values = Rows("senkei").SelectMany(r => new[] { Int(r, "ibifuri"), Int(r, "ibifuri_enemy") })
                .Concat(Rows("ibifuri").SelectMany(r => new[] { Int(r, "ibisha"), Int(r, "ibifuri_enemy") })).ToList();
            var row = new JObject
            {
                ["id"] = 1,
                ["ibisha"] = values.Count(v => v == 0),
                ["furibisha"] = values.Count(v => v == 1),
                ["insert_date"] = Today(),
                ["insert_datetime"] = Now()
            };
            return new JObject { ["ibifuriList"] = new JArray(row) };
        }

        #endregion

        #region Ranking

        JObject InsertRanking(NameValueCollection f)
        {
            // One row a user a day: the monthly score and the day's score as the game sends them.
            string today = Today();
            JObject row = Rows("ranking").FirstOrDefault(r => Str(r, "generate_id") == f["generate_id"] && Str(r, "insert_date") == today)
                ?? Insert("ranking", new JObject { ["generate_id"] = f["generate_id"] ?? "" });
            row.Merge(Row(f, "user_name #score #score_daily country"));
            row["score_month"] = I(f, "score");
            row["update_date"] = today;
            row["update_datetime"] = Now();
            dirty = true;
            return new JObject { ["result"] = 0 };
        }

        JObject UpdateRankingName(NameValueCollection f)
        {
            foreach (JObject row in Rows("ranking").Where(r => Str(r, "generate_id") == f["generate_id"])) row["user_name"] = f["userName"] ?? "";
            dirty = true;
            return new JObject { ["result"] = 0 };
        }

        JObject GetRankingList(NameValueCollection f)
        {
            DateTime when;
            if (!DateTime.TryParse(f["dateTime"], CultureInfo.InvariantCulture, DateTimeStyles.None, out when)) when = DateTime.Now;
            IEnumerable<JObject> rows;
            if (I(f, "getType") == 1)
            {
                string day = when.ToString("yyyy-MM-dd");
                rows = Rows("ranking").Where(r => Str(r, "insert_date") == day).OrderByDescending(r => Int(r, "score_daily"));
            }
            else
            {
                // The month's last row of each user holds the month's score.
                string month = when.ToString("yyyy-MM");
                rows = Rows("ranking").Where(r => Str(r, "insert_date").StartsWith(month))
                    .GroupBy(r => Str(r, "generate_id")).Select(g => g.Last()).OrderByDescending(r => Int(r, "score"));
            }
            return new JObject { ["rankingList"] = new JArray(rows.Take(100)), ["result"] = 0 };
        }

        /// <summary>Online rows without the two icons the caller leaves out.</summary>
        IEnumerable<JObject> Profiles(NameValueCollection f)
        {
            return Rows("online").Where(r => Str(r, "icon") != f["ignore_string1"] && Str(r, "icon") != f["ignore_string2"]);
        }

        static JObject Users(IEnumerable<JObject> rows)
        {
            return new JObject { ["userList"] = new JArray(rows.Select(r => Pick(r, "#id generate_id name #rank #rate #count_all #count_win #win_consective #tactics log_battle icon"))) };
        }

        #endregion

        #region StageWinRate, Present

        JObject UpdateStageWinRate(NameValueCollection f)
        {
            JObject row = Rows("stageWinRate").FirstOrDefault(r => Str(r, "tblName") == f["tblName"] && Int(r, "number") == I(f, "stageNumber") && Int(r, "te") == I(f, "te"))
                ?? Insert("stageWinRate", new JObject { ["tblName"] = f["tblName"] ?? "", ["number"] = I(f, "stageNumber"), ["te"] = I(f, "te"), ["int01"] = 0, ["int02"] = 0 });
            row["int01"] = Int(row, "int01") + 1;
            row["int02"] = Int(row, "int02") + I(f, "lose");
            dirty = true;
            return new JObject();
        }

        JObject GetPresentList(NameValueCollection f)
        {
            string user = f["generate_id"] ?? "";
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            var given = new HashSet<int>(Rows("presentGet").Where(g => Str(g, "generate_id") == user).Select(g => Int(g, "present_id")));
            var presents = user == "" ? new List<JObject>() : Rows("present")
                .Where(p => (Str(p, "generate_id") == "" || Str(p, "generate_id") == user) && !given.Contains(Int(p, "id")) && string.CompareOrdinal(Str(p, "start"), now) <= 0)
                .ToList();
            foreach (JObject p in presents) Insert("presentGet", new JObject { ["present_id"] = Int(p, "id"), ["generate_id"] = user });
            return new JObject { ["presentList"] = new JArray(presents.Select(p => Pick(p, "#id #itemId #count description start"))) };
        }

        JObject GetPresentHistoryList(NameValueCollection f)
        {
            var rows = new List<JObject>();
            foreach (JObject g in Rows("presentGet").Where(g => Str(g, "generate_id") == f["generate_id"]).Reverse())
            {
                JObject p = Rows("present").FirstOrDefault(r => Int(r, "id") == Int(g, "present_id"));
                if (p == null) continue;
                JObject row = Pick(p, "#id #itemId #count description");
                row["start"] = Str(g, "insert_datetime").Replace('T', ' ');
                rows.Add(row);
            }
            return new JObject { ["presentList"] = new JArray(rows) };
        }

        #endregion

        #region Relay

        class Seat
        {
            public string id, name, lastId, password, room;
            public int rate, rateDiff, playIdCount, role;
            public DateTime seen;
        }

        class Room
        {
            public string name;
            public string[] ids = new string[2];
            public List<string>[] inbox = { new List<string>(), new List<string>() };
            public DateTime[] seen = new DateTime[2];
            public bool[] left = new bool[2];
            public JObject[] reply = new JObject[2];
        }

        readonly List<Seat> seekers = new List<Seat>();
        readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        readonly List<string> pairs = new List<string>();
        readonly Random draw = new Random();

        JObject FindMatch(NameValueCollection f)
        {
            DateTime now = DateTime.UtcNow;
            string id = f["generate_id"] ?? "";
            seekers.RemoveAll(s => now - s.seen > RelayTimeout);
            Seat me = seekers.FirstOrDefault(s => s.id == id);
            if (me != null && me.room != null)
            {
                // Paired while waiting: the room is handed over once.
                seekers.Remove(me);
                return (JObject)rooms[me.room].reply[rooms[me.room].ids[0] == id ? 0 : 1].DeepClone();
            }
            if (me == null) seekers.Add(me = new Seat { id = id });
            me.name = f["name"] ?? "";
            me.lastId = f["last_id"] ?? "";
            me.password = f["password"] ?? "";
            me.rate = I(f, "rate");
            me.rateDiff = I(f, "rate_diff");
            me.playIdCount = I(f, "play_id_count");
            me.role = I(f, "role");
            me.seen = now;
            if (me.role == 1) return new JObject { ["result"] = 1 };
            Seat host = seekers.FirstOrDefault(s => s != me && s.room == null && Fits(s, me));
            if (host == null)
            {
                if (me.role != 2) return new JObject { ["result"] = 1 };
                seekers.Remove(me);
                return new JObject { ["result"] = 2 };
            }
            var room = new Room { name = Guid.NewGuid().ToString("N").Substring(0, 12), ids = new[] { host.id, me.id }, seen = new[] { now, now } };
            string pair = string.Join("!", room.ids.OrderBy(x => x, StringComparer.Ordinal));
            int sente = draw.Next(2);
            for (int side = 0; side < 2; side++)
            {
                room.reply[side] = new JObject
                {
                    ["result"] = 0,
                    ["room"] = room.name,
                    ["host_id"] = host.id,
                    ["all_id"] = host.id + "!" + me.id,
                    ["enemy_id"] = room.ids[1 - side],
                    ["sente"] = side == sente ? 1 : 0,
                    ["play_id_count"] = host.playIdCount,
                    ["enemy_play_count"] = pairs.Count(p => p == pair)
                };
            }
            pairs.Add(pair);
            rooms[room.name] = room;
            host.room = room.name;
            seekers.Remove(me);
            return (JObject)room.reply[1].DeepClone();
        }

        /// <summary>Whether the waiting seat s and the asker a may play: a rated pair within both
        /// rate windows, neither the other's last opponent; or a friend host and client of one password.</summary>
        static bool Fits(Seat s, Seat a)
        {
            if (a.role == 2) return s.role == 1 && s.password == a.password;
            if (s.role != 0 || s.lastId == a.id || a.lastId == s.id) return false;
            int diff = Math.Abs(s.rate - a.rate);
            return (s.rateDiff <= 0 || diff <= s.rateDiff) && (a.rateDiff <= 0 || diff <= a.rateDiff);
        }

        JObject PollRoom(NameValueCollection f)
        {
            Room room;
            int side = Side(f, out room);
            if (side < 0) return new JObject { ["events"] = new JArray(), ["gone"] = 1 };
            DateTime now = DateTime.UtcNow;
            room.seen[side] = now;
            room.inbox[1 - side].AddRange(f.GetValues("event") ?? new string[0]);
            var events = new JArray(room.inbox[side]);
            room.inbox[side].Clear();
            bool gone = room.left[1 - side] || now - room.seen[1 - side] > RelayTimeout;
            return new JObject { ["events"] = events, ["gone"] = gone ? 1 : 0 };
        }

        JObject LeaveRoom(NameValueCollection f)
        {
            seekers.RemoveAll(s => s.id == f["generate_id"] && s.room == null);
            Room room;
            int side = Side(f, out room);
            if (side >= 0)
            {
                room.inbox[1 - side].AddRange(f.GetValues("event") ?? new string[0]);
                room.left[side] = true;
                if (room.left[1 - side]) rooms.Remove(room.name);
            }
            return new JObject();
        }

        /// <summary>The asker's side (0 the host, 1 the other) in the room it names, -1 if none.</summary>
        int Side(NameValueCollection f, out Room room)
        {
            if (!rooms.TryGetValue(f["room"] ?? "", out room)) return -1;
            int side = Array.IndexOf(room.ids, f["generate_id"] ?? "");
            return side >= 0 && !room.left[side] ? side : -1;
        }

        #endregion

        #region Takeover

        JObject Account(string name)
        {
            return string.IsNullOrEmpty(name) ? null : Rows("takeover").FirstOrDefault(r => Str(r, "name") == name);
        }

        /// <summary>The account of uid when password is its password.</summary>
        JObject Owned(NameValueCollection f)
        {
            return Rows("takeover").FirstOrDefault(r => Str(r, "uid") == f["uid"] && Str(r, "password") == f["password"]);
        }

        JObject InsertTakeover(NameValueCollection f)
        {
            if (Account(f["name"]) != null) return Takeover(1, null);
            JObject row = Row(f, "generate_id name password data #savedata_ver");
            row.AddFirst(new JProperty("uid", Guid.NewGuid().ToString("N")));
            row["update_datetime"] = Now();
            return Takeover(0, Insert("takeover", row));
        }

        JObject UpdateTakeoverName(NameValueCollection f)
        {
            JObject row = Owned(f);
            if (row == null) return Takeover(2, null);
            JObject other = Account(f["name"]);
            if (other != null && other != row) return Takeover(1, null);
            row["name"] = f["name"] ?? "";
            row["update_datetime"] = Now();
            dirty = true;
            return Takeover(0, row);
        }

        JObject UpdateTakeoverPassword(NameValueCollection f)
        {
            JObject row = Owned(f);
            if (row == null) return Takeover(2, null);
            row["password"] = f["new_password"] ?? "";
            row["update_datetime"] = Now();
            dirty = true;
            return Takeover(0, row);
        }

        JObject TransferData(NameValueCollection f)
        {
            JObject row = Account(f["name"]);
            if (row == null || Str(row, "password") != (f["password"] ?? "")) return Takeover(2, null);
            JObject reply = Takeover(0, row);
            if (f["savedata_ver"] != null && I(f, "savedata_ver") != Int(row, "savedata_ver")) reply["savedata_var"] = Int(row, "savedata_ver");
            return reply;
        }

        static JObject Takeover(int result, JObject account)
        {
            var reply = new JObject { ["result"] = result, ["savedata_var"] = -1 };
            if (account != null) reply["takeover"] = Pick(account, "uid name generate_id data #savedata_ver insert_datetime update_datetime");
            return reply;
        }

        #endregion

        #region Tables and fields

        JArray Table(string name)
        {
            return data[name] as JArray ?? (JArray)(data[name] = new JArray());
        }

        IEnumerable<JObject> Rows(string table)
        {
            return Table(table).OfType<JObject>();
        }

        /// <summary>Adds a row with the next id of its table and the insert date and time.</summary>
        JObject Insert(string table, JObject row)
        {
            JArray rows = Table(table);
            row.Remove("id");
            row.AddFirst(new JProperty("id", rows.Count == 0 ? 1 : rows.OfType<JObject>().Max(r => Int(r, "id")) + 1));
            row["insert_date"] = Today();
            row["insert_datetime"] = Now();
            rows.Add(row);
            dirty = true;
            return row;
        }

        /// <summary>Keeps every sent field as it came.</summary>
        JObject Log(string table, NameValueCollection f)
        {
            Insert(table, All(f));
            return new JObject();
        }

        static JObject All(NameValueCollection f)
        {
            var row = new JObject();
            foreach (string key in f.AllKeys.Where(k => k != null)) row[key] = f[key];
            return row;
        }

        /// <summary>The named fields of a request; "#name" is an int.</summary>
        static JObject Row(NameValueCollection f, string fields)
        {
            var row = new JObject();
            foreach (string field in fields.Split(' '))
            {
                if (field.StartsWith("#")) row[field.Substring(1)] = I(f, field.Substring(1));
                else row[field] = f[field] ?? "";
            }
            return row;
        }

        /// <summary>The named fields of a row; "#name" is an int.</summary>
        static JObject Pick(JObject r, string fields)
        {
            var row = new JObject();
            foreach (string field in fields.Split(' '))
            {
                if (field.StartsWith("#")) row[field.Substring(1)] = Int(r, field.Substring(1));
                else row[field] = Str(r, field);
            }
            return row;
        }

        /// <summary>Rows inserted in the last f[key] days (all rows when it is not sent).</summary>
        static IEnumerable<JObject> Within(IEnumerable<JObject> rows, NameValueCollection f, string key)
        {
            int days;
            if (!int.TryParse(f[key], out days)) return rows;
            string since = DateTime.Now.AddDays(-days).ToString("yyyy-MM-ddTHH:mm:ss");
            return rows.Where(r => string.CompareOrdinal(Str(r, "insert_datetime"), since) >= 0);
        }

        /// <summary>Page f["page"] (from 0) of the rows, newest first.</summary>
        static IEnumerable<JObject> Page(IEnumerable<JObject> rows, NameValueCollection f)
        {
            return rows.OrderByDescending(r => Int(r, "id")).Skip(Math.Max(0, I(f, "page")) * PageSize).Take(PageSize);
        }

        static string Str(JObject r, string key)
        {
            JToken v = r[key];
            return v == null || v.Type == JTokenType.Null ? "" : (string)v;
        }

        static int Int(JObject r, string key)
        {
            int v;
            return int.TryParse(Str(r, key), out v) ? v : 0;
        }

        static int I(NameValueCollection f, string key)
        {
            int v;
            return int.TryParse(f[key], out v) ? v : 0;
        }

        static string[] Split(string list)
        {
            return (list ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
        }

        static List<int> Ints(string list)
        {
            var ints = new List<int>();
            foreach (string s in Split(list))
            {
                int v;
                if (int.TryParse(s, out v)) ints.Add(v);
            }
            return ints;
        }

        /// <summary>JSON text with date-like strings kept as strings and comments allowed.</summary>
        static JToken Parse(string text)
        {
            using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
            {
                return JToken.ReadFrom(reader, new JsonLoadSettings { CommentHandling = CommentHandling.Ignore });
            }
        }

        static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
        }

        static string Today()
        {
            return DateTime.Now.ToString("yyyy-MM-dd");
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int free = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return free;
        }

        #endregion
    }
}
