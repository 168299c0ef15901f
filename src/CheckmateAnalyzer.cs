using System.Collections.Generic;

/// <summary>
/// Turns a game record (6-character moves) into tsume stage lines: one
/// "startTurn,te_num,record" line for each position where the side to move has a forced mate.
/// </summary>
public static class CheckmateAnalyzer
{
	public static string AnalyzeKifuData(string kifu)
	{
		kifu = kifu.Trim();
		List<GameProgram.Te> moves = TaikyokuLogManager.StringToKifu(kifu);
		KifuData data = new KifuData(0, moves, 0, 0, 0, 0, moves.Count, 0, 0, 0, string.Empty, string.Empty, string.Empty);
		List<string> lines = new List<string>();
		foreach (CheckmateFilter.CheckmateInfo info in CheckmateFilter.Extract(data, true))
		{
			lines.Add(info.startMoveCount + "," + info.checkmateDepth + "," + kifu);
		}
		return string.Join("\n", lines.ToArray());
	}
}
