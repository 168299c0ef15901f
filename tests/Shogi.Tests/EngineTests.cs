/*
 * Plays the computer players on positions replayed from one recorded game or set up by hand, and
 * checks that each answer is legal or is the expected capture or mate. It also covers the opening
 * book, one tuning round and the mate analyser. Engines are built by an AIFactory that Factory
 * fills through SceneBuilder after starting the test app. Think starts an engine and then steps
 * frames until it reports 100 percent progress.
 */
using System.Collections.Generic;
using Player;
using UnityEngine;
using Xunit;

namespace Shogi.Tests
{
    /// <summary>The computer players as AIFactory makes them, the SilverStar engine, the book and the tools.</summary>
    public class EngineTests
    {
        // A played game: after move 132 sente mates at once (5二金).
        const string Record = "2726FU5142OU2625FU4232OU2524FU2324FU2824HI0023FU2428HI7172GI7776FU3334FU6978KI6152KI4958KI7374FU6766FU7475FU7675FU6364FU5867KI6465FU6665FU7263GI8822UM3122GI7988GI8173KE6564FU6364GI6776KI6465GI7677KI0066FU8786FU5354FU3948GI4142KI3736FU8281HI0072KA8182HI7261UM8281HI6172UM7385KE7787KI8597NK8897GI6667TO7867KI0066FU6768KI6576GI8776KI8151HI7666KI4241KI6878KI5242KI7283UM5181HI8374UM4152KI0092FU1314FU9291TO8191HI6667KI0066FU6777KI9171HI7465UM7161HI0064FU4241KI7766KI6151HI9788GI5181HI8877GI5455FU9993NY1415FU0044KE3242OU4452NK4152KI9392NY0044KE4837GI8184HI9293NY1516FU1716FU0039KA2858HI4436KE3736GI0076FU6576UM1116KY1916KY8464HI0065FU6484HI8685FU0096FU8584FU0067FU5949OU4232OU4939OU3435FU3635GI5556FU6656KI4344FU7867KI5243KI6564FU2233GI0072HI3342GI1612NY4445FU0022GI2133KE2221GI3241OU0032KA4151OU0052KI";

        static AIFactory Factory()
        {
            TestApp.Start();
            var factory = new GameObject("AIFactory").AddComponent<AIFactory>();
            SceneBuilder.Fill(factory, new List<Component>(), 0);
            return factory;
        }

        static Kyokumen Replay(int moves)
        {
            var k = new Kyokumen();
            k.InitLayout();
            List<GameProgram.Te> kifu = TaikyokuLogManager.StringToKifu(Record);
            // Move i is played by side i % 2, sente first. So Replay(61) leaves gote (side 1) to
            // move, and Replay(132) leaves sente to move for the mate in one.
            for (int i = 0; i < moves; i++) k.Move(i % 2, kifu[i]);
            return k;
        }

        static List<GameProgram.Te> Legal(Kyokumen k, int side)
        {
            int n = 0;
            var buf = new GameProgram.Te[600];
            // Only the first n buffer entries are moves, as in the board tests.
            k.MakeMoves(side, ref n, ref buf);
            return new List<GameProgram.Te>(buf).GetRange(0, n);
        }

        static GameProgram.Te Think(AIBase ai, Kyokumen k)
        {
            ai.Think(k);
            // Runtime.Frame advances the app one frame, and the loop ends early at 100 percent.
            // The assert then fails if 5000 frames were not enough.
            for (int i = 0; i < 5000 && ai.GetProgressRate() < 100; i++) Runtime.Frame();
            Assert.Equal(100, ai.GetProgressRate());
            return ai.GetBestMove();
        }

        static bool Mates(Kyokumen k, int side, GameProgram.Te te)
        {
            // The move is played on k itself and stays played. Mate is counted when the other
            // side, side ^ 1, has no legal reply.
            k.Move(side, te);
            return Legal(k, side ^ 1).Count == 0;
        }

