/*
 * Searches for a forced mate by plies, making and undoing each move on the shared Kyokumen: even
 * depths try every check for the attacker, and odd depths try every reply. A result is the ply
 * count at which the defender has no moves, or 0 when no mate is found within depthMax. The
 * attacker keeps the shortest mate and the defender the longest, and the best root check and its
 * reply are kept for the getters.
 */
using UnityEngine;

public class CheckmateExplorer
{
	protected GameProgram.Te firstTe;
	protected GameProgram.Te secondTe;
	GameProgram.Te secondTe_work;

	int checkmateCount;

	public GameProgram.Te GetAttackTe()
	{
		return firstTe;
	}

	public GameProgram.Te GetDefenseTe()
	{
		return secondTe;
	}
	public int GetCheckmateCount()
	{
		return checkmateCount;
	}

	public int ComputeCheckmate(int sengo, Kyokumen k, int depthMax, int depth = 0, bool onRoot = true)
	{
		int countVal = 0;
		return ComputeCheckmate(sengo, k, depthMax, ref countVal, depth, onRoot);
	}

	protected virtual int ComputeCheckmate(int sengo, Kyokumen k, int depthMax, ref int countVal, int depth = 0, bool onRoot = true)
	{
		var isAttackSide = depth % 2 == 0;
		countVal = 0;

		if (onRoot)
		{
			checkmateCount = 0;
		}

		if (!isAttackSide)
		{
			int tesuu = 0;
			GameProgram.Te[] mvs = new GameProgram.Te[600];
			k.MakeMoves (sengo, ref tesuu, ref mvs);

			var ret = depth;

			// No legal reply means mate at this ply, so the depth is returned and one line is
			// counted. For example, a root check that leaves no reply returns 1.
			if (tesuu == 0)
			{
				countVal = 1;
				return ret;
			}
			else if (depth == depthMax)
			{
				ret = 0;
				return ret;
			}

			for(int i = 0; i < tesuu; i ++)
			{
				var te = mvs[i];
				te.capure = k.Move(sengo, te);
				int _countVal = 0;
				var result = ComputeCheckmate(sengo ^ 1, k, depthMax, ref _countVal, depth + 1, false);
				k.Back(sengo, te);

				// A single reply that escapes makes this whole node an escape, so the remaining
				// replies are skipped.
				if (result == 0)
				{
					ret = 0;
					countVal = 0;
					if (depth == 1)
					{
						if (onRoot)
						{
							secondTe = te;
						}
						else
						{
							// Nested calls run through here, so the reply is held aside. The root
							// copies it into secondTe only when its check becomes the best.
							secondTe_work = te;
						}
					}
					break;
				}
				else if (result == ret)
				{
					countVal = Mathf.Max(countVal, _countVal);
				}
				else if (result > ret)
				{
					ret = result;
					if (depth == 1)
					{
						if (onRoot)
						{
							secondTe = te;
						}
						else
						{
							secondTe_work = te;
						}
					}
					countVal = _countVal;
				}
			}

			checkmateCount = countVal;
			return ret;
		}
		else
		{
			var otes = k.MakeOute(sengo);
			var result = 1000;

			for (int i = 0; i < otes.Count; i++)
			{
				var te = otes[i];
				int _countVal = 0;

				te.capure = k.Move(sengo, te);
				// Passing the shortest mate found so far as the limit stops later checks from
				// searching past it.
				var rc = ComputeCheckmate(sengo^1, k, Mathf.Min(result, depthMax), ref _countVal, depth + 1, false);
				k.Back(sengo, te);

				if (rc != 0 )
				{
					// Checks that mate at equal length add their line counts, while the defender
					// keeps the largest count among equal replies.
					if (rc == result)
					{
						countVal += _countVal;
					}
					else if (rc < result)
					{
						if (depth == 0)
						{
							firstTe = te;
							secondTe = secondTe_work;
						}
						result = rc;
						countVal = _countVal;
					}

					// In tsume-shogi mode, the first mating check found at the root is taken and
					// the rest are not tried.
					if (TumeshogiGameController.TumeshogiMode && depth == 0)
					{
						break;
					}
				}
			}
			checkmateCount = countVal;

			// The value stays at 1000 when no check leads to mate, including when there are no
			// checks at all, and it then becomes 0.
			if (result == 1000)
			{
				result = 0;
			}

			return result;
		}
	}
}
