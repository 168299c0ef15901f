/*
 * Drives the game's kifu, lesson, help, settings and record screens through TestApp's scripted
 * commands and checks the results on disk, in saved data and in on-screen text. Each test calls
 * TestApp.Start, seeds records through Save, then sends scene, frames, call, set and key commands
 * with TestApp.Run and reads values back as strings with TestApp.Print. In Game and in every kifu
 * string, each move takes six characters: the from-square, the to-square, then a piece code, with
 * 00 as the from-square of a drop. Process-wide state is put back in finally blocks: the seeded
 * server in the kifu-id test and Kyokumen.TeaiString in the settings test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace Shogi.Tests
{
    /// <summary>The kifu list, replay and export, joseki lessons, help, settings and records, through their scenes.</summary>
    public class KifuTests
    {
        // 7六歩 3四歩 2二角成 同銀 4五角打: a move, a promotion, 同 and a drop.
        const string Game = "7776FU3334FU8822UM3122GI0045KA";

        /// <summary>A finished game saved to the first free slot as GameController and its result screen save it.</summary>
        internal static void Save(string kifu, int level, int result, string title)
        {
            // The eighth argument is the move count, six characters per move: Game's 30 characters
            // give 5 and "2726FU8384FU" gives 2. Level and result pass through as given; the other
            // fields are fixed.
            var klud = new KifuLocalUserData(1, string.Empty, kifu, level, result, 1, 90, kifu.Length / 6, 0, 0, 0, Application.version,
                0, 0, 0, string.Empty, string.Empty, string.Empty, DateTime.Now.ToString(), DateTime.Now.ToString(), 0);
            // Asserting here stops the test at a failed save instead of later, where it would only
            // show up as a missing slot.
            Assert.True(KifuLocalUserDataManager.KifuSave(klud, title));
        }

        static string Title(int slot)
        {
            // Returns null through ?. when the slot holds no record, which is how the rename test
            // shows slot 3 empty.
            return KifuLocalUserDataManager.KifuLoadDirect(slot)?.string01;
        }

        [Fact]
        public void KifAndCsaTextOfAShortGame()
        {
            // The returned folder is the one the exports write into, under its KIF and CSA
            // subfolders.
            string dir = TestApp.Start();
            Save(Game, 2, 0, "A");
            // SetExportNum on the first item picks that record for the three exports that follow
            // it.
            TestApp.Run("scene KifuplaySetUp", "frames 2", "call KifuItem[0].SetExportNum()",
                "call KifuExport.ExportKif()", "call KifuExport.ExportCsa()", "call KifuExport.ClipBoardKifExport()");
            Encoding sjis = Encoding.GetEncoding("shift_jis");
            string kif = File.ReadAllText(Path.Combine(dir, "KIF", "Kifu0.kif"), sjis);
            string csa = File.ReadAllText(Path.Combine(dir, "CSA", "Kifu0.csa"), sjis);
            Assert.Contains("手合割：平手", kif);
            // Move lines start with three spaces. Substring(5, …) drops the move-number columns
            // and stops before " (", the start of the time column, leaving the move and its
            // from-square. The drop 0045KA has no square and gets 打, 3122GI lands where the
            // previous move landed and gets 同, and the list ends with 投了.
            Assert.Equal(new[] { "７六歩(77)", "３四歩(33)", "２二角成(88)", "同　銀(31)", "４五角打", "投了" },
                kif.Split("\r\n").Where(l => l.StartsWith("   ")).Select(l => l.Substring(5, l.IndexOf(" (") - 5)));
            Assert.StartsWith("V2.2", csa);
            // A lone + line names sente as the first player, then the moves alternate + and - with
            // their six-character codes unchanged, and %TORYO closes the game.
            Assert.Contains("+\r\n+7776FU\r\n-3334FU\r\n+8822UM\r\n-3122GI\r\n+0045KA\r\n%TORYO", csa);
            // The clipboard copy is read from the UniClipboard stub's text. Trailing whitespace is
            // trimmed on both sides before the comparison.
            Assert.Equal(kif.TrimEnd(), TestApp.Print("UniClipboard.text").TrimEnd());
            // Each export goes to a new numbered file, whatever order the folder lists them in.
            TestApp.Run("call KifuExport.ExportKif()", "call KifuExport.ExportKif()", "call KifuExport.ExportKif()", "call KifuExport.ExportKif()");
            // One file from the first export plus four more gives five.
            Assert.Equal(5, Directory.GetFiles(Path.Combine(dir, "KIF")).Length);
        }

        [Fact]
        public void RenameAndDeleteKeepTheSlotsCompact()
        {
            TestApp.Start();
            Save(Game, 2, 0, "A");
            // Level -1 and result 2 are taken as given; slot order is A, B, C.
            Save("2726FU8384FU", -1, 2, "B");
            Save("7776FU", 5, 1, "C");
            TestApp.Run("scene KifuplaySetUp", "frames 2");
            // GameEnd saves a draw as 2.
            Assert.Equal(new[] { "勝ち", "引き分け", "負け" }, Enumerable.Range(0, 3).Select(i => TestApp.Print($"KifuItem[{i}].winText.text")));
            // Renames the record in slot 2 (B), then deletes slot 1 (A). The later records move
            // down one slot, so the renamed B ends in slot 1, C in slot 2 and slot 3 is empty.
            TestApp.Run("call KifuItem[1].Tap()", "set KifuLocalUserDataManager.inputField.text \"改名\"", "call KifuLocalUserDataManager.kifuCommentSetButton()",
                "call KifuItem[0].Tap()", "call KifuLocalUserDataManager.KifuDeleteButton()", "frames 1");
            Assert.Equal(new[] { "改名", "C", null }, new[] { Title(1), Title(2), Title(3) });
            // Two records out of the ten slots there are before any are bought.
            Assert.Equal("保存枠 2/10", TestApp.Print("KifuLocalUserDataManager.kifuDataNumText.text"));
            Assert.Equal("2", TestApp.Print("SaveData.UserKifuCount"));

            // Ten more slots cost 25 小判; without them the shop opens and nothing is spent.
            TestApp.Run("set SaveData.Diamond 24", "call DiamondExchangeManager.DiamondExchange()");
            // With 24 小判, one short of 25, the extension stays at 0.
            Assert.Equal("0", TestApp.Print("SaveData.KifuExtention"));
            TestApp.Run("set SaveData.Diamond 30", "call DiamondExchangeManager.DiamondExchange()");
            // 30 − 25 leaves 5, and the capacity shown goes from 10 to 20.
            Assert.Equal("5", TestApp.Print("SaveData.Diamond"));
            Assert.Equal("保存枠 2/20", TestApp.Print("KifuLocalUserDataManager.kifuDataNumText.text"));

            // Once the last record is deleted, a comment has no record to go to.
            TestApp.Run("call KifuItem[1].Tap()", "call KifuLocalUserDataManager.KifuDeleteButton()", "frames 1",
                "set KifuLocalUserDataManager.inputField.text \"X\"", "call KifuLocalUserDataManager.kifuCommentSetButton()");
            // Item 1 is now C. Deleting it leaves one record, and the comment given afterwards
            // does not raise the count.
            Assert.Equal("1", TestApp.Print("SaveData.UserKifuCount"));
        }

        [Fact]
        public void ReplayGoesToTheEndAndBack()
        {
            TestApp.Start();
            Save(Game, 2, 0, "A");
            // The 30 frames let the move animation finish before the turn counter is read.
            TestApp.Run("scene KifuplaySetUp", "frames 2", "call KifuItem[0].Replay()", "frames 2", "call KifuPlay.NextTurn()", "frames 30");
            Assert.Equal("1 / 5", TestApp.Print("KifuPlay.turnText.text"));
            TestApp.Run("call KifuPlay.SkipToGameEndTurn()");
            // The last move is 0045KA, so this square holds the dropped bishop once the replay is
            // at its end.
            Assert.Equal("KA", TestApp.Print("KifuPlay.gameProgram.kyokumen.Board[5][6]"));
            // The evaluation bar has moved away from its even 0.5 after showing the final
            // position.
            Assert.NotEqual("0.5", TestApp.Print("KifuPlay.situationManager_oldVer.situationBar.fillAmount"));
            TestApp.Run("call KifuPlay.BackTurn()", "frames 30");
            Assert.Equal("4 / 5", TestApp.Print("KifuPlay.turnText.text"));
            // Stepping back undoes the drop: the square empties and the bishop returns to the
            // first player's hand.
            Assert.Equal("EMPTY", TestApp.Print("KifuPlay.gameProgram.kyokumen.Board[5][6]"));
            Assert.Equal("1", TestApp.Print("KifuPlay.gameProgram.kyokumen.Hand[0][6]"));
        }

        [Fact]
        public void AKifuIsLoadedByItsIdAndAnUnknownIdFails()
        {
            TestApp.Start();
            // The seeded server knows only kifu id 1, inserted with Game. The out value is not
            // needed.
            GameServer.Server server = TestApp.Seeded("{\"gameHistory\":[{\"kind\":\"InsertKifu2\",\"id\":1,\"kifu\":\"" + Game + "\"}]}", out _);
            try
            {
                TestApp.Run("scene KifuplaySetUp", "frames 2", "set KifuPlaySetUpManager.idInputField.text \"1\"", "call KifuPlaySetUpManager.LoadData()", "frames 2");
                Assert.Equal("ロードに成功したよ", TestApp.Print("KifuPlaySetUpManager.dataText.text"));
                TestApp.Run("call KifuPlaySetUpManager.KifuPlayGo()", "frames 2", "call KifuPlay.SkipToGameEndTurn()");
                Assert.Equal("KA", TestApp.Print("KifuPlay.gameProgram.kyokumen.Board[5][6]"));
                TestApp.Run("scene KifuplaySetUp", "frames 2", "set KifuPlaySetUpManager.idInputField.text \"2\"", "call KifuPlaySetUpManager.LoadData()", "frames 2");
                // An id the server does not know, 2, gives the error text instead.
                Assert.Equal("通信エラーまたは該当の棋譜データが無いよ", TestApp.Print("KifuPlaySetUpManager.dataText.text"));
            }
            finally { server.Stop(); TestApp.Server(); }
        }

        [Fact]
        public void ALessonLeavesTheUsersSlotsAlone()
        {
            TestApp.Start();
            Save(Game, 2, 0, "A");
            // Snapshot of the user's slot 1, compared again once the lesson is over.
            string before = TestApp.Print("SaveData.UserKifuLoad(1)");
            TestApp.Run("scene JosekiLearnSetUp", "frames 2", "call JosekiLearnItem[0].Replay()", "frames 2");
            // Opening lesson 0 shows page 0 of 15 and marks the lesson as shown.
            Assert.Equal("0 / 15", TestApp.Print("JosekiLearn.turnText.text"));
            Assert.Equal("1", TestApp.Print("SaveData.JosekiLearnShownLoad(1)"));
            TestApp.Run("call JosekiLearn.NextTurn()", "frames 30");
            Assert.Equal("棒銀戦法は、銀をどんどん棒のようにまっすぐ進める戦法です", TestApp.Print("JosekiLearn.messageText.text"));
            // Page 6 is "＠": the message box gives way to the picture, then comes back.
            TestApp.Run("call JosekiLearn.SkipToTurn(21)", "call JosekiLearn.NextTurn()", "frames 30");
            Assert.Equal("True", TestApp.Print("JosekiLearn.dummyTextDialog.activeSelf"));
            TestApp.Run("call JosekiLearn.NextTurn()", "frames 30");
            Assert.Equal("7 / 15", TestApp.Print("JosekiLearn.turnText.text"));
            Assert.Equal("銀が5段目まで進めれば、棒銀成功です。", TestApp.Print("JosekiLearn.messageText.text"));
            // A turn before the lesson's first one stops at it.
            TestApp.Run("call JosekiLearn.SkipToTurn(0)");
            Assert.Equal("0 / 15", TestApp.Print("JosekiLearn.turnText.text"));
            TestApp.Run("call JosekiLearn.SkipToGameEndTurn()", "call JosekiLearn.JosekiSetUpScene()", "frames 2");
            // Playing the lesson to its end and going back to the list marks its item achieved.
            Assert.Equal("achieveGetSprite", TestApp.Print("JosekiLearnItem[0].achievedImage.sprite.name"));
            Assert.Equal(before, TestApp.Print("SaveData.UserKifuLoad(1)"));
            // The lesson used none of the user's kifu slots.
            Assert.Equal("1", TestApp.Print("SaveData.UserKifuCount"));
        }

        [Fact]
        public void TheBackKeyLeavesAScreen()
        {
            TestApp.Start();
            // Escape leaves both Setting and Record for Title.
            TestApp.Run("scene Setting", "key Escape");
            Assert.Equal("Title", TestApp.Print("Runtime.ActiveScene"));
            TestApp.Run("scene Record", "key Escape");
            Assert.Equal("Title", TestApp.Print("Runtime.ActiveScene"));
        }

        [Fact]
        public void HelpMarksTheRooksSquaresAndPagesTheRules()
        {
            TestApp.Start();
            // Item 6 of the help list is the rook's page.
            TestApp.Run("scene Help", "call HelpManager.helpSelectList[6].HelpManager()");
            Assert.StartsWith("飛車", TestApp.Print("HelpManager.helpText.text"));
            var help = UnityEngine.Object.FindObjectOfType<HelpGameController>();
            // Reads the private goble01Panels list by reflection and encodes each marked square as
            // dan * 10 + suji.
            var marked = ((System.Collections.Generic.List<PanelNode>)typeof(HelpGameController).GetField("goble01Panels", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(help)).Select(p => p.dan * 10 + p.suji).Distinct().OrderBy(x => x);
            // The expected set is row 5 and column 5, each without 55, the rook's own square: 16
            // squares in all.
            Assert.Equal(Enumerable.Range(1, 9).Where(i => i != 5).SelectMany(i => new[] { i * 10 + 5, 50 + i }).OrderBy(x => x), marked);
            // After switching to the rules, paging back from page 1 wraps to 11. Two steps forward
            // then go 11 → 1 → 2.
            TestApp.Run("call HelpManager.HelpModeChangeButton()", "call HelpManager.RuleCountChange(-1)");
            Assert.Equal("11/11", TestApp.Print("HelpManager.pageText.text"));
            TestApp.Run("call HelpManager.RuleCountChange(1)", "call HelpManager.RuleCountChange(1)");
            Assert.Equal("2/11", TestApp.Print("HelpManager.pageText.text"));
            Assert.StartsWith("駒を取る", TestApp.Print("HelpManager.ruleText.text"));
        }

        [Fact]
        public void SettingsAreKeptAfterARestart()
        {
            // The language change rebuilds TeaiString, so the old array is kept and put back even
            // if an assertion fails.
            string[] teai = Kyokumen.TeaiString;
            try
            {
                ChangeSettingsAndRestart();
            }
            finally
            {
                // The handicap names the language change rebuilt stay in the process.
                Kyokumen.TeaiString = teai;
            }
        }

        static void ChangeSettingsAndRestart()
        {
            TestApp.Start();
            // Changes five settings in turn: hint level index 5, the second move speed, the return
            // notice off, the second language and the second piece style.
            TestApp.Run("scene Setting", "frames 2",
                "set SettingManager.hintAILevelDd.value 5", "call SettingManager.HintAILevelChenge()",
                "set SettingManager.moveSpeedToggles[0].isOn false", "set SettingManager.moveSpeedToggles[1].isOn true", "call SettingManager.MoveSpeedChenge()",
                "set SettingManager.noticeReturn.isOn false", "call SettingManager.NoticeReturnChange()",
                "set SettingManager.toggleLocalizeArray[0].isOn false", "set SettingManager.toggleLocalizeArray[1].isOn true", "call SettingManager.LocalizeToggleChange()",
                "set SettingManager.komaToggleLocalizeArray[0].isOn false", "set SettingManager.komaToggleLocalizeArray[1].isOn true", "call SettingManager.KomaLocalizeToggleChange()");
            // Everything below is read after the restart, so it must come from what the settings
            // saved.
            TestApp.Restart();
            TestApp.Run("scene Setting", "frames 2");
            // Dropdown index 5 is shown as "Level 4".
            Assert.Equal("Level 4", TestApp.Print("SettingManager.hintAILevelDd.captionText.text"));
            Assert.Equal("True", TestApp.Print("SettingManager.moveSpeedToggles[1].isOn"));
            Assert.Equal("False", TestApp.Print("SettingManager.noticeReturn.isOn"));
            Assert.Equal("True", TestApp.Print("SettingManager.komaToggleLocalizeArray[1].isOn"));
            TestApp.Run("scene Help", "frames 2");
            // The second piece style shows on the help board as well as in the settings.
            Assert.Equal("enkomaSprite1", TestApp.Print("HelpGameController.panelNodeArray[5][5].komaImage.sprite.name"));
            TestApp.Run("scene Record", "frames 2");
            // The second language also changes the record screen's text.
            Assert.Equal("OfflineData", TestApp.Print("RecodeOnOffLineText.text.text"));
        }

        [Fact]
        public void TheRecordCountsEachLevelAndDeletes()
        {
            TestApp.Start();
            // The log GameController writes: opponent, human sente (0) or gote (1), result 0 win, 1 loss, -1 draw.
            foreach (var (cpu, result) in new[] { (PlayerType.Cpu2, 0), (PlayerType.Cpu2, 1), (PlayerType.Cpu2, 0), (PlayerType.Cpu0, -1), (PlayerType.Player, 0) })
            {
                // Logs five games with the human as sente: three against Cpu2, one draw against
                // Cpu0 and one against a human player.
                TaikyokuLogManager.SetKyokumenLogData(new TaikyokuLogData(DateTime.Now, cpu, 0, result, 60, null, 0));
            }
            // Adds carried-over counts for entry 2: 3 wins and 1 loss.
            SaveData.TakeoverRecordGameRecord(2, "{\"win\":3,\"lose\":1,\"draw\":0}");
            TestApp.Run("scene Record", "frames 2");
            // Entry 3 adds the log's Cpu2 games (2 wins, 1 loss) to the carried-over 3 and 1,
            // giving 5 wins and 2 losses.
            Assert.Equal("5 2 0", TestApp.Print("RecordManager.recordData[3].win") + " " + TestApp.Print("RecordManager.recordData[3].lose") + " " + TestApp.Print("RecordManager.recordData[3].draw"));
            Assert.Equal("0 0 1", TestApp.Print("RecordManager.recordData[1].win") + " " + TestApp.Print("RecordManager.recordData[1].lose") + " " + TestApp.Print("RecordManager.recordData[1].draw"));
            // The win against a human player adds nothing to entry 0.
            Assert.Equal("0", TestApp.Print("RecordManager.recordData[0].win"));
            TestApp.Run("call PageController.PageChange(1)", "frames 1");
            Assert.Equal("オンラインデータ", TestApp.Print("RecodeOnOffLineText.text.text"));
            // The online page offers no delete button.
            Assert.Equal("False", TestApp.Print("RecodeOnOffLineText.dataDeleteObj.activeSelf"));
            TestApp.Run("call PageController.PageChange(-1)", "call RecordManager.DeleteLogData()", "frames 2");
            // Deleting clears the logged games and the carried-over counts: 5 and 2 both drop to
            // 0.
            Assert.Equal("0 0", TestApp.Print("RecordManager.recordData[3].win") + " " + TestApp.Print("RecordManager.recordData[3].lose"));
        }
    }
}
