/*
 * Drives the offline scenes through TestApp's text commands (call a method, set a field, run
 * frames, switch scene, print an expression) and checks the controllers and PlayerPrefs
 * afterwards. Start runs the set-up screen's handlers in order, waits for the game scene and
 * returns its GameController. Tap selects two panels of panelNodeArray, which is how moves are
 * made, as a player would. Boards are compared as SFEN strings read with Print. Results are read
 * from the end text, the result sprite's name and the saved log and record strings.
 */
using UnityEngine;
using Xunit;

namespace Shogi.Tests
{
    /// <summary>Offline play through the scenes as the Player builds them: set-up, game, review, resume, and the rules they rest on.</summary>
    public class OfflineTests
    {
        static GameController Game() { return Object.FindObjectOfType<GameController>(); }

        /// <summary>
        /// controller names the object whose gameProgram is read, GameController in a game and
        /// KansouGameController in the review.
        /// </summary>
        static string Board(string controller) { return TestApp.Print("SfenUtil.Kyokumen2Sfen(" + controller + ".gameProgram.kyokumen,0)"); }

        static void Tap(int fromDan, int fromSuji, int toDan, int toSuji, int frames = 20)
        {
            // Indices are panelNodeArray's [dan][suji]. The first Select picks the piece and the
            // second the target, and the frames that follow let the move finish. Tests use 200
            // frames where the computer must also reply.
            TestApp.Run("call GameController.panelNodeArray[" + fromDan + "][" + fromSuji + "].Select()",
                "call GameController.panelNodeArray[" + toDan + "][" + toSuji + "].Select()", "frames " + frames);
        }

        /// <summary>The set-up screen's handlers: vs the CPU at a level (or two players), who moves first, then the game scene (or the guidance game).</summary>
        static GameController Start(int battleType, int level = 0, int senteType = 0, string start = "NormalGameStart")
        {
            TestApp.Start();
            // The handlers run in the set-up screen's order: battle type, who moves first, level
            // and its change handler. Then comes the named start method, and the 60 frames let the
            // game scene load before GameController is looked up.
            TestApp.Run("frames 2", "scene NormalTikyokuSetup", "frames 2",
                "call TaikyokuSetUpManager.BattleTypeChenge(" + battleType + ")", "call TaikyokuSetUpManager.SenteTypeChenge(" + senteType + ")",
                "set TaikyokuSetUpManager.cpuLevelDd.value " + level, "call TaikyokuSetUpManager.CPUlevelChenge()",
                "call TaikyokuSetUpManager." + start + "()", "frames 60");
            return Game();
        }

        /// <summary>A two-player game on a board of the two kings and sente's rook (6e), sente to move.</summary>
        static GameController RookAndKings()
        {
            GameController game = Start(1);
            Kyokumen k = game.gameProgram.kyokumen;
            for (int dan = 1; dan <= 9; dan++)
                for (int suji = 1; suji <= 9; suji++)
                    k.Board[dan][suji] = KOMAINF.EMPTY;
            k.Board[1][5] = KOMAINF.OU;
            k.Board[9][5] = KOMAINF.EOU;
            k.Board[5][4] = KOMAINF.HI;
            // The board array is edited in place, so these two controller calls are run before any
            // tap works from the new position.
            TestApp.Run("call GameController.TeBufUpdate()", "call GameController.BoardRewrite()");
            return game;
        }

        /// <summary>Three rounds of the rook from 6e to [5][rookTo] and back, and the king from 5a to [9][kingTo] and back (board indices).</summary>
        static void Shuffle(int rookTo, int kingTo)
        {
            // Each round brings both pieces back, so the position after the rook's first move
            // comes up three times. The test's next identical rook move then makes it the fourth.
            for (int i = 0; i < 3; i++)
            {
                Tap(5, 4, 5, rookTo);
                Tap(9, 5, 9, kingTo);
                Tap(5, rookTo, 5, 4);
                Tap(9, kingTo, 9, 5);
            }
        }

