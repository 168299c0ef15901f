using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xunit;
using Object = UnityEngine.Object;

namespace Shogi.Tests
{
    /// <summary>Tsume-shogi: the shipped stages, stage play, the answer view, the tutorial, the daily problem and the set-up by id.</summary>
    public class TsumeTests
    {
        /// <summary>
        /// Object path prefix for the controller of the running problem, used in every Print and
        /// Run path below.
        /// </summary>
        const string Game = "TumeshogiGameController";

        static string Print(string path) { return TestApp.Print(path); }

        /// <summary>Taps a move as the user does: the piece (or the piece in hand), then the square; a promotion asked is answered.</summary>
        static void Play(GameProgram.Te te)
        {
            // Board squares are indexed by dan first, then suji.
            string from = $"{Game}.panelNodeArray[{te._from.dan}][{te._from.suji}]";
            // A suji of 0 marks a drop, so the piece is taken from a hand panel instead of from
            // the board.
            if (te._from.suji == 0)
            {
                int i = 0;
                // Scans the hand panels for one showing the piece's default type that also belongs
                // to the side to move, so the side must hold such a piece.
                while (Print($"{Game}.handPanels[{i}].komaInf") != GameProgram.defaultType[(int)te.koma].ToString()
                    || Print($"{Game}.handPanels[{i}].handPlayerIndex") != Print($"{Game}.gameProgram.gameSengo")) i++;
                from = $"{Game}.handPanels[{i}]";
            }
            // The turn is read before tapping, so an unchanged turn afterwards shows the move is
            // waiting on the promotion prompt.
            string turn = Print($"{Game}.gameTurn");
            TestApp.Run($"call {from}.Select()", $"call {Game}.panelNodeArray[{te._to.dan}][{te._to.suji}].Select()");
            if (Print($"{Game}.gameTurn") == turn)
            {
                var game = Object.FindObjectOfType<TumeshogiGameController>();
                // The prompt's buttons are private fields declared on GameMoveController and read
                // from the controller object; te.promote picks yes or no.
                var button = (UnityEngine.UI.Button)typeof(GameMoveController).GetField(te.promote ? "promateYesButton" : "promateNoButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
                button.onClick.Invoke();
            }
        }

        /// <summary>Plays the mating moves PNSSolver finds, each on the user's turn, until the problem ends.</summary>
        static void Solve()
        {
            var game = Object.FindObjectOfType<TumeshogiGameController>();
            TumeshogiData data = TumeshogiGameController.tumeshogiData;
            // The frame count f caps the loop at 1000 passes in case the problem never reaches
            // gameEnd.
            for (int f = 0; f < 1000 && !game.gameEnd; f++)
            {
                // Only the user's side is played here; the other side's replies come from the game
                // during the frames below.
                if (game.playerTypes[game.gameProgram.gameSengo] == PlayerType.Player)
                {
                    var solver = new PNSSolver();
                    // The depth is the number of moves left, startTurn + te_num - gameTurn: with
                    // startTurn 128 and te_num 3, it is 3 at turn 128 and 1 at turn 130.
                    solver.ComputeCheckmate(game.gameProgram.gameSengo, (Kyokumen)game.gameProgram.kyokumen.Clone(), data.startTurn + data.te_num - game.gameTurn);
                    Play(solver.GetAttackTe());
                }
                TestApp.Run("frames 1");
            }
        }

        /// <summary>
        /// Needs no scene: each stage's record is replayed from the initial layout with the engine
        /// classes alone.
        /// </summary>
        [Fact]
        public void EveryShippedStageIsALegalRecordWithItsMate()
        {
            var manager = new StageManager();
            foreach (StageSelectManager.Difficulty dif in Enum.GetValues(typeof(StageSelectManager.Difficulty)))
            {
                TumeshogiData[] stages = manager.GetStageDirect(dif);
                Assert.NotEmpty(stages);
                foreach (TumeshogiData stage in stages)
                {
                    // The mate length follows the difficulty's enum value: 0 gives 1, 1 gives 3, 2
                    // gives 5.
                    Assert.Equal(2 * (int)dif + 1, stage.te_num);
                    var k = new Kyokumen();
                    k.InitLayout();
                    List<GameProgram.Te> kifu = TaikyokuLogManager.StringToKifu(stage.kifu);
                    for (int i = 0; i < kifu.Count; i++)
                    {
                        int n = 0;
                        var legal = new GameProgram.Te[600];
                        // Even indexes are the first side's moves, odd ones the second's; n
                        // receives how many of the 600 slots were filled.
                        k.MakeMoves(i % 2, ref n, ref legal);
                        Assert.Contains(kifu[i].PrintData(), Array.ConvertAll(legal[..n], t => t.PrintData()));
                        // The check runs before the move at startTurn is applied, so it sees the
                        // problem's starting position.
                        if (i == stage.startTurn)
                        {
                            // The test expects a mate of exactly te_num and 0 from a search two
                            // moves shorter, so no shorter mate exists.
                            Assert.Equal(stage.te_num, new PNSSolver().ComputeCheckmate(i % 2, (Kyokumen)k.Clone(), stage.te_num));
                            if (stage.te_num > 1) Assert.Equal(0, new PNSSolver().ComputeCheckmate(i % 2, (Kyokumen)k.Clone(), stage.te_num - 2));
                        }
                        k.Move(i % 2, kifu[i]);
                    }
                }
            }
        }

        [Fact]
        public void SolvedStageRecordsItsClearAndAWrongLineDoesNot()
        {
            TestApp.Start();
            TestApp.Server();
            TestApp.Run("frames 1", "scene StageSelect", "frames 1", "call Input.Tap(0, Vector3.one)", "call StageSelectManager.stageNodeList[0].StartStage()", "frames 2");
            // Stage node 0 opens the first Easy stage, a one-move problem.
            Assert.Equal("1手詰め", Print($"{Game}.vsLevelText"));
            // Easy 1 mates with a gold dropped on 6-2; a lance dropped on 9-5 spends the one move.
            TestApp.Run($"call {Game}.handPanels[1].Select()", $"call {Game}.panelNodeArray[5][1].Select()", "frames 30");
            // The wrong move ends the game, but neither the clear count nor the best score for
            // stage 1 changes.
            Assert.Equal("True", Print($"{Game}.gameEnd"));
            Assert.Equal("0", Print("SaveData.StageClear"));
            Assert.Equal("0", Print("SaveData.BestScoreLoad(1)"));

            // Retry restarts the same stage; the 120 frames let it settle before Solve reads the
            // position.
            TestApp.Run($"call {Game}.Retry()", "frames 120");
            Solve();
            // A correct solve sets StageClear to 1, a nonzero best score and one star.
            Assert.Equal("1", Print("SaveData.StageClear"));
            string best = Print("SaveData.BestScoreLoad(1)");
            Assert.NotEqual("0", best);
            Assert.Equal("1", Print("SaveData.StarLoad(1)"));
            TestApp.Run($"call {Game}.NextStage()", "frames 2");
            Assert.Equal("2", Print("TumeshogiGameController.StageNumber"));
            // Stage 2's problem starts at move 128 of its record.
            Assert.Equal("128", Print("TumeshogiGameController.tumeshogiData.startTurn"));
            TestApp.Run($"call {Game}.StageSelect()", "frames 2");
            // The list shows the best score as "00:0" followed by it, so the test expects a single
            // digit here.
            Assert.Equal("00:0" + best, Print("StageSelectManager.stageNodeList[0].bestTimeText"));
            // Clearing stage 1 uncovers stage 2 only; stage 3 stays covered.
            Assert.Equal("False", Print("StageSelectManager.stageNodeList[1].cover.gameObject.activeSelf"));
            Assert.Equal("True", Print("StageSelectManager.stageNodeList[2].cover.gameObject.activeSelf"));
        }

        [Fact]
        public void TheAnswerCostsKobanAndMarksTheStageOrOpensTheShop()
        {
            TestApp.Start();
            TestApp.Server();
            // Two saved kifu: the kifu list is not in this scene.
            KifuTests.Save("7776FU", 1, 0, "A");
            KifuTests.Save("2726FU", -1, 1, "B");
            TestApp.Run("frames 1", "scene StageSelect", "frames 1", "call StageSelectManager.StageStart(1)", "frames 2");
            // 12 koban fall to 7, so the answer costs 5; with only 3 later, nothing is spent and
            // the shop opens instead.
            TestApp.Run("set SaveData.Diamond 12", "call DiamondExchangeManager.DiamondExchange()", "frames 20");
            Assert.Equal("7", Print("SaveData.Diamond"));
            Assert.Equal("1", Print("SaveData.AnswerStageLoad(1)"));
            // The answer view prints the mating move in checkmateText.
            Assert.Contains($"{Game}/checkmateText: ▲６二金", TestApp.Run("texts"));
            Assert.Equal("True", Print($"{Game}.answeredIcon.activeSelf"));

            TestApp.Run($"call {Game}.Retry()", "frames 2", "set SaveData.Diamond 3", "call DiamondExchangeManager.DiamondExchange()", "frames 20");
            Assert.Equal("3", Print("SaveData.Diamond"));
            Assert.Equal("True", Print("PurchaseShopManager.gameObject.activeSelf"));
            Assert.DoesNotContain("checkmateText: ▲", TestApp.Run("texts"));
        }

        [Fact]
        public void TheTutorialStepsOnWithTheMatingMoves()
        {
            TestApp.Start();
            TestApp.Server();
            TestApp.Run("frames 1", "scene StageSelect", "frames 1", "call StageSelectManager.TutorialTumeshogi()", "frames 2");
            // Six taps of the dialog's next button leave tutorialCount at 5; solving the problem
            // moves it on to 9.
            for (int i = 0; i < 6; i++) TestApp.Run("call TutorialTextDialog.NextButton()");
            Assert.Equal("5", Print("TutorialTextDialog.tutorialCount"));
            Solve();
            Assert.Equal("9", Print("TutorialTextDialog.tutorialCount"));
            // The tutorial is marked done but counts as no stage clear.
            Assert.Equal("1", Print("SaveData.StageSelectTutorial"));
            Assert.Equal("0", Print("SaveData.StageClear"));
            // Leaving the tutorial leaves a normal game's engines on.
            TestApp.Run($"call {Game}.Title()", "frames 2");
            Assert.Equal("False", Print("TumeshogiGameController.Tutorial"));
        }

        [Fact]
        public void TheDailyStampIsGivenOnceADay()
        {
            TestApp.Start();
            TestApp.Server();
            TestApp.Run("frames 1", "scene StageSelect", "frames 1", "call StageSelectManager.DailyTumeshogi()", "frames 2");
            Solve();
            // The stamp's animation ends with StampFinish.
            TestApp.Run("frames 40", "call CalenderManager.StampFinish()");
            // The daily key joins year, month and day with underscores and no zero padding.
            DateTime now = LoginTimer.NowDateTime;
            string today = now.Year + "_" + now.Month + "_" + now.Day;
            // The first daily solve and its stamp leave Sakin at 3, and today's daily entry starts
            // with "0_".
            Assert.Equal("3", Print("SaveData.Sakin"));
            Assert.StartsWith("0_", Print($"SaveData.DailyTsumeLoad(\"{today}\")"));

            // NextStage in daily mode moves to the day's next problem, DailyNowTurn 1.
            TestApp.Run($"call {Game}.NextStage()", "frames 2");
            Assert.Equal("1", Print("TumeshogiGameController.DailyNowTurn"));
            Solve();
            TestApp.Run("frames 40");
            // Today's calendar cell is found by scanning the buttons for IsTodayOn.
            int cell = 0;
            while (Print($"CalenderManager.calenderButtonList[{cell}].IsTodayOn") != "True") cell++;
            // Already stamped today: the calendar shows the day cleared and no stamp is pressed again.
            Assert.Equal("True", Print($"CalenderManager.calenderButtonList[{cell}].stampedIcon.activeSelf"));
            // Sakin is unchanged, since the day is already stamped.
            Assert.Equal("3", Print("SaveData.Sakin"));
        }

        [Fact]
        public void SetUpLoadsARecordByIdAndReportsAMissingOne()
        {
            string record = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "ProKifu.txt"))[0].Trim();
            string file = Path.Combine(Path.GetTempPath(), "shogi-tsume-" + Guid.NewGuid().ToString("N") + ".json");
            // The seed file holds a single record with id 1, so loading id 2 later has nothing to
            // find.
            File.WriteAllText(file, "{\"gameHistory\":[{\"kind\":\"InsertKifu2\",\"id\":1,\"kifu\":\"" + record + "\"}]}");
            var server = new GameServer.Server(0, file);
            server.Start();
            TestApp.Start();
            // The Url setting is reached by reflection, as PointAt does; TestApp does not restore
            // the Url type's fields on a new start, so the previous address is kept here and put
            // back in finally.
            object environment = typeof(JALNEDOR.Url).GetField("_default", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(JALNEDOR.Url.Instance);
            var android = (JALNEDOR.Url.Environment.Platform)environment.GetType().GetField("_android").GetValue(environment);
            string before = android._production;
            android._production = server.Url;
            try
            {
                // Asks for record 1, starting at move 130, with a mate in 3.
                TestApp.Run("frames 1", "scene TumeshogiSetUp", "frames 1", "set TumeshogiSetUpManager.idInputField.text \"1\"",
                    "set TumeshogiSetUpManager.turnField.text \"130\"", "set TumeshogiSetUpManager.teNumField.text \"3\"",
                    "call TumeshogiSetUpManager.LoadTumeshogiData()", "frames 3");
                Assert.Equal("ロードに成功したよ", Print("TumeshogiSetUpManager.dataText"));
                // The loaded record has 133 moves, the start turn 130 plus the 3 mating moves.
                Assert.Equal("133", Print("TumeshogiGameController.kifuData.kifu.Count"));
                TestApp.Run("call TumeshogiSetUpManager.TumeshogiGo()", "frames 2");
                Assert.Equal("130", Print($"{Game}.gameTurn"));
                Solve();
                Assert.StartsWith("正解", Print($"{Game}.endText"));
                // A solve from the set-up screen records no stage clear.
                Assert.Equal("0", Print("SaveData.StageClear"));

                // Id 2 is missing from the seed file, so the load reports an error and the go
                // button stays hidden.
                TestApp.Run("scene TumeshogiSetUp", "frames 1", "set TumeshogiSetUpManager.idInputField.text \"2\"", "call TumeshogiSetUpManager.LoadTumeshogiData()", "frames 3");
                Assert.Equal("通信エラーまたは該当の棋譜データが無いよ", Print("TumeshogiSetUpManager.dataText"));
                Assert.Equal("False", Print("TumeshogiSetUpManager.successButton.gameObject.activeSelf"));
            }
            finally
            {
                // Runs even when an assertion fails, so later tests find the earlier address and
                // no extra server left running.
                android._production = before;
                server.Stop();
            }
        }
    }
}
