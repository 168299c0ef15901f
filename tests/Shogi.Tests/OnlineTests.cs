/*
 * Plays online games with this process's app as one player while the test acts as the other,
 * through the relay of the server that TestApp.Server starts, posting form fields and reading JSON
 * replies. The flow is Start (server, app and this player's saved profile), then Pair (the peer
 * waits as host, the app searches, and the peer's second Find returns the room). Play follows: the
 * peer sends ready, name and profile events, the VS cards are closed, and ranks are exchanged.
 * Events pass as short text such as move:... on each Peer poll, and peer and room are per-test
 * fields set by Pair and read by Peer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Shogi.Tests
{
    /// <summary>
    /// Online games: this process's app is one Player, the test makes the other side's requests to
    /// the server stand-in's relay.
    /// </summary>
    public class OnlineTests
    {
        /// <summary>
        /// This player's id is set into SaveData after the start. GetAllGenerateId lists it after
        /// the host's id, joined by "!".
        /// </summary>
        const string Me = "a0000000000000000000000000000001";
        static readonly HttpClient http = new HttpClient();
        /// <summary>
        /// Set by Start in each test; Post builds every request on its Url.
        /// </summary>
        static GameServer.Server server;
        string peer, room;

        static JObject Post(string path, params object[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            // fields come as name and value pairs, and each value is sent as its ToString text.
            for (int i = 0; i < fields.Length; i += 2) form.Add(new KeyValuePair<string, string>((string)fields[i], fields[i + 1].ToString()));
            // .Result waits for the response and its body, so each Post is finished before the
            // test goes on.
            return JObject.Parse(http.PostAsync(server.Url + path, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result);
        }

        /// <summary>The other side's poll: sends its events, returns the app's.</summary>
        List<string> Peer(params string[] events)
        {
            var fields = new List<object> { "room", room, "generate_id", peer };
            // Each event goes out as another field named event, so one poll can carry several in
            // order. The events array in the reply comes back as strings.
            foreach (string e in events) fields.AddRange(new object[] { "event", e });
            return Post("/Relay/Poll", fields.ToArray())["events"].Select(e => (string)e).ToList();
        }

        static void Start(int rate)
        {
            server = TestApp.Server();
            TestApp.Start();
            // After the start has registered the device, it takes this player's id.
            TestApp.Run("frames 2", "set SaveData.GenerateId \"" + Me + "\"", "set SaveData.UserName \"Alice\"", "set SaveData.OnlineRate " + rate,
                "set SaveData.OnlineRank " + MyPageData.RateToRankIndex(rate), "set SaveData.OnlineCountAll 25", "frames 2");
        }

        /// <summary>The other side waits first (the host), the app finds it; both get the room.</summary>
        JObject Pair(int peerPlayIdCount = 0)
        {
            peer = System.Guid.NewGuid().ToString("N");
            // role 0 makes the peer the side that waits, and result 1 means it was accepted.
            // play_id_count 7 in the rematch test turns into the _8 at the end of the play id.
            Assert.Equal(1, (int)Post("/Relay/Find", "generate_id", peer, "name", "Peer", "rate", 540, "role", 0, "play_id_count", peerPlayIdCount)["result"]);
            TestApp.Run("call NetworkManagerCustom.Instance.FindInternetMatch()", "frames 3");
            // The peer's second Find returns the room the app joined, along with sente and
            // enemy_play_count, which the tests read.
            JObject found = Post("/Relay/Find", "generate_id", peer, "rate", 540);
            room = (string)found["room"];
            return found;
        }

        /// <summary>Both sides ready, the VS cards closed (the animation event), ranks exchanged.</summary>
        void Play(int peerRate)
        {
            TestApp.Run("frames 3");
            // The other: event carries the peer's profile in fields joined by @: the rate first,
            // then the app's own id list and the room near the end, as in the app's own other:
            // event checked below.
            Peer("ready:1", "name:Peer", "other:" + peerRate + "@25@12@0@0@@@" + TestApp.Print("NetworkManagerCustom.GetAllGenerateId()") + "@" + room + "@0");
            // Deactivating the VS cards' parent does here what the end of their animation does in
            // the game.
            TestApp.Run("frames 3", "call OnlineGameController.onlineVsProfileEnemy.transform.parent.gameObject.SetActive(false)", "frames 3");
            Assert.Equal("True", TestApp.Print("OnlineGameController.NetworkGameStarted"));
            Peer("rank:" + MyPageData.RateToRankIndex(peerRate));
            TestApp.Run("frames 3");
        }

        [Fact]
        public void RelayPairsTwoPlayersAndDeliversMovesInOrder()
        {
            Start(505);
            JObject found = Pair();
            Assert.Equal(room, TestApp.Print("NetworkManagerCustom.FinalRoomName"));
            Assert.Equal(peer, TestApp.Print("NetworkManagerCustom.HostGenerateId"));
            Assert.Equal(peer + "!" + Me, TestApp.Print("NetworkManagerCustom.GetAllGenerateId()"));
            // A sente value of 0 means the app plays sente, which isSente must agree with.
            bool sente = (int)found["sente"] == 0;
            Assert.Equal(sente.ToString(), TestApp.Print("NetworkManagerCustom.Instance.isSente"));
            TestApp.Run("frames 3");
            List<string> hello = Peer();
            // The app's first three events are ready, its name, and its profile with rate 505 and
            // count 25, followed by the id list and the room.
            Assert.Equal(new[] { "ready:1", "name:Alice", "other:505@25@0@0@0@,,,,,,,,,,@@" + peer + "!" + Me + "@" + room + "@0" }, hello.Take(3));
            Play(540);

            // Sente's pawn 3-4 (board rows from sente's side), gote's answer 7-6; each side taps its own.
            if (!sente) Peer("select:0,3,7", "move:3,7,4,7,1,0");
            TestApp.Run("frames 20");
            // As sente the app moves [3][7] to [4][7], and as gote [7][3] to [6][3], with rows
            // counted from sente's side.
            int from = sente ? 3 : 7, to = sente ? 4 : 6, file = sente ? 7 : 3;
            TestApp.Run($"call OnlineGameController.panelNodeArray[{from}][{file}].Select()", "frames 2", $"call OnlineGameController.panelNodeArray[{to}][{file}].Select()", "frames 20");
            // The app's move event carries from and to, then 1 when the app is sente and 17 when
            // it is gote, and a trailing 0.
            Assert.Equal(new[] { $"select:0,{from},{file}", $"move:{from},{file},{to},{file},{(sente ? 1 : 17)},0" }, Peer().Where(e => e.StartsWith("select") || e.StartsWith("move")));
            if (sente) Peer("move:7,3,6,3,17,0");
            TestApp.Run("frames 20");
            // After both moves the log holds 2 and each pawn stands one square forward.
            Assert.Equal("2", TestApp.Print("OnlineGameController.log.Count"));
            Assert.Equal("EFU", TestApp.Print("OnlineGameController.panelNodeArray[6][3].komaInf"));
            Assert.Equal("FU", TestApp.Print("OnlineGameController.panelNodeArray[4][7].komaInf"));
        }

        [Fact]
        public void RateFallsAfterALossAndRisesAfterAWinInTheRematch()
        {
            Start(505);
            JObject found = Pair(7);
            Play(540);
            TestApp.Run("call OnlineGameController.Resignation()", "frames 10");
            Assert.Contains("resign:1", Peer());
            // 505 against 540: 16 - 35 * 0.04 = 14.6 lost; 21級 (450) from 20級.
            Assert.Equal("491", TestApp.Print("SaveData.OnlineRate"));
            Assert.Equal("4", TestApp.Print("SaveData.OnlineRank"));
            Assert.EndsWith("5_1,", TestApp.Print("SaveData.OnlineBattleLog"));
            // The opponent's card adds the game as the opponent's win.
            Assert.StartsWith("5_0,", TestApp.Print("NetworkManagerCustom.OnlineEnemyData.log_battle"));
            // Both sides' play ids are made of the host's id and the counters the relay handed out.
            string playId = peer + "_" + ((int)found["enemy_play_count"] + 1) + "_8";
            // Exactly one record is stored under that play id for the app's play order: 0 as
            // sente, 1 as gote.
            Assert.Single(Post("/OnlineRecord/GetOnlineRecordPlayIDOnlyList", "play_id", playId, "platform", 0, "play_order", TestApp.Print("NetworkManagerCustom.Instance.isSente") == "True" ? 0 : 1)["onlineRecordList"]);

            // NetworkRetry asks for the rematch. The app sends ready:0 and retry:1, and the peer
            // answers the same, after which the game stays unstarted until Play runs again.
            TestApp.Run("frames 300", "call OnlineGameController.NetworkRetry()", "frames 3");
            Assert.Equal(new[] { "ready:0", "retry:1" }, Peer().Where(e => e.StartsWith("re")));
            Peer("ready:0", "retry:1");
            TestApp.Run("frames 5");
            Assert.Equal("False", TestApp.Print("OnlineGameController.NetworkGameStarted"));
            Play(554);
            Peer("resign:1");
            TestApp.Run("frames 10");
            // 491 against 554: 16 + 63 * 0.04 = 18.52 won.
            Assert.Equal("509", TestApp.Print("SaveData.OnlineRate"));
            Assert.Equal("5", TestApp.Print("SaveData.OnlineRank"));
            // Two games were played, so OnlineCountAll goes from 25 to 27.
            Assert.Equal("27", TestApp.Print("SaveData.OnlineCountAll"));
        }

        [Fact]
        public void AnAbandonedGameIsBookedAsALossAtTheNextStart()
        {
            Start(505);
            Pair();
            Play(540);
            // Restart leaves the running game unfinished. The next start books it as a loss, the
            // same 505 to 491 as a resignation, adds one game and ends the log with 5_3.
            TestApp.Restart();
            TestApp.Run("frames 2");
            Assert.Equal("", TestApp.Print("SaveData.GamePauseOnline"));
            Assert.Equal("491", TestApp.Print("SaveData.OnlineRate"));
            Assert.Equal("26", TestApp.Print("SaveData.OnlineCountAll"));
            Assert.EndsWith("5_3,", TestApp.Print("SaveData.OnlineBattleLog"));
            Assert.Equal("False", TestApp.Print("NetworkManagerCustom.IsMatching"));
        }

        [Fact]
        public void AFriendRoomPairsByItsPasswordAndAWrongOneFails()
        {
            Start(505);
            peer = System.Guid.NewGuid().ToString("N");
            // role 1 with a password opens a friend room. The app then tries the wrong password
            // abce, which gets the failure dialog and no friend mode, and after that the right
            // one.
            Assert.Equal(1, (int)Post("/Relay/Find", "generate_id", peer, "role", 1, "password", "abcd")["result"]);
            TestApp.Run("scene NormalTikyokuSetup", "frames 2", "set OnlineTaikyokuSetUpManager.inputFieldClient.text \"abce\"",
                "call OnlineTaikyokuSetUpManager.FriendClientButton()", "frames 3");
            Assert.Equal("True", TestApp.Print("OnlineTaikyokuSetUpManager.clientFailureDialog.activeSelf"));
            Assert.Equal("False", TestApp.Print("NetworkManagerCustom.FriendMode"));
            TestApp.Run("set OnlineTaikyokuSetUpManager.inputFieldClient.text \"abcd\"", "call OnlineTaikyokuSetUpManager.FriendClientButton()", "frames 3");
            Assert.Equal("True", TestApp.Print("NetworkManagerCustom.IsMatching"));
            Assert.Equal("True", TestApp.Print("NetworkManagerCustom.FriendMode"));
            Assert.Equal(peer, TestApp.Print("NetworkManagerCustom.HostGenerateId"));
            Assert.Equal(TestApp.Print("NetworkManagerCustom.FinalRoomName"), (string)Post("/Relay/Find", "generate_id", peer, "role", 1)["room"]);
        }

        [Fact]
        public void NoMatchInTimeStartsTheWaitingGameAndAPeerGoneLosesByDisconnect()
        {
            Start(505);
            // A time-out of 2 with 125 frames lets the search expire, so the app starts the
            // waiting game while it goes on searching.
            TestApp.Run("set ServerSave.MatchingTimeOutTime 2", "call NetworkManagerCustom.Instance.FindInternetMatch()", "frames 125");
            Assert.Equal("True", TestApp.Print("NetworkManagerCustom.IsWaiting"));
            Assert.Equal("True", TestApp.Print("OnlineGameController.netWaiting"));
            // The search goes on during the waiting game; when found, the match takes over.
            peer = System.Guid.NewGuid().ToString("N");
            // The app is already searching, so a single Find from the peer returns the room,
            // without the host step Pair uses.
            room = (string)Post("/Relay/Find", "generate_id", peer, "rate", 540)["room"];
            TestApp.Run("frames 3");
            Assert.Equal("True", TestApp.Print("OnlineGameController.networkSuccessDialog.activeSelf"));
            TestApp.Run("frames 125");
            Play(540);
            // The day's allowance drops from 3 to 2 once the game starts.
            Assert.Equal("2", TestApp.Print("SaveData.OnlineBattleLimitRest"));
            // The relay timeout drops to 200 ms, and the 300 ms sleep keeps the peer silent past
            // it, so the app finds the peer gone. The server is shared static state, so finally
            // restores 10 s whatever happens.
            server.RelayTimeout = System.TimeSpan.FromMilliseconds(200);
            try
            {
                System.Threading.Thread.Sleep(300);
                TestApp.Run("frames 10");
            }
            finally { server.RelayTimeout = System.TimeSpan.FromSeconds(10); }
            // 505 against 540: 16 + 35 * 0.04 = 17.4 won; the day's game is given back.
            Assert.Equal("522", TestApp.Print("SaveData.OnlineRate"));
            Assert.Equal("3", TestApp.Print("SaveData.OnlineBattleLimitRest"));
            Assert.Equal("True", TestApp.Print("OnlineGameController.networkDisconnectText1Win.gameObject.activeSelf"));
        }
    }
}
