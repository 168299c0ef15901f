using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A move played in the recorded games from a position, and how often.
/// </summary>
public class Neighbor
{
	public GameProgram.Te te;
	public int numAppearance;

	public Neighbor(GameProgram.Te te)
	{
		this.te = te;
	}
}

/// <summary>
/// The positions of the recorded games in Resources/ProKifu (one game a line, 6-character moves,
/// read with CSA1Parser), hashed with ZobristHashKeyGen over the mover's first referredHeight
/// rows, each with the moves played from it. Positions and moves are kept from side 0's view.
/// </summary>
public class NeighborHolder : SingletonMonoBehaviour<NeighborHolder>
{
	private int referredHeight = 9;
	private Dictionary<ulong, List<Neighbor>> hashMap = new Dictionary<ulong, List<Neighbor>>();

	public void SetReferredHeight(int h)
	{
		referredHeight = h;
	}

	public void GenerateHashMap()
	{
		hashMap = new Dictionary<ulong, List<Neighbor>>();
		TextAsset games = Resources.Load<TextAsset>("ProKifu");
		if (games == null)
		{
			return;
		}
		CSA1Parser parser = new CSA1Parser(games);
		List<GameProgram.Te> game;
		while ((game = parser.ParseNextGame()).Count > 0)
		{
			Kyokumen k = new Kyokumen();
			k.InitLayout();
			for (int i = 0; i < game.Count; i++)
			{
				int turn = i % 2;
				GameProgram.Te te = game[i];
				// The record names the piece after the move; the move generator names it before.
				if (te._from.suji != 0)
				{
					KOMAINF before = k.Board[te._from.dan][te._from.suji];
					te.promote = te.koma != before;
					te.koma = before;
				}
				GameProgram.Te seen = te;
				if (turn == 1)
				{
					seen.Reverse();
				}
				Add(ZobristHashKeyGen.Instance.generate(k, turn, referredHeight), seen);
				k.Move(turn, te);
			}
		}
	}

	private void Add(ulong key, GameProgram.Te te)
	{
		List<Neighbor> list;
		if (!hashMap.TryGetValue(key, out list))
		{
			list = new List<Neighbor>();
			hashMap.Add(key, list);
		}
		Neighbor neighbor = list.Find(n => n.te == te);
		if (neighbor == null)
		{
			neighbor = new Neighbor(te);
			list.Add(neighbor);
		}
		neighbor.numAppearance++;
	}

	/// <summary>
	/// The recorded moves from this position for side turn, from side 0's view; empty when the
	/// position is not in the records.
	/// </summary>
	public List<Neighbor> GetNeighbors(Kyokumen kyokumen, int turn)
	{
		List<Neighbor> list;
		if (hashMap.TryGetValue(ZobristHashKeyGen.Instance.generate(kyokumen, turn, referredHeight), out list))
		{
			return list;
		}
		return new List<Neighbor>();
	}
}
