using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// The computer player whose evaluation ParameterTuner learns: material (AIBase's values) plus a
/// KP table (piece and its square against each king) and a KKP table (piece and square against
/// both kings), indexed through komaDictionary and KyokumenUtil.Pos2Idx. DetermineMove searches
/// depthMax plies and leaves the principal line in bestFlow.
/// </summary>
public class AIforLearning : AIBase
{
	private const int Mate = 100000;

	public float[,,] KP = new float[21, 81, 81];
	public float[,,,] KKP = new float[11, 81, 81, 81];
	public GameProgram.Te[] bestFlow = new GameProgram.Te[0];

	public int GetDepthMax()
	{
		return 1 + aiLevel / 3;
	}

	/// <summary>
	/// The value of position k for side turn, searched depthMax plies deep; bestFlow gets the
	/// moves of the line that leads to it (default moves where a side had none).
	/// </summary>
	public float DetermineMove(int depthMax, Kyokumen k, int turn)
	{
		bestFlow = new GameProgram.Te[depthMax];
		return Search(k, turn, depthMax, bestFlow);
	}

	private float Search(Kyokumen k, int turn, int depth, GameProgram.Te[] line)
	{
		if (depth == 0)
		{
			return Evaluate(turn, k);
		}
		int teNum = 0;
		GameProgram.Te[] moves = new GameProgram.Te[600];
		k.MakeMoves(turn, ref teNum, ref moves);
		if (teNum == 0)
		{
			return -Mate;
		}
		float best = float.MinValue;
		GameProgram.Te[] childLine = new GameProgram.Te[depth - 1];
		for (int i = 0; i < teNum; i++)
		{
			GameProgram.Te te = moves[i];
			te.capure = k.Move(turn, te);
			float value = -Search(k, turn ^ 1, depth - 1, childLine);
			k.Back(turn, te);
			if (value > best)
			{
				best = value;
				line[0] = moves[i];
				System.Array.Copy(childLine, 0, line, 1, childLine.Length);
			}
		}
		return best;
	}

	/// <summary>
	/// Material and the learned tables, from side turn's view.
	/// </summary>
	public float Evaluate(int turn, Kyokumen k)
	{
		float value = 0;
		for (int i = 1; i <= 7; i++)
		{
			value += HandValue[i] * (k.Hand[0][i] - k.Hand[1][i]);
		}
		GameProgram.Pos sPos = KyokumenUtil.FindKoma(KOMAINF.OU, k);
		GameProgram.Pos rPos = KyokumenUtil.FindKoma(KOMAINF.EOU, k);
		bool kings = sPos != default(GameProgram.Pos) && rPos != default(GameProgram.Pos);
		for (int dan = 1; dan <= 9; dan++)
		{
			for (int suji = 1; suji <= 9; suji++)
			{
				KOMAINF koma = k.Board[dan][suji];
				if (koma == KOMAINF.NONE)
				{
					continue;
				}
				value += PieceValue[(int)koma];
				if (!kings)
				{
					continue;
				}
				GameProgram.Pos pos = new GameProgram.Pos(dan, suji);
				value += KP[komaDictionary[(int)koma], KyokumenUtil.Pos2Idx(sPos), KyokumenUtil.Pos2Idx(pos)];
				value -= KP[komaDictionary[(int)KyokumenUtil.SwitchOwner(koma)], KyokumenUtil.Pos2Idx(KyokumenUtil.ReversePos(rPos)), KyokumenUtil.Pos2Idx(KyokumenUtil.ReversePos(pos))];
				if (GameProgram.IsSelf(koma))
				{
					value += KKP[komaDictionary[(int)koma], KyokumenUtil.Pos2Idx(sPos), KyokumenUtil.Pos2Idx(rPos), KyokumenUtil.Pos2Idx(pos)];
				}
				else
				{
					value -= KKP[komaDictionary[(int)GameProgram.defaultType[(int)koma]], KyokumenUtil.Pos2Idx(KyokumenUtil.ReversePos(rPos)), KyokumenUtil.Pos2Idx(KyokumenUtil.ReversePos(sPos)), KyokumenUtil.Pos2Idx(KyokumenUtil.ReversePos(pos))];
				}
			}
		}
		return turn % 2 == 0 ? value : -value;
	}

	protected override IEnumerator DetermineMove()
	{
		DetermineMove(GetDepthMax(), kyokumen, turn);
		bestTe = bestFlow[0];
		SetProgressRate(1);
		yield break;
	}

	/// <summary>
	/// Writes the KP table to KP.txt in the data folder, one value a line in thousandths.
	/// </summary>
	public void OutputKPValues()
	{
		OutputValues("KP.txt", KP);
	}

	/// <summary>
	/// Writes the KKP table to KKP.txt in the data folder, one value a line in thousandths.
	/// </summary>
	public void OutputKKPValues()
	{
		OutputValues("KKP.txt", KKP);
	}

	private void OutputValues(string fileName, System.Array table)
	{
		ParameterFileHandler handler = new ParameterFileHandler(new TextAsset(""));
		handler.ConfigureForOutput(Path.Combine(Application.persistentDataPath, fileName));
		foreach (float value in table)
		{
			handler.OutputValue(Mathf.RoundToInt(value * 1000));
		}
		handler.FinishOutput();
	}
}
