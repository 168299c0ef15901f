using System.Collections.Generic;

/// <summary>
/// Finds the positions of a game record where the side to move has a forced mate (PNSSolver,
/// the shortest up to MaxDepth moves), for building tsume stages from played games.
/// </summary>
public class CheckmateFilter
{
	private const int MaxDepth = 5;
	private const int NodesMax = 10000;

	public class CheckmateInfo
	{
		public int gameID;
		/// <summary>1 for the first mate found in the record, 2 for the second ...</summary>
		public int checkmateCount;
		public int checkmateDepth;
		/// <summary>Moves played before the mating position.</summary>
		public int startMoveCount;
		public int aiLevel;
		public float playTime;
		public int moveCount;
		public int playerTurn;
		public int playerResult;
		/// <summary>Kinds of piece in the attacker's hand.</summary>
		public int handTypeCount;
	}

	/// <summary>
	/// The mating positions of the record: only those of the player (data.order) unless bothSides.
	/// </summary>
	public static List<CheckmateInfo> Extract(KifuData data, bool bothSides)
	{
		List<CheckmateInfo> list = new List<CheckmateInfo>();
		Kyokumen k = new Kyokumen();
		k.InitLayout();
		PNSSolver solver = new PNSSolver();
		solver.nodesMax = NodesMax;
		for (int n = 0; n < data.kifu.Count; n++)
		{
			int sengo = n % 2;
			if (bothSides || sengo == data.order % 2)
			{
				// PNS does not keep the proven mate shortest, so the odd depths are tried in turn.
				int depth = 0;
				for (int d = 1; d <= MaxDepth && depth == 0; d += 2)
				{
					depth = solver.ComputeCheckmate(sengo, k, d, 0, true);
				}
				if (depth > 0)
				{
					CheckmateInfo info = new CheckmateInfo();
					info.gameID = data.id;
					info.checkmateCount = list.Count + 1;
					info.checkmateDepth = depth;
					info.startMoveCount = n;
					info.aiLevel = data.level;
					info.playTime = data.time;
					info.moveCount = data.count;
					info.playerTurn = data.order;
					info.playerResult = data.result;
					for (int i = 1; i <= 7; i++)
					{
						if (k.Hand[sengo][i] > 0)
						{
							info.handTypeCount++;
						}
					}
					list.Add(info);
				}
			}
			k.Move(sengo, data.kifu[n]);
		}
		return list;
	}
}
