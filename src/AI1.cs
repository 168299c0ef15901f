using System.Collections;

/// <summary>
/// Material evaluation: the pieces on the board by AIBase.PieceValue and the pieces in hand by
/// HandValue. It plays the move that scores best one ply ahead.
/// </summary>
public class AI1 : AIBase
{
	/// <summary>
	/// The position's value for side sengo (0 or 1): positive when sengo is ahead.
	/// </summary>
	public int Evaluate(int sengo, Kyokumen k)
	{
		int value = 0;
		for (int dan = 1; dan <= 9; dan++)
		{
			for (int suji = 1; suji <= 9; suji++)
			{
				value += PieceValue[(int)k.Board[dan][suji]];
			}
		}
		for (int i = 1; i <= 7; i++)
		{
			value += HandValue[i] * (k.Hand[0][i] - k.Hand[1][i]);
		}
		return sengo % 2 == 0 ? value : -value;
	}

	protected override IEnumerator DetermineMove()
	{
		int teNum = 0;
		GameProgram.Te[] moves = new GameProgram.Te[600];
		kyokumen.MakeMoves(this.turn, ref teNum, ref moves);
		int bestValue = int.MinValue;
		for (int i = 0; i < teNum; i++)
		{
			GameProgram.Te te = moves[i];
			te.capure = kyokumen.Move(this.turn, te);
			int value = Evaluate(this.turn, kyokumen);
			kyokumen.Back(this.turn, te);
			if (value > bestValue)
			{
				bestValue = value;
				this.bestTe = moves[i];
			}
		}
		SetProgressRate(1);
		yield break;
	}
}