        [Fact]
        public void TappedMoveIsPlayedAndTheComputerReplies()
        {
            GameController game = Start(0, 2);
            Assert.Equal("NormalGame", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Equal(PlayerType.Cpu2, game.playerTypes[1]);
            // 7g7f, then the pawn two squares ahead: refused, the board stays.
            Tap(3, 3, 4, 3, 200);
            string after = Board("GameController");
            // "2P6" over "PP1PPPPPP" shows the pawn one square ahead of its row with a gap behind
            // it. The log count of 2 is the tap and the computer's reply, and the changed first 25
            // characters show that gote moved.
            Assert.Contains("/2P6/PP1PPPPPP/", after);
            Assert.Equal("2", TestApp.Print("GameController.log.Count"));
            Assert.NotEqual("lnsgkgsnl/1r5b1/ppppppppp", after.Substring(0, 25));
            Tap(4, 3, 6, 3);
            // The same board and the same log count show that the two-square pawn move was
            // refused.
            Assert.Equal(after, Board("GameController"));
            Assert.Equal("2", TestApp.Print("GameController.log.Count"));
        }

        [Fact]
        public void ComputerFirstGameAndTheHintForGote()
        {
            Start(0, 3, 1);
            Assert.Equal("0", TestApp.Print("GameController.log.Count"));
            // The start animation's event sets the computer going.
            TestApp.Run("call GameController.AI_Start()", "frames 200", "call GameController.OnShowHint()", "frames 200");
            // The log holds only the computer's first move as sente, and the hint is for gote's
            // turn.
            Assert.Equal("1", TestApp.Print("GameController.log.Count"));
            // The text names the square of the engine's move, the one the board marks: "△３四歩" for 3334FU.
            string hint = TestApp.Print("GameController.hintText.text");
            string move = TestApp.Print("GameController.hintAI[1].GetBestMove().PrintData()");
            Assert.StartsWith("△", hint);
            // Full-width digits give the file and kanji numerals give the rank, so the index of
            // each character rebuilds the two digits of the target square. For 3334FU, "３四" gives
            // 3 and 4, which is "34", the third and fourth characters of PrintData.
            Assert.Equal(move.Substring(2, 2), "０１２３４５６７８９".IndexOf(hint[1]) + "" + "〇一二三四五六七八九".IndexOf(hint[2]));
        }

        [Fact]
        public void ResignShowsTheResultAndKeepsTheGame()
        {
            Start(0, 0);
            Tap(3, 3, 4, 3, 200);
            TestApp.Run("call GameController.TouryouDialogOpen()", "call GameController.Resignation()", "frames 10");
            Assert.Equal("True", TestApp.Print("GameController.gameEnd"));
            Assert.Equal("先手が投了しました", TestApp.Print("GameController.endText.text"));
            Assert.Equal("resultSprite1", TestApp.Print("GameController.resultMainImage.sprite.name"));
            // The entry is a date and time, then ,0,0,1_. The field after the time follows the CPU
            // level: 0 here and 3 in the quitting test.
            Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d,0,0,1_$", TestApp.Print("PlayerPrefs.GetString(\"LogDataNew\")"));
            // Kifu check, then a title, then confirm saves the game to slot UserKifuSave1 as JSON,
            // which is matched below by its title, moves and result fields.
            TestApp.Run("call GameController.UserKifuCheckButton()", "set GameController.kifuTitleInputField.text \"mine\"", "call GameController.UserKifuConfirmButton()");
            string slot = TestApp.Print("PlayerPrefs.GetString(\"UserKifuSave1\")");
            Assert.Contains("\"string01\":\"mine\"", slot);
            Assert.Contains("\"kifu\":\"7776FU", slot);
            Assert.Contains("\"result\":1", slot);
        }

