/*
 * Checks how the app starts against the GameServer.Server that TestApp.Server sets up:
 * registration and login, general settings rows, a notice and maintenance, failure callbacks, the
 * online-battle limit's daily restore, and moving save data between devices by id and password.
 * Tests that change what the server serves swap its GeneralFile for an edited temporary copy and
 * restore the original in a finally block. A test that points the app at an address where nothing
 * listens calls TestApp.Server afterwards so that later tests reach the server again.
 */
using System;
using System.IO;
using JALNEDOR.Json;
using Xunit;

namespace Shogi.Tests
{
    /// <summary>The start against the server stand-in, the client layer and the save-data transfer.</summary>
    public class ServerTests
    {
        /// <summary>Points the game's Url setting at base (as TestApp.Server does).</summary>
        static void PointAt(string url)
        {
            // Reflection reads the Url singleton's private _default environment. Every later
            // request goes to the new address until something points the app elsewhere.
            object environment = typeof(JALNEDOR.Url).GetField("_default", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(JALNEDOR.Url.Instance);
            var android = (JALNEDOR.Url.Environment.Platform)environment.GetType().GetField("_android").GetValue(environment);
            android._production = url;
        }

        /// <summary>Serves the settings rows with each (text, replacement) pair replaced; returns the file served before.</summary>
        static string EditGeneral(GameServer.Server server, params string[] pairs)
        {
            // The original path is kept so that the caller can restore it; the original file
            // itself is never written.
            string original = server.GeneralFile, text = File.ReadAllText(original);
            // The pairs are read two at a time, so an odd trailing element throws. A text that is
            // not found leaves the file unchanged without any error.
            for (int i = 0; i < pairs.Length; i += 2) text = text.Replace(pairs[i], pairs[i + 1]);
            // A fresh temporary name for each call keeps edited copies from overwriting one
            // another.
            server.GeneralFile = Path.Combine(Path.GetTempPath(), "shogi-general-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(server.GeneralFile, text);
            return original;
        }

        [Fact]
        public void FirstStartRegistersAndTheSecondLogsInWithTheKeptId()
        {
            TestApp.Server();
            TestApp.Start();
            TestApp.Run("frames 3");
            string id = TestApp.Print("SaveData.GenerateId");
            // A first start gets its id from registration, a 32-digit hex string.
            Assert.Matches("^[0-9a-f]{32}$", id);
            Assert.Equal("True", TestApp.Print("MainManager.RegisterEnd"));

            TestApp.Restart();
            TestApp.Run("frames 3");
            Assert.Equal(id, TestApp.Print("SaveData.GenerateId"));
            bool known = false;
            // Login with the kept id must return that same id from the server.
            MainManager.User.Login(json => known = json.user.generateId == id, null);
            TestApp.Run("frames 2");
            Assert.True(known);
        }

        [Fact]
        public void AGeneralRowSetsItsValueAndTheServerDateRunsTheLogins()
        {
            GameServer.Server server = TestApp.Server();
            // Row 19's int1 is turned from 1 to 0, which the start reads into RankingUseSetting.
            string original = EditGeneral(server, "{ \"id\": 19, \"int1\": 1,", "{ \"id\": 19, \"int1\": 0,");
            try
            {
                TestApp.Start();
                TestApp.Run("frames 3");
                Assert.Equal("0", TestApp.Print("ServerSave.RankingUseSetting"));
                // This value comes from an unedited row; it shows that the other rows are still
                // applied.
                Assert.Equal("3", TestApp.Print("ServerSave.TitleRateDialogShowCount"));
                Assert.Equal("1", TestApp.Print("SaveData.TotalLogin"));
                // The limit time is the midnight after the current day, as the start sets it.
                Assert.Equal(DateTime.Now.Date.AddDays(1), DateTime.Parse(TestApp.Print("SaveData.OnlineBattleLimitTime"), System.Globalization.CultureInfo.InvariantCulture));
            }
            finally
            {
                server.GeneralFile = original;
            }
        }

        [Fact]
        public void ANoticeIsShownOnceAndMaintenanceStopsTheSearch()
        {
            GameServer.Server server = TestApp.Server();
            // Row 20 is switched on, and row 8's int2 is set to 1. The rest of the test expects a
            // notice at start and maintenance at the online button.
            string original = EditGeneral(server, "{ \"id\": 20, \"int1\": 0,", "{ \"id\": 20, \"int1\": 1,", "{ \"id\": 8, \"int1\": 12, \"int2\": 0,", "{ \"id\": 8, \"int1\": 12, \"int2\": 1,");
            try
            {
                TestApp.Start();
                TestApp.Run("frames 3");
                Assert.Equal("True", TestApp.Print("NoticeManager.noticeDialog.activeSelf"));
                Assert.Equal("お知らせ", TestApp.Print("NoticeManager.messageText.text"));
                // Closed with "don't show again": not shown at the next start.
                TestApp.Run("set NoticeManager.shownToggle.isOn true", "call NoticeManager.CloseButton()");
                TestApp.Restart();
                TestApp.Run("frames 3");
                Assert.NotEqual("お知らせ", TestApp.Print("NoticeManager.messageText.text"));
                TestApp.Run("call TitleManager.OnlineButton()", "frames 3");
                Assert.Equal("ただいまメンテナンス中です。", TestApp.Print("MaintenanceManager.serverText.text"));
                Assert.Equal("True", TestApp.Print("MaintenanceManager.gameObject.activeSelf"));
                // Maintenance stops the online search before any matching begins.
                Assert.Equal("False", TestApp.Print("NetworkManagerCustom.IsMatching"));
            }
            finally
            {
                server.GeneralFile = original;
            }
        }

        [Fact]
        public void RefusedOrUnknownRequestsRunTheFailureCallbacks()
        {
            GameServer.Server server = TestApp.Server();
            int failed = 0;
            // An unknown path must run the failure callback, while the success callback would set
            // -100. A login with an unknown id fails in the same way, so failed ends at 2.
            new JsonController<JsonBase>(server.Url + "/No/Such", json => failed = -100, () => failed++);
            MainManager.User.GenerateId = "unknown";
            MainManager.User.Login(null, () => failed++);
            TestApp.Run("frames 2");
            Assert.Equal(2, failed);

            // With nothing listening the start still ends: no id, no login bonus, the title login on the device's clock.
            PointAt("http://127.0.0.1:1");
            try
            {
                // The timer is reset so the last assertion shows that the failed start still set
                // it.
                TitleManager.OnlineTimerDateTime = default(DateTime);
                TestApp.Start();
                TestApp.Run("frames 3");
                Assert.Equal("", TestApp.Print("SaveData.GenerateId"));
                Assert.Equal("0", TestApp.Print("SaveData.TotalLogin"));
                Assert.NotEqual(default(DateTime), TitleManager.OnlineTimerDateTime);
            }
            finally
            {
                TestApp.Server();
            }
        }

        [Fact]
        public void TheOnlineLimitComesBackOnlyAfterTheRestoreTime()
        {
            TestApp.Start();
            // Now is 20:00, with the limit time at the following midnight.
            DateTime now = new DateTime(2024, 5, 1, 20, 0, 0);
            SaveData.OnlineBattleLimitRest = 0;
            SaveData.OnlineBattleLimitTime = "2024/05/02 00:00:00";
            TitleManager.TitleLogin(now);
            Assert.Equal(0, SaveData.OnlineBattleLimitRest);
            // The limit is not restored before the limit time. The timer runs the 4 hours until
            // midnight, which is 14400 seconds, compared to 0 decimal places.
            Assert.Equal(4 * 3600, TitleManager.OnlineRestoreTimer, 0);

            // Five hours later, at 01:00, the limit time has passed. The rest is refilled to the
            // maximum, and the limit time moves on by one day.
            TitleManager.TitleLogin(now.AddHours(5));
            Assert.Equal(SaveData.OnlineBattleLimitMax, SaveData.OnlineBattleLimitRest);
            Assert.Equal("2024/05/03 00:00:00", SaveData.OnlineBattleLimitTime);
        }

        [Fact]
        public void SaveDataMovesToAnotherDeviceWithIdAndPassword()
        {
            TestApp.Server();
            // An 8-character transfer id: "dev" followed by five hex digits, different in each
            // run.
            string id = "dev" + Guid.NewGuid().ToString("N").Substring(0, 5);
            TestApp.Start();
            // The first device holds 25 diamonds and sends its save data under this id and
            // password.
            TestApp.Run("frames 3", "set SaveData.Diamond 25", "scene Setting", "frames 1",
                "set SaveDataSend.saveDataInputChack[0].inputField.text \"" + id + "\"",
                "set SaveDataSend.saveDataInputChack[1].inputField.text \"pass1234\"",
                "call SaveDataSend.SaveDataSendButton()", "frames 2");
            Assert.Equal("True", TestApp.Print("SaveDataSend.completeDialog.activeSelf"));
            string first = TestApp.Print("SaveData.GenerateId");

            // A second device in a new directory. Sending the same id with no password ends in the
            // failure dialog.
            string other = TestApp.Start();
            TestApp.Run("frames 3", "scene Setting", "frames 1",
                "set SaveDataSend.saveDataInputChack[0].inputField.text \"" + id + "\"",
                "call SaveDataSend.SaveDataSendButton()", "frames 2");
            Assert.Equal("True", TestApp.Print("SaveDataSend.failureDialog.activeSelf"));
            string second = TestApp.Print("SaveData.GenerateId");

            // A wrong password fails, and the new device keeps its own 0 diamonds.
            TestApp.Run("set SaveDataReception.idInput.text \"" + id + "\"", "set SaveDataReception.passInput.text \"wrong123\"",
                "call SaveDataReception.InputChack()", "frames 6");
            Assert.Equal("True", TestApp.Print("SaveDataReception.failureDialog.activeSelf"));
            Assert.Equal("0", TestApp.Print("SaveData.Diamond"));

            // With the panel active again and the right password, the first device's data arrives.
            // The device takes over the first device's id, keeps its own id as
            // OldSaveDataGenerateId and records the transfer id.
            TestApp.Run("call SaveDataReception.gameObject.SetActive(true)", "set SaveDataReception.passInput.text \"pass1234\"",
                "call SaveDataReception.InputChack()", "frames 6");
            Assert.Equal("True", TestApp.Print("SaveDataReception.completeDialog.activeSelf"));
            Assert.Equal("25", TestApp.Print("SaveData.Diamond"));
            Assert.Equal(first, TestApp.Print("SaveData.GenerateId"));
            Assert.Equal(second, TestApp.Print("SaveData.OldSaveDataGenerateId"));
            Assert.Equal(id, TestApp.Print("UsedTakeover.Instance.Name"));
        }
    }
}
