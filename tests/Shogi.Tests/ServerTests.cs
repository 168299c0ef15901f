using System;
using System.IO;
using JALNEDOR.Json;
using UnityEngine;
using Xunit;

namespace Shogi.Tests
{
    /// <summary>The start against the server stand-in, the client layer and the save-data transfer.</summary>
    public class ServerTests
    {
        /// <summary>Points the game's Url setting at base (as TestApp.Server does).</summary>
        static void PointAt(string url)
        {
            object environment = typeof(JALNEDOR.Url).GetField("_default", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(JALNEDOR.Url.Instance);
            var android = (JALNEDOR.Url.Environment.Platform)environment.GetType().GetField("_android").GetValue(environment);
            android._production = url;
        }

        [Fact]
        public void FirstStartRegistersAndTheSecondLogsInWithTheKeptId()
        {
            TestApp.Server();
            TestApp.Start();
            TestApp.Run("frames 3");
            string id = TestApp.Print("SaveData.GenerateId");
            Assert.Matches("^[0-9a-f]{32}$", id);
            Assert.Equal("True", TestApp.Print("MainManager.RegisterEnd"));

            TestApp.Restart();
            TestApp.Run("frames 3");
            Assert.Equal(id, TestApp.Print("SaveData.GenerateId"));
            bool known = false;
            MainManager.User.Login(json => known = json.user.generateId == id, null);
            TestApp.Run("frames 2");
            Assert.True(known);
        }

        [Fact]
        public void AGeneralRowSetsItsValueAndTheServerDateRunsTheLogins()
        {
            GameServer.Server server = TestApp.Server();
            string original = server.GeneralFile;
            string edited = Path.Combine(Path.GetTempPath(), "shogi-general-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(edited, File.ReadAllText(original).Replace("{ \"id\": 19, \"int1\": 1,", "{ \"id\": 19, \"int1\": 0,"));
            server.GeneralFile = edited;
            try
            {
                TestApp.Start();
                TestApp.Run("frames 3");
                Assert.Equal("0", TestApp.Print("ServerSave.RankingUseSetting"));
                Assert.Equal("3", TestApp.Print("ServerSave.TitleRateDialogShowCount"));
                Assert.Equal("1", TestApp.Print("SaveData.TotalLogin"));
                Assert.Equal(DateTime.Now.Date.AddDays(1), DateTime.Parse(TestApp.Print("SaveData.OnlineBattleLimitTime"), System.Globalization.CultureInfo.InvariantCulture));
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
            new JsonController<JsonBase>(server.Url + "/No/Such", json => failed = -100, () => failed++);
            MainManager.User.GenerateId = "unknown";
            MainManager.User.Login(null, () => failed++);
            TestApp.Run("frames 2");
            Assert.Equal(2, failed);

            // With nothing listening the start still ends: no id, no login bonus, the title login on the device's clock.
            PointAt("http://127.0.0.1:1");
            try
            {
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
            DateTime now = new DateTime(2024, 5, 1, 20, 0, 0);
            SaveData.OnlineBattleLimitRest = 0;
            SaveData.OnlineBattleLimitTime = "2024/05/02 00:00:00";
            TitleManager.TitleLogin(now);
            Assert.Equal(0, SaveData.OnlineBattleLimitRest);
            Assert.Equal(4 * 3600, TitleManager.OnlineRestoreTimer, 0);

            TitleManager.TitleLogin(now.AddHours(5));
            Assert.Equal(SaveData.OnlineBattleLimitMax, SaveData.OnlineBattleLimitRest);
            Assert.Equal("2024/05/03 00:00:00", SaveData.OnlineBattleLimitTime);
        }

        [Fact]
        public void SaveDataGoesOutAndBackWithTheTypesOfItsValues()
        {
            TestApp.Start();
            PlayerPrefs.SetInt("DiamondSave", 25);
            PlayerPrefs.SetFloat("PetitVipRestTimeSave", 1.5f);
            PlayerPrefs.SetString("UserKifuSave1", "{\"kifu\":\"7g7f\"}");
            UsedTakeover.Instance.Uid = "device";
            var data = new UserSaveData();
            data.Save();
            string json = data.ToJSON();

            PlayerPrefs.DeleteAll();
            data.FromJSON(json).Load();
            Assert.Equal(25, PlayerPrefs.GetInt("DiamondSave"));
            Assert.Equal(1.5f, PlayerPrefs.GetFloat("PetitVipRestTimeSave"));
            Assert.Equal("{\"kifu\":\"7g7f\"}", PlayerPrefs.GetString("UserKifuSave1"));
            Assert.False(PlayerPrefs.HasKey("TakeoverUid"));
        }

        [Fact]
        public void SaveDataMovesToAnotherDeviceWithIdAndPassword()
        {
            TestApp.Server();
            string id = "dev" + Guid.NewGuid().ToString("N").Substring(0, 5);
            TestApp.Start();
            TestApp.Run("frames 3", "set SaveData.Diamond 25", "scene Setting", "frames 1",
                "set SaveDataSend.saveDataInputChack[0].inputField.text \"" + id + "\"",
                "set SaveDataSend.saveDataInputChack[1].inputField.text \"pass1234\"",
                "call SaveDataSend.SaveDataSendButton()", "frames 2");
            Assert.Equal("True", TestApp.Print("SaveDataSend.completeDialog.activeSelf"));
            string first = TestApp.Print("SaveData.GenerateId");

            string other = TestApp.Start();
            TestApp.Run("frames 3", "scene Setting", "frames 1",
                "set SaveDataSend.saveDataInputChack[0].inputField.text \"" + id + "\"",
                "call SaveDataSend.SaveDataSendButton()", "frames 2");
            Assert.Equal("True", TestApp.Print("SaveDataSend.failureDialog.activeSelf"));
            string second = TestApp.Print("SaveData.GenerateId");

            TestApp.Run("set SaveDataReception.idInput.text \"" + id + "\"", "set SaveDataReception.passInput.text \"wrong123\"",
                "call SaveDataReception.InputChack()", "frames 6");
            Assert.Equal("True", TestApp.Print("SaveDataReception.failureDialog.activeSelf"));
            Assert.Equal("0", TestApp.Print("SaveData.Diamond"));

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