        [Fact]
        public void GuidanceGameIsAgainstTheComputerAndBooksNothing()
        {
            // Two players chosen: the guidance game is against the computer all the same.
            Start(1, 0, 0, "GuidanceGameStart");
            Assert.Equal("GuidanceGame", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Tap(3, 3, 4, 3, 200);
            // A log count of 2 means the tap got a reply, so there is a computer opponent.
            Assert.Equal("2", TestApp.Print("GameController.log.Count"));
            TestApp.Run("call GameController.Resignation()", "frames 10");
            Assert.Equal("True", TestApp.Print("GameController.gameEnd"));
            // LogDataNew stays empty after the resignation: a guidance game's result is not
            // booked.
            Assert.Equal("", TestApp.Print("PlayerPrefs.GetString(\"LogDataNew\")"));
        }

        [Fact]
        public void ReviewStepsBackAndPlaysOnFromThere()
        {
            Start(0, 0);
            Tap(3, 3, 4, 3, 200);
            Tap(3, 7, 4, 7, 200);
            // After resigning, KansousenMode opens the review, and the first NextTurn shows the
            // position after move 1, which is kept as first.
            TestApp.Run("call GameController.Resignation()", "frames 10", "call GameController.KansousenMode()", "frames 30",
                "call KansouGameController.NextTurn()", "frames 20");
            string first = TestApp.Print("SfenUtil.Kyokumen2Sfen(KansouGameController.kifuPlayGameProgram.kyokumen,0)");
            TestApp.Run("call KansouGameController.NextTurn()", "frames 20", "call KansouGameController.BackTurn()", "frames 20");
            // Two steps forward and one back leave move 1 of the 4 recorded moves: two taps and
            // two replies.
            Assert.Equal("1 / 4", TestApp.Print("KansouGameController.kifuPlayTurnText.text"));
            Assert.Equal(first, TestApp.Print("SfenUtil.Kyokumen2Sfen(KansouGameController.kifuPlayGameProgram.kyokumen,0)"));
            // Play on from move 1 against the computer: it is gote's turn, so the computer replies at once.
            TestApp.Run("call KansouGameController.BattleTypeChenge(0)", "call KansouGameController.KansouRestart()", "frames 200");
            var review = Object.FindObjectOfType<KansouGameController>();
            Assert.Equal(2, review.GetFullGameTurn());
            Kyokumen k = new Kyokumen();
            k.InitLayout();
            // The expected board is rebuilt from the record's first move alone and must match what
            // the review showed at step 1.
            k.Move(0, KansouGameController.kifuData.kifu[0]);
            Assert.Equal(first, SfenUtil.Kyokumen2Sfen(k, 0));
            // log holds the review's last move, then the computer's reply.
            Assert.Equal("2", TestApp.Print("KansouGameController.log.Count"));
            // Evaluate turns the text expression into the object itself, here the computer's reply
            // as a Te. That reply is played for side 1 to build the expected board.
            k.Move(1, (GameProgram.Te)new Player.Commands(System.IO.TextWriter.Null).Evaluate("KansouGameController.log[1]", out System.Type _));
            Assert.Equal(SfenUtil.Kyokumen2Sfen(k, 0), Board("KansouGameController"));
        }

        [Fact]
        public void GameLeftByQuittingIsBookedAsALossAtTheNextStart()
        {
            Start(0, 3);
            Tap(3, 3, 4, 3, 200);
            // Restart runs the app anew with the level 3 game unfinished. At the next start the
            // pause save is emptied and the game is booked in LogDataNew with level 3.
            TestApp.Restart();
            TestApp.Run("frames 2");
            Assert.Equal("", TestApp.Print("PlayerPrefs.GetString(\"GamePauseSave\")"));
            Assert.Matches(@",3,0,1_$", TestApp.Print("PlayerPrefs.GetString(\"LogDataNew\")"));
        }

        [Fact]
        public void FourthRepetitionIsADrawUnlessOneSideKeptChecking()
        {
            // The rook checks from 5e and 6e while the king steps between 5a and 6a: the checker loses.
            RookAndKings();
            Shuffle(5, 4);
            Assert.Equal("False", TestApp.Print("GameController.gameEnd"));
            // This move repeats the position after the rook's first move for the fourth time.
            Tap(5, 4, 5, 5);
            Assert.Equal("True", TestApp.Print("GameController.gameEnd"));
            Assert.Equal("四回同じ局面が現れたので千日手です\n先手は王手をかけていたので反則負けです", TestApp.Print("GameController.endText.text"));

            // Quiet moves: a draw.
            RookAndKings();
            Shuffle(3, 6);
            // As in the first case, this is the fourth time the same position appears after the
            // rook's move.
            Tap(5, 4, 5, 3);
            Assert.Equal("四回同じ局面が現れました。\n千日手が成立し、引き分けです", TestApp.Print("GameController.endText.text"));
            Assert.Equal("resultSprite2", TestApp.Print("GameController.resultMainImage.sprite.name"));
        }

        [Fact]
        public void MoveBeyondTheLimitEndsInADraw()
        {
            Start(1);
            // A limit of 4 lets the four taps that follow pass. The fifth move, beyond the limit,
            // ends the game in a draw with resultSprite3.
            TestApp.Run("set GameController.maxTurn 4");
            Tap(2, 8, 2, 7);
            Tap(8, 2, 8, 3);
            Tap(2, 7, 2, 8);
            Tap(8, 3, 8, 2);
            Assert.Equal("False", TestApp.Print("GameController.gameEnd"));
            Tap(2, 8, 2, 7);
            Assert.Equal("4手を超えたため、引き分けです", TestApp.Print("GameController.endText.text"));
            Assert.Equal("resultSprite3", TestApp.Print("GameController.resultMainImage.sprite.name"));
        }

        [Fact]
        public void TakeBackSpendsAKeyOrNeedsTheVideoReward()
        {
            GameController game = Start(0, 0);
            Tap(3, 3, 4, 3, 200);
            string one = Board("GameController");
            Tap(3, 7, 4, 7, 200);
            // With one key, MattaDialogJudge and then MattaHaveUse spend it. They take back the
            // second tap and its reply, which leaves the board and log count as they were after
            // the first pair.
            TestApp.Run("set SaveData.HitHaveKey 1", "call GameController.MattaDialogJudge()", "call GameController.MattaHaveUse()", "frames 100");
            Assert.Equal("0", TestApp.Print("SaveData.HitHaveKey"));
            Assert.Equal("2", TestApp.Print("GameController.log.Count"));
            Assert.Equal(one, Board("GameController"));
            // No key left: the video dialog; without a reward nothing is taken back.
            TestApp.Run("call GameController.MattaDialogJudge()", "call GameController.VideoShow()", "frames 60");
            Assert.Equal("True", TestApp.Print("GameController.hintAdMobDialog.activeSelf"));
            Assert.Equal("2", TestApp.Print("GameController.log.Count"));
            // GetItem stands for the reward. It takes back the remaining pair, so the log falls
            // from 2 to 0, and closes the dialog.
            TestApp.Run("call GameController.GetItem()", "frames 100");
            Assert.Equal("0", TestApp.Print("GameController.log.Count"));
            Assert.Equal("False", TestApp.Print("GameController.hintAdMobDialog.activeSelf"));
        }

        [Fact]
        public void TheInterstitialBeforeASceneChangeRunsItsCallback()
        {
            Start(0, 0);
            // The set-up scene is active two frames after SettingButton, so the scene change after
            // the interstitial went through.
            TestApp.Run("call GameController.Resignation()", "frames 10", "call GameController.SettingButton()", "frames 2");
            Assert.Equal("NormalTikyokuSetup", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
