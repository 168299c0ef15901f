/*
 * Checks Kyokumen's move generator on fixed positions: the start position's move counts, promotion
 * forced on the last rank, refused pawn drops, and that a check must be answered. Each test builds
 * a board, asks MakeMoves for one side's moves and filters them by piece, source or target square.
 * Side 0 is sente, the side shown as "b" in the start SFEN. Positions are set up by clearing an
 * initialised layout and placing pieces by [dan][suji].
 */
using System.Collections.Generic;
using Xunit;

namespace Shogi.Tests
{
    /// <summary>The board rules every game rests on (Kyokumen with GameProgram's tables).</summary>
    public class CoreTests
    {
        static List<GameProgram.Te> Moves(Kyokumen k, int side)
        {
            int n = 0;
            var buf = new GameProgram.Te[600];
            k.MakeMoves(side, ref n, ref buf);
            return new List<GameProgram.Te>(buf).GetRange(0, n);
        }

        static Kyokumen Empty()
        {
            var k = new Kyokumen();
            // Only the 81 board squares are cleared here; anything else InitLayout sets is left as
            // it made it.
            k.InitLayout();
            for (int dan = 1; dan <= 9; dan++)
                for (int suji = 1; suji <= 9; suji++)
                    k.Board[dan][suji] = KOMAINF.EMPTY;
            return k;
        }

        [Fact]
        public void StartPositionHas30MovesAnd900Replies()
        {
            var k = new GameProgram().kyokumen;
            List<GameProgram.Te> first = Moves(k, 0);
            Assert.Equal(30, first.Count);
            // The set keeps 30 entries only if no move was generated twice.
            Assert.Equal(30, new HashSet<GameProgram.Te>(first).Count);
            int total = 0;
            foreach (GameProgram.Te te in first)
            {
                GameProgram.Te t = te;
                // Move returns the captured piece, which is kept in capure for Back. Back undoes
                // the move, so every first move and the final SFEN check start from the opening
                // position again.
                t.capure = k.Move(0, t);
                total += Moves(k, 1).Count;
                k.Back(0, t);
            }
            Assert.Equal(900, total);
            Assert.Equal("lnsgkgsnl/1r5b1/ppppppppp/9/9/9/PPPPPPPPP/1B5R1/LNSGKGSNL b -", SfenUtil.Kyokumen2Sfen(k, 0));
        }

        [Fact]
        public void LanceSlidingToTheLastRankMustPromote()
        {
            Kyokumen k = Empty();
            k.Board[1][5] = KOMAINF.OU;
            k.Board[9][1] = KOMAINF.EOU;
            k.Board[5][9] = KOMAINF.KY;
            List<GameProgram.Te> lance = Moves(k, 0).FindAll(t => t.koma == KOMAINF.KY);
            // The lance on [5][9] slides along file 9 toward dan 9, the last rank for side 0, so
            // that square is offered only with promotion, while dan 7 is offered without it.
            Assert.Contains(lance, t => t._to.dan == 9 && t.promote);
            Assert.DoesNotContain(lance, t => t._to.dan == 9 && !t.promote);
            Assert.Contains(lance, t => t._to.dan == 7 && !t.promote);
        }

        [Fact]
        public void SecondPawnInAFileAndMatingPawnDropAreRefused()
        {
            Kyokumen k = Empty();
            k.Board[1][5] = KOMAINF.OU;
            k.Board[9][1] = KOMAINF.EOU;
            k.Board[9][2] = KOMAINF.EKY;
            k.Board[7][2] = KOMAINF.KI;
            k.Board[4][3] = KOMAINF.FU;
            k.Hand[0][(int)KOMAINF.FU] = 1;
            List<GameProgram.Te> drops = Moves(k, 0).FindAll(t => t._from.suji == 0);
            // Sente already has a pawn on [4][3], so no pawn drop may land anywhere in file 3.
            Assert.DoesNotContain(drops, t => t._to.suji == 3);
            // A pawn in front of the cornered king would mate: refused, while a pawn elsewhere is fine.
            Assert.DoesNotContain(drops, t => t._to == new GameProgram.Pos(8, 1));
            Assert.Contains(drops, t => t._to == new GameProgram.Pos(5, 4));
        }

        [Fact]
        public void ACheckMustBeAnswered()
        {
            Kyokumen k = Empty();
            k.Board[1][5] = KOMAINF.OU;
            k.Board[9][5] = KOMAINF.EOU;
            k.Board[5][5] = KOMAINF.EHI;
            k.Board[1][1] = KOMAINF.KY;
            List<GameProgram.Te> replies = Moves(k, 0);
            Assert.NotEmpty(replies);
            Assert.All(replies, t => Assert.Equal(KOMAINF.OU, t.koma));
            // The rook on [5][5] checks along file 5, and the lance in file 1 cannot reach that
            // file. So every reply is a king move, and none of them stays in file 5.
            Assert.DoesNotContain(replies, t => t._to.suji == 5);
        }
    }
}
