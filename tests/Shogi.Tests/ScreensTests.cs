/*
 * Drives the game's online screens through TestApp, which runs command strings ("call", "set",
 * "scene", "frames n", "texts") in the running app, while Print reads a member back as text. Each
 * test first starts one or more devices with Device, which also points the app at the
 * GameServer.Server from TestApp.Server. It then fills that server through the game's own send
 * methods (SendGame, InsertOnlineTag) or through a prepared JSON file, and opens the screen under
 * test. Requests answer through callbacks, so "frames n" always comes before an assertion reads
 * what a request produced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Shogi.Tests
{
    /// <summary>The online screens on the server stand-in: records, review tags, rankings and user events.</summary>
    public class ScreensTests
    {
        /// <summary>
        /// The one move record that every SendGame game stores for both players; the review
        /// assertions ("8 / 9", the tag at move 9) depend on its length.
        /// </summary>
        const string Kifu = "7776FU3334FU2726FU4344FU2625FU2233KA5968OU8222HI";

        /// <summary>
        /// The "N" format gives 32 lowercase hex digits with no hyphens. It is used for play ids
        /// and for the ids of players that never start a device of their own.
        /// </summary>
        static string Id()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// A start on a device (a new one without dir) of this user, with the server stand-in; the device in hand is
        /// put away first. Returns the user's id: the one the server gave at the first start, else a new one.
        /// </summary>
        static string Device(string name, ref string dir)
        {
            TestApp.Run("quit");
            TestApp.Server();
            // A null dir starts a new device and writes its directory back into the caller's
            // variable. Passing the same variable later restarts that device with its saved data;
            // the tag test switches between two players this way.
            if (dir == null) dir = TestApp.Start();
            else TestApp.Start(dir);
            // Two frames let the start's register or login request answer before GenerateId is
            // read.
            TestApp.Run("frames 2");
            // When the start left GenerateId empty, as the unreachable-server test shows it can, a
            // random id is set so the user can still be addressed on the server.
            if (SaveData.GenerateId == "") TestApp.Run("set SaveData.GenerateId \"" + Id() + "\"");
            TestApp.Run("set SaveData.UserName \"" + name + "\"");
            return SaveData.GenerateId;
        }

        /// <summary>
        /// For a device that is used once: its directory is dropped, so it can't be restarted
        /// later.
        /// </summary>
        static string Device(string name)
        {
            string dir = null;
            return Device(name, ref dir);
        }

        /// <summary>Both players' records of one game, sent as OnlineGameController sends them (a sente).</summary>
        static void SendGame(string playId, string a, string aName, string b, string bName, int aResult)
        {
            // The sente record has a as player 0 with aResult as a's own result; the tests read 0
            // as a win and 2 as a draw.
            OnlineRecord.SendOnlineRecord(playId, a, b, aName, bName, 0, Kifu, 10, 12, aResult, 8, 300, "3,201", "", "", 0, 0);
            // The gote record swaps the two players and turns the result around with 1 - aResult,
            // keeping 2 (a draw) as it is. For example, aResult 0 gives b a 1, and aResult 1 gives
            // b a 0.
            OnlineRecord.SendOnlineRecord(playId, b, a, bName, aName, 1, Kifu, 12, 10, aResult == 2 ? 2 : 1 - aResult, 8, 300, "7", "", "", 0, 0);
            // The opening row for the same playId, sent with fixed arguments; the record detail's
            // opening and castle names come from the server's rows for the game.
            Senkei.SendSenkei(a, b, 760, 850, playId, aResult, 3, 0, 0, 201, 0, 0, 1, 1, 2);
            // Lets all three requests reach the server before the caller opens any screen.
            TestApp.Run("frames 2");
        }

        /// <summary>The own online records, through the title's button.</summary>
        static string OpenRecords()
        {
            // Returns the "texts" dump of the records screen, a "name: value" line for each shown
            // text.
            return TestApp.Run("call OnlineRecordScene.OpenOnlineRecordScene()", "frames 3", "texts");
        }

        /// <summary>
        /// The callback sets tags only when the reply arrives, which is why the frames run first.
        /// If no reply comes, this returns null and the caller's assertion fails on it.
        /// </summary>
        static List<OnlineTagDto> Tags(string playId)
        {
            List<OnlineTagDto> tags = null;
            OnlineTag.GetOnlineTagPlayList(playId, json => tags = json.onlineTagList);
            TestApp.Run("frames 2");
            return tags;
        }

        [Fact]
        public void RecordsListThisPlayersStoredGamesWithTheirDetail()
        {
            // The two other players are only ids with no device. The third game is between the two
            // of them, so it must stay out of the device user's list.
            string hanako = Id(), jiro = Id();
            string me = Device("Taro");
            SendGame(Id(), me, "Taro", hanako, "Hanako", 0);
            SendGame(Id(), jiro, "Jiro", me, "Taro", 2);
            SendGame(Id(), hanako, "Hanako", jiro, "Jiro", 0);

            string texts = OpenRecords();
            // Taken before any detail is opened; it serves as the baseline for the history count
            // checked later.
            int opened = int.Parse(TestApp.Print("OnlineRecordManager.opendRireki.Count"));
            // Exactly two rows are expected: the device user's two games, and not the game between
            // the others.
            Assert.Equal(2, texts.Split("enemyNameText:").Length - 1);
            Assert.Contains("enemyNameText: Hanako", texts);
            Assert.Contains("resultText: 勝ち", texts);
            Assert.Contains("enemyNameText: Jiro", texts);
            Assert.Contains("resultText: 引き分け", texts);
            // The date text uses the device's local clock in yyyy/MM/dd.
            Assert.Contains("dateText: " + DateTime.Now.ToString("yyyy/MM/dd"), texts);

            // The newest first: the draw with Jiro, where Taro played gote.
            TestApp.Run("call OnlineRecordItem[0].DetailButton()");
            Assert.Equal("Jiro", TestApp.Print("OnlineRecordManager.kifuDetail.enemyName"));
            Assert.Equal("向かい飛車", TestApp.Print("OnlineRecordManager.kifuDetail.senpouName[0]"));
            // The second row is the older game, the win in which the device user played sente.
            TestApp.Run("call OnlineRecordItem[1].DetailButton()");
            Assert.Equal("Taro(先手)の勝ち", TestApp.Print("OnlineRecordManager.kifuDetail.winName"));
            Assert.Equal("四間飛車", TestApp.Print("OnlineRecordManager.kifuDetail.senpouName[0]"));
            Assert.Equal("美濃囲い", TestApp.Print("OnlineRecordManager.kifuDetail.kakoiName[0]"));

            // The opening's games, and the title clears the history both lists pushed to.
            texts = TestApp.Run("call OnlineRecordManager.kifuDetail.SenkeiKifuOpen(3)", "frames 3", "texts");
            Assert.Equal("美濃囲い", TestApp.Print("OnlineSenkeiManager.senkeiText"));
            Assert.Contains("enemyNameText: Hanako", texts);
            Assert.Equal((opened + 1).ToString(), TestApp.Print("OnlineRecordManager.opendRireki.Count"));
            TestApp.Run("call OnlineSenkeiManager.TitleScene()", "frames 3");
            Assert.Equal("0", TestApp.Print("OnlineRecordManager.opendRireki.Count"));
        }

        [Fact]
        public void ATagIsCreatedLikedByTheOtherPlayerAndDeletedByItsOwner()
        {
            // Both device directories are kept in these variables so that each player can be
            // restarted with their own saved data.
            string hanakoDevice = null, taroDevice = null, playId = Id();
            string hanako = Device("Hanako", ref hanakoDevice);
            string taro = Device("Taro", ref taroDevice);
            SendGame(playId, taro, "Taro", hanako, "Hanako", 0);

            // Taro replays the game, plays on from move 8 for both sides and saves a tag.
            OpenRecords();
            // After skipping to move 8, the two selected squares make the tag's move. It is saved
            // as tag_process and becomes the 9th move, as the dropdown label shows. The 150 frames
            // cover the save request.
            TestApp.Run("call OnlineRecordItem[0].ReplayButton()", "frames 3",
                "call OnlineKansouGameController.SkipToTurn(8)", "call OnlineKansouGameController.CreateTagButton()", "frames 2",
                "call OnlineKansouGameController.panelNodeArray[2][2].Select()", "call OnlineKansouGameController.panelNodeArray[3][3].Select()", "frames 20",
                "set OnlineKansouGameController.tagCommentIf.text \"角を引く\"", "call OnlineKansouGameController.IFValueChanged()",
                "call OnlineKansouGameController.SaveTagButton()", "frames 150");
            Assert.Equal("付箋 9手目", TestApp.Print("OnlineKansouGameController.tagSelectDropdown.options[0].text"));
            OnlineTagDto tag = Assert.Single(Tags(playId));
            Assert.Equal("8877KA", tag.tag_process);
            Assert.Equal("角を引く", tag.tag_comment);

            // Hanako sees it as new in her copy of the game, shows it and likes it once.
            Device("Hanako", ref hanakoDevice);
            OpenRecords();
            TestApp.Run("call OnlineRecordItem[0].ReplayButton()", "frames 3");
            // The " New" suffix marks a tag that this user has not seen yet.
            Assert.Equal("付箋 9手目 New", TestApp.Print("OnlineKansouGameController.tagSelectDropdown.options[0].text"));
            TestApp.Run("call OnlineKansouGameController.NowTagDtoSet()", "call OnlineKansouGameController.TagShowButton()", "frames 3");
            Assert.Equal("角を引く", TestApp.Print("OnlineKansouGameController.tagShowCommenText"));
            // Showing the tag puts the board at move 8 of 9, the position just before the tagged
            // move.
            Assert.Equal("8 / 9", TestApp.Print("OnlineKansouGameController.kifuPlayTurnText"));
            TestApp.Run("call OnlineKansouGameController.TagLikeButton()", "frames 2");
            // The guard is shown after the first like and keeps the like button from being pressed
            // again, so the server counts exactly 1.
            Assert.Equal("True", TestApp.Print("OnlineKansouGameController.tagLikeGuard.activeSelf"));
            Assert.Equal(1, Tags(playId)[0].like_count);
            TestApp.Run("call OnlineKansouGameController.TagShowQuitButton()", "frames 3");

            // Taro deletes his tag; it is gone from the game.
            Device("Taro", ref taroDevice);
            OpenRecords();
            TestApp.Run("call OnlineRecordItem[0].ReplayButton()", "frames 3", "call OnlineKansouGameController.NowTagDtoSet()", "frames 1");
            // For the tag's owner the owner guard stays hidden, which leaves the delete button
            // usable.
            Assert.Equal("False", TestApp.Print("OnlineKansouGameController.tagSelectOwnerGuard.activeSelf"));
            TestApp.Run("call OnlineKansouGameController.TagDeleteButton()", "frames 150");
            Assert.Empty(Tags(playId));
            // The deletion reaches both the server and the dropdown, which ends with no options at
            // all.
            Assert.Equal("0", TestApp.Print("OnlineKansouGameController.tagSelectDropdown.options.Count"));
        }

        [Fact]
        public void TheTagTabsListTheSharedOrTheOwnTagsAndOneSentAsNGIsGone()
        {
            string playId = Id(), sachi = Id();
            string me = Device("Kenta");
            SendGame(playId, me, "Kenta", sachi, "Sachi", 0);
            // Two tags are inserted straight on the server, one owned by the device user and one
            // by the other player's id, both on the same game.
            OnlineTag.InsertOnlineTag(0, 0, playId, me, 5, "Kenta", 5, 5, "Kenta", "Sachi", 8, "8877KA", "角を引く");
            OnlineTag.InsertOnlineTag(0, 1, playId, sachi, 5, "Sachi", 5, 5, "Sachi", "Kenta", 4, "2625FU", "歩を伸ばす");
            // Tab 3 lists the shared tags of any owner, while tab 2 lists only the device user's
            // own.
            string shared = TestApp.Run("frames 2", "scene KifuplaySetUp", "call OnOffLineKifuManager.TabChange(3)", "frames 2", "texts");
            Assert.Contains("ownerNameText: Sachi", shared);
            Assert.Contains("ownerNameText: Kenta", shared);
            string own = TestApp.Run("call OnOffLineKifuManager.TabChange(2)", "frames 2", "texts");
            Assert.Contains("ownerNameText: Kenta", own);
            Assert.DoesNotContain("ownerNameText: Sachi", own);
            TestApp.Run("call OnOffLineKifuManager.TabChange(3)", "frames 2");
            // Only active items are searched, so that hidden items from the other tab are skipped.
            // The other player's tag is picked by owner_id and reported as NG.
            Commands.Instances(typeof(TagSelectItem)).Cast<TagSelectItem>().First(i => i.isActiveAndEnabled && i.onlineTagDto.owner_id == sachi).NGSendButton();
            // NG is only sent once it is confirmed, and afterwards the tag is gone from the shared
            // list.
            string left = TestApp.Run("call TagSelectManager.NGConfirm()", "frames 2", "texts");
            Assert.Contains("ownerNameText: Kenta", left);
            Assert.DoesNotContain("ownerNameText: Sachi", left);

            // The own tag's game opens for review at the tag's move.
            TestApp.Run("call OnOffLineKifuManager.TabChange(2)", "frames 2", "call TagSelectItem[0].RecordShowButton()", "frames 5");
            Assert.Equal("8 / 9", TestApp.Print("OnlineKansouGameController.kifuPlayTurnText"));
        }

        [Fact]
        public void OpeningRankingOrdersTheServersRowsByWinRate()
        {
            TestApp.Start();
            // 棒銀 1 win in 4, 四間飛車 2 in 2, 中飛車 2 in 4.
            GameServer.Server server = TestApp.Seeded(("{\"senkeiRate\":[{\"senkei_id\":2,\"count\":4,\"win\":1,\"insert_datetime\":\"NOW\"},"
                + "{\"senkei_id\":3,\"count\":2,\"win\":2,\"insert_datetime\":\"NOW\"},{\"senkei_id\":5,\"count\":4,\"win\":2,\"insert_datetime\":\"NOW\"}]}")
                .Replace("NOW", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")), out _);
            // The finally block stops the seeded server and points the app back at the default
            // server even when an assertion fails, so later tests still reach a working server.
            try
            {
                string texts = TestApp.Run("frames 2", "scene SenkeiRanking", "frames 3", "texts");
                // Only the lines of cloned row objects are kept, and the text after ": " is taken
                // from each. That gives rank, opening name and rate for each row in display order.
                Assert.Equal(new[] { "1st", "四間飛車", "100.0%", "2nd", "中飛車", "50.0%", "3rd", "棒銀", "25.0%" },
                    texts.Split('\n').Where(l => l.Contains("(Clone)/")).Select(l => l.Split(": ")[1].Trim()));
            }
            finally { server.Stop(); TestApp.Server(); }
        }

        [Fact]
        public void MyPageKeepsAndSendsANewNameAndRefusesAnEmptyOne()
        {
            string me = Device("Taro");
            // An empty name is entered with the dialog open. It must leave the saved name
            // unchanged and keep the dialog open.
            TestApp.Run("scene MyPage", "frames 2", "call MyPageManager.registerNameDialog.SetActive(true)",
                "set MyPageManager.registerInputField.text \"\"", "call MyPageManager.NameRegistration()");
            Assert.Equal("Taro", TestApp.Print("SaveData.UserName"));
            Assert.Equal("True", TestApp.Print("MyPageManager.registerNameDialog.activeSelf"));
            // A non-empty name is saved, shown on the page and closes the dialog.
            TestApp.Run("set MyPageManager.registerInputField.text \"Hanako\"", "call MyPageManager.NameRegistration()", "frames 2");
            Assert.Equal("Hanako", TestApp.Print("SaveData.UserName"));
            Assert.Equal("Hanako", TestApp.Print("MyPageManager.userNameText.text"));
            Assert.Equal("False", TestApp.Print("MyPageManager.registerNameDialog.activeSelf"));
            List<OnlineDto> sent = null;
            // The server's user row for this id is read back, which proves the new name was sent
            // and not only stored on the device.
            new Online().GetOnline(me, json => sent = json.onlineList, null);
            TestApp.Run("frames 2");
            Assert.Equal("Hanako", Assert.Single(sent).name);
        }

        [Fact]
        public void RankingShowsThisUsersPlaceSharedOnATie()
        {
            // Wins of the day and the month as the game counts them: 40, then 39 and 39.
            foreach (var user in new[] { Tuple.Create("Ichiro", 39), Tuple.Create("Jiro", 38), Tuple.Create("Taro", 38) })
            {
                Device(user.Item1);
                // The property setter is called to turn ranking sending on before both scores are
                // set. The score check then sends them, and the two frames let that request
                // finish.
                TestApp.Run("call ServerSave.set_RankingSendSetting(1)", "set SaveData.OnlineRankingDailyScore " + user.Item2,
                    "set SaveData.OnlineRankingMonthlyScore " + user.Item2, "call RankingManager.RankingScorePlusCheck(true)", "frames 2");
            }

            TestApp.Run("scene OnlineRanking", "frames 3");
            // The last device's user shares the second place with the other player who has the
            // same count, and the top score sits above them.
            Assert.Equal("2位", TestApp.Print("RankingManager.userRankText"));
            Assert.Equal("39勝", TestApp.Print("RankingManager.userScoreText"));
            Assert.Equal("True", TestApp.Print("RankingManager.rankGameObject[1].activeSelf"));
            // Switching to the other ranking leaves the place unchanged, because the daily and
            // monthly scores were set to the same values.
            TestApp.Run("call RankingManager.RankingChange(1)", "frames 3");
            Assert.Equal("2位", TestApp.Print("RankingManager.userRankText"));
        }

        [Fact]
        public void AnEventRewardIsGrantedOnce()
        {
            // A server stand-in holding an event (event 7 of the app's reward table, in Japanese).
            string file = Path.Combine(Path.GetTempPath(), "shogi-event-" + Id() + ".json");
            // The event runs from a day ago to nine days ahead, so it is active at the title
            // screen's start.
            string start = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"), end = DateTime.Now.AddDays(9).ToString("yyyy-MM-dd HH:mm:ss");
            File.WriteAllText(file, "{\"userEventMaster\":[{\"id\":1,\"active\":1,\"event_id\":7,\"event_name\":\"e\",\"language\":1,\"event_type\":6,"
                + "\"text_title\":\"王手イベント\",\"text_message\":\"\",\"text_period\":\"\",\"text_attention\":\"\",\"start_dateTime\":\"" + start
                + "\",\"end_dateTime\":\"" + end + "\",\"app_ver\":\"1.0.0\"}]}");
            // A server is started on this file only, apart from the one TestApp.Server returns, so
            // that the title's event request gets this event.
            var server = new GameServer.Server(0, file);
            server.Start();
            try
            {
                Device("Taro");
                // Reflection sets the Url singleton's Android production address to this server.
                // It is done after Device, which points the app at the default server and would
                // otherwise override it.
                object environment = typeof(JALNEDOR.Url).GetField("_default", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(JALNEDOR.Url.Instance);
                ((JALNEDOR.Url.Environment.Platform)environment.GetType().GetField("_android").GetValue(environment))._production = server.Url;
                TestApp.Run("scene Title", "frames 3");
                Assert.Equal("王手イベント", TestApp.Print("UserEventManager.descriptionTitleText"));
                Assert.Equal("王手を10回される", TestApp.Print("UserEventManager.userEventRewardItemList[0].conditionText"));
                Assert.Equal("False", TestApp.Print("UserEventManager.userEventRewardItemList[0].receivedFilter.activeSelf"));

                // The online game's judge, as its scene holds it: 10 checks received give 1 koban once.
                var judge = new GameObject("UserEventGameJudge").AddComponent<UserEventGameJudge>();
                // Fills the judge's fields as the scene would, so that EventJudge can run outside
                // the game scene.
                SceneBuilder.Fill(judge, new List<Component>(), 0);
                int koban = SaveData.Diamond;
                judge.EventJudge(true, 6, 1, 10);
                // The count adds up to 15, but the 10-check reward was already granted, so the
                // koban count rises by one only once.
                judge.EventJudge(true, 6, 1, 5);
                Assert.Equal(koban + 1, SaveData.Diamond);
                // A loss counts too for checks: 40 received give the avatar of row 2.
                judge.EventJudge(false, 6, 1, 25);
                Assert.Equal(koban + 1, SaveData.Diamond);
                Assert.Equal(1, SaveData.OnlineIconBuyLoad((int)AvatarCategory.Decoration, 27));

                // Shown as received at the next start.
                TestApp.Restart();
                TestApp.Run("frames 3");
                Assert.Equal("True", TestApp.Print("UserEventManager.userEventRewardItemList[0].receivedFilter.activeSelf"));
                Assert.Equal("True", TestApp.Print("UserEventManager.userEventRewardItemList[1].receivedFilter.activeSelf"));
                Assert.Equal("False", TestApp.Print("UserEventManager.userEventRewardItemList[2].receivedFilter.activeSelf"));
            }
            finally
            {
                // The static event master is cleared so that later tests start without this event.
                // The app is then pointed back at the default server.
                UserEventManager.NowUserEventMaster = null;
                server.Stop();
                TestApp.Server();
            }
        }
    }
}
