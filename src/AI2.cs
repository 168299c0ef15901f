using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Alpha-beta search over Kyokumen.MakeMoves/Move/Back with AI1's evaluation and a capture-only
/// search at the leaves. Its level 0 to 6 sets the depth and how much random noise is added to
/// the root moves' values, so the play grows stronger with the level. The SilverStar engine
/// (MLayer) searches with this same routine.
/// </summary>
public class AI2 : AI1
{
	public const int Mate = 100000;
	private const int Infinity = 1000000;
	private const int QuiesceDepth = 3;

	private static readonly int[] depthByLevel = { 1, 1, 1, 2, 2, 2, 2 };
	private static readonly int[] noiseByLevel = { 600, 300, 150, 80, 40, 20, 10 };

	private int depth = 1;
	private int noise;

	protected override void Configure(int aiLevel)
	{
		int level = Mathf.Clamp(aiLevel, 0, depthByLevel.Length - 1);
		depth = depthByLevel[level];
		noise = noiseByLevel[level];
	}

	protected override IEnumerator DetermineMove()
	{
		return Search(kyokumen, turn, depth, noise, (done, total) => SetProgressRate(done, total), te => bestTe = te);
	}

	/// <summary>
	/// Searches the position for side and hands the best move to found (the default Te when there
	/// is no legal move). progress gets the root moves done and their number; a frame passes every
	/// few root moves.
	/// </summary>
	public IEnumerator Search(Kyokumen k, int side, int depth, int noise, Action<int, int> progress, Action<GameProgram.Te> found)
	{
		int teNum = 0;
		GameProgram.Te[] moves = new GameProgram.Te[600];
		k.MakeMoves(side, ref teNum, ref moves);
		Order(k, moves, teNum);
		GameProgram.Te best = new GameProgram.Te();
		int bestValue = -Infinity;
		for (int i = 0; i < teNum; i++)
		{
			GameProgram.Te te = moves[i];
			te.capure = k.Move(side, te);
			int value = -AlphaBeta(k, side ^ 1, depth - 1, -Infinity, Infinity, 1);
			k.Back(side, te);
			if (noise > 0 && value < Mate / 2 && value > -Mate / 2)
			{
				value += UnityEngine.Random.Range(0, noise);
			}
			if (value > bestValue)
			{
				bestValue = value;
				best = moves[i];
			}
			progress(i + 1, teNum);
			if (i % 8 == 7)
			{
				yield return null;
			}
		}
		if (teNum == 0)
		{
			progress(1, 1);
		}
		found(best);
	}

	/// <summary>
	/// The value of the position for side, searched depth plies deep and then through captures;
	/// a side with no legal move is mated.
	/// </summary>
	public int AlphaBeta(Kyokumen k, int side, int depth, int alpha, int beta, int ply)
	{
		if (depth <= 0)
		{
			return Quiesce(k, side, alpha, beta, ply, 0);
		}
		int teNum = 0;
		GameProgram.Te[] moves = new GameProgram.Te[600];
		k.MakeMoves(side, ref teNum, ref moves);
		if (teNum == 0)
		{
			return -Mate + ply;
		}
		Order(k, moves, teNum);
		for (int i = 0; i < teNum; i++)
		{
			GameProgram.Te te = moves[i];
			te.capure = k.Move(side, te);
			int value = -AlphaBeta(k, side ^ 1, depth - 1, -beta, -alpha, ply + 1);
			k.Back(side, te);
			if (value > alpha)
			{
				alpha = value;
				if (alpha >= beta)
				{
					break;
				}
			}
		}
		return alpha;
	}

	private int Quiesce(Kyokumen k, int side, int alpha, int beta, int ply, int qDepth)
	{
		int teNum = 0;
		GameProgram.Te[] moves = new GameProgram.Te[600];
		if (qDepth == 0 && InCheck(k, side))
		{
			k.MakeMoves(side, ref teNum, ref moves);
			if (teNum == 0)
			{
				return -Mate + ply;
			}
		}
		int stand = Evaluate(side, k);
		if (stand >= beta || qDepth >= QuiesceDepth)
		{
			return stand;
		}
		if (stand > alpha)
		{
			alpha = stand;
		}
		if (teNum == 0)
		{
			k.MakeMoves(side, ref teNum, ref moves);
		}
		Order(k, moves, teNum);
		for (int i = 0; i < teNum; i++)
		{
			GameProgram.Te te = moves[i];
			if (k.Board[te._to.dan][te._to.suji] == KOMAINF.EMPTY)
			{
				break;
			}
			te.capure = k.Move(side, te);
			int value = -Quiesce(k, side ^ 1, -beta, -alpha, ply + 1, qDepth + 1);
			k.Back(side, te);
			if (value > alpha)
			{
				alpha = value;
				if (alpha >= beta)
				{
					break;
				}
			}
		}
		return alpha;
	}

	private static bool InCheck(Kyokumen k, int side)
	{
		GameProgram.Pos kingS = new GameProgram.Pos();
		GameProgram.Pos kingE = new GameProgram.Pos();
		k.GetKingPosi(ref kingS, ref kingE);
		return k.GetOute(side, side % 2 == 0 ? kingS : kingE).Count > 0;
	}

	/// <summary>
	/// Captures first, the most valuable captured piece first; the other moves keep their order.
	/// </summary>
	private void Order(Kyokumen k, GameProgram.Te[] moves, int teNum)
	{
		int[] keys = new int[teNum];
		for (int i = 0; i < teNum; i++)
		{
			KOMAINF target = k.Board[moves[i]._to.dan][moves[i]._to.suji];
			keys[i] = (target == KOMAINF.EMPTY ? 0 : -Math.Abs(PieceValue[(int)target]) - 1) * 1000 + i;
		}
		Array.Sort(keys, moves, 0, teNum);
	}
}
