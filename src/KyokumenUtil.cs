/// <summary>
/// Conversions between the board codes and the CSA move text: a square "sd" is the CSA file and
/// rank, which is internal (dan, suji) = (10 - rank, 10 - file); "00" is a drop's source.
/// </summary>
public static class KyokumenUtil
{
	private static readonly string[] csaNames = { "", "FU", "KY", "KE", "GI", "KI", "KA", "HI", "OU", "TO", "NY", "NK", "NG", "", "UM", "RY" };

	/// <summary>
	/// The same piece for the other side; empty squares and the border stay as they are.
	/// </summary>
	public static KOMAINF SwitchOwner(KOMAINF koma)
	{
		if (koma == KOMAINF.EMPTY || koma == KOMAINF.OUT_BD)
		{
			return koma;
		}
		return GameProgram.IsSelf(koma) ? koma + 16 : koma - 16;
	}

	public static bool IsPromoted(KOMAINF koma)
	{
		return koma != KOMAINF.OUT_BD && (int)koma % 16 > 8;
	}

	public static GameProgram.Pos ConvertPos(string sd)
	{
		if (sd == "00")
		{
			return new GameProgram.Pos(0, 0);
		}
		return ConvertPos(sd[0] - '0', sd[1] - '0');
	}

	/// <summary>
	/// File and rank to (dan, suji), and back again: the mapping is its own inverse.
	/// </summary>
	public static GameProgram.Pos ConvertPos(int a, int b)
	{
		return new GameProgram.Pos(10 - b, 10 - a);
	}

	public static KOMAINF ConvertKomaInf(string csa, int side)
	{
		int code = System.Array.IndexOf(csaNames, csa);
		if (code <= 0)
		{
			return KOMAINF.EMPTY;
		}
		return (KOMAINF)(code + (side % 2) * 16);
	}

	/// <summary>
	/// The CSA name of a piece, without its owner.
	/// </summary>
	public static string CsaName(KOMAINF koma)
	{
		return csaNames[(int)koma % 16];
	}

	/// <summary>
	/// The piece code the SilverStar engine's board uses, which is the KOMAINF value.
	/// </summary>
	public static int ConvertKomaInf(KOMAINF koma)
	{
		return (int)koma;
	}

	public static GameProgram.Pos FindKoma(KOMAINF koma, Kyokumen k)
	{
		for (int dan = 1; dan <= 9; dan++)
		{
			for (int suji = 1; suji <= 9; suji++)
			{
				if (k.Board[dan][suji] == koma)
				{
					return new GameProgram.Pos(dan, suji);
				}
			}
		}
		return default(GameProgram.Pos);
	}

	public static int Pos2Idx(GameProgram.Pos pos)
	{
		return Pos2Idx(pos.dan, pos.suji);
	}

	public static int Pos2Idx(int dan, int suji)
	{
		return (dan - 1) * 9 + (suji - 1);
	}

	public static GameProgram.Pos ReversePos(GameProgram.Pos pos)
	{
		return new GameProgram.Pos(10 - pos.dan, 10 - pos.suji);
	}
}