        [Theory]
        [InlineData(PlayerType.Cpu0)]
        [InlineData(PlayerType.Cpu4)]
        [InlineData(PlayerType.CheckmateCpu)]
        public void EachEngineAnswersWithALegalMove(PlayerType type)
        {
            Kyokumen k = Replay(61);
            AIBase ai = Factory().Create(type, 1);
            // Replay(61) leaves gote to move, so the engine is made for side 1 and its move must
            // be among gote's legal moves.
            Assert.Contains(Think(ai, k), Legal(k, 1));
        }

        [Fact]
        public void SituationAIAnswersWithALegalMove()
        {
            AI1 ai1 = Factory().GetSituationAI();
            ai1.Init(0, 1);
            Kyokumen k = Replay(61);
            // The situation AI is initialised and then checked like the others, on the same
            // position after 61 moves.
            Assert.Contains(Think(ai1, k), Legal(k, 1));
        }

        [Fact]
        public void TopLevelTakesAFreePieceAndMatesInOne()
        {
            AIFactory factory = Factory();
            AIBase top = factory.Create(PlayerType.Cpu7, 0);
            Kyokumen mate = Replay(132);
            Assert.True(Mates(mate, 0, Think(top, mate)));

            var k = new Kyokumen();
            k.InitLayout();
            // Sente's rook can take a bishop that nothing defends.
            k.Board[2][8] = KOMAINF.EMPTY;
            // Sente's rook moves from [2][8] to [5][8] and [8][8] is emptied. The bishop on [5][4]
            // then stands in the rook's row across the empty middle squares.
            k.Board[5][8] = KOMAINF.HI;
            k.Board[8][8] = KOMAINF.EMPTY;
            k.Board[5][4] = KOMAINF.EKA;
            GameProgram.Te te = Think(factory.Create(PlayerType.Cpu7, 0), k);
            // Only the capture on [5][4] passes, whatever piece makes it.
            Assert.Equal(new GameProgram.Pos(5, 4), te._to);
        }

        [Fact]
        public void BookAnswersTheStartPosition()
        {
            TestApp.Start();
            TestApp.Run("frames 2");
            var k = new GameProgram().kyokumen;
            List<GameProgram.Te[]> lines = new GameObject().AddComponent<OpeningBookManager>().GetOpeningBook(k, 0, 0);
            Assert.NotEmpty(lines);
            // The first move of the first book line must be a legal sente move in the start
            // position.
            Assert.Contains(lines[0][0], Legal(k, 0));
        }

        [Fact]
        public void ATuningRoundChangesTheKPTable()
        {
            TestApp.Start();
            TestApp.Run("scene Learning", "frames 1");
            // The manager's private field ai is read by reflection. The test only checks that its
            // KP table is not all zeros after one frame of the Learning scene.
            AIforLearning ai = (AIforLearning)typeof(LearningManager).GetField("ai", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Object.FindObjectOfType<LearningManager>());
            float sum = 0;
            foreach (float v in ai.KP) sum += System.Math.Abs(v);
            Assert.True(sum > 0);
        }

        [Fact]
        public void AnalyzerFindsTheShortestMates()
        {
            StageManager stages = new StageManager();
            TumeshogiData tutorial = stages.GetTutorialTumeshogiData();
            // The result starts with the move number and the mate length, here move 104 and a mate
            // in 3.
            Assert.StartsWith("104,3,", CheckmateAnalyzer.AnalyzeKifuData(tutorial.kifu));
            // Stage Normal 3: at move 126 PNS proves a mate in 5 at depth 5, but the stage is a mate in 3.
            TumeshogiData normal3 = stages.GetStageDirect(StageSelectManager.Difficulty.Normal)[2];
            Assert.StartsWith("126,3,", CheckmateAnalyzer.AnalyzeKifuData(normal3.kifu));
            // After move 124 sente has checks but no mate; a limit of 2 plies, as the game's mate line
            // search passes one level down, proves none either.
            Assert.Equal(0, new PNSSolver().ComputeCheckmate(0, Replay(124), 2, 0, true));
        }
    }
}
