using System.Collections.Generic;

/// <summary>
/// One game in progress: the position, the side to move (0 = sente, who starts on rows 1 to 3 and
/// moves towards row 9) and the repetition counts; with the static move tables every board
/// routine reads and the move, square and direction types.
/// </summary>
public partial class GameProgram
{
	public Kyokumen kyokumen;
	public int gameSengo;
	public Dictionary<ulong, int> sennichiteCheckLog;

	public GameProgram()
	{
		kyokumen = new Kyokumen();
		kyokumen.InitLayout();
		gameSengo = 0;
		sennichiteCheckLog = new Dictionary<ulong, int>();
	}

	public struct Pos
	{
		public int dan;
		public int suji;

		public Pos(int dan, int suji)
		{
			this.dan = dan;
			this.suji = suji;
		}

		public static Pos operator +(Pos pos, Direction dir)
		{
			return new Pos(pos.dan + dir.dan, pos.suji + dir.suji);
		}

		public static bool operator ==(Pos a, Pos b)
		{
			return a.dan == b.dan && a.suji == b.suji;
		}

		public static bool operator !=(Pos a, Pos b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is Pos && this == (Pos)obj;
		}

		public override int GetHashCode()
		{
			return dan * 16 + suji;
		}

		public override string ToString()
		{
			return "(" + dan + "," + suji + ")";
		}
	}

	public struct Direction
	{
		public int dan;
		public int suji;

		public Direction(int dan, int suji)
		{
			this.dan = dan;
			this.suji = suji;
		}

		public bool IsZero()
		{
			return dan == 0 && suji == 0;
		}

		public static Direction operator -(Direction dir)
		{
			return new Direction(-dir.dan, -dir.suji);
		}

		public static bool operator ==(Direction a, Direction b)
		{
			return a.dan == b.dan && a.suji == b.suji;
		}

		public static bool operator !=(Direction a, Direction b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is Direction && this == (Direction)obj;
		}

		public override int GetHashCode()
		{
			return dan * 16 + suji;
		}
	}

	/// <summary>
	/// A move: koma is the piece as it stood before the move (owner coded), a drop comes from
	/// (0,0), capure is what Move took. Two moves are equal when all but capure agree.
	/// </summary>
	public partial struct Te
	{
		public Pos _from;
		public Pos _to;
		public KOMAINF koma;
		public bool promote;
		public KOMAINF capure;

		public Te(Pos from, Pos to, KOMAINF koma, bool promote = false)
		{
			this._from = from;
			this._to = to;
			this.koma = koma;
			this.promote = promote;
			this.capure = KOMAINF.EMPTY;
		}

		public static bool operator ==(Te a, Te b)
		{
			return a._from == b._from && a._to == b._to && a.koma == b.koma && a.promote == b.promote;
		}

		public static bool operator !=(Te a, Te b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is Te && this == (Te)obj;
		}

		public override int GetHashCode()
		{
			return ((_from.GetHashCode() * 256 + _to.GetHashCode()) * 64 + (int)koma) * 2 + (promote ? 1 : 0);
		}

		/// <summary>
		/// Turns the move round to the other side's view; the drop origin stays (0,0).
		/// </summary>
		public void Reverse()
		{
			if (_from.suji != 0)
			{
				_from = KyokumenUtil.ReversePos(_from);
			}
			_to = KyokumenUtil.ReversePos(_to);
			koma = KyokumenUtil.SwitchOwner(koma);
			capure = KyokumenUtil.SwitchOwner(capure);
		}

		/// <summary>
		/// The 6-character CSA form: source ("00" for a drop), destination and the piece after the
		/// move, e.g. "7776FU", "0032KI", "2822UM".
		/// </summary>
		public string PrintData()
		{
			string from = _from.suji == 0 ? "00" : (10 - _from.suji).ToString() + (10 - _from.dan).ToString();
			string to = (10 - _to.suji).ToString() + (10 - _to.dan).ToString();
			KOMAINF after = (promote && (int)koma % 16 < 8) ? koma + 8 : koma;
			return from + to + KyokumenUtil.CsaName(after);
		}

		private static readonly string[] zenkakuNumber = { "０", "１", "２", "３", "４", "５", "６", "７", "８", "９" };
		private static readonly string[] kanjiNumber = { "〇", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
		private static readonly string[] kifName = { "", "歩", "香", "桂", "銀", "金", "角", "飛", "玉", "と", "成香", "成桂", "成銀", "", "馬", "龍" };

		/// <summary>
		/// The move as Japanese text, e.g. "▲７六歩", "△同　銀右" or "▲２二角成". sengo is the side
		/// that does not make the move; legal (the first n entries) are the mover's moves, used to
		/// tell apart two pieces that can reach the square; lastTo is the previous destination.
		/// </summary>
		public string Print(int sengo, Kyokumen k, Te[] legal, int n, Pos lastTo = default(Pos))
		{
			int mover = sengo == 0 ? 1 : 0;
			string text = mover == 0 ? "▲" : "△";
			if (lastTo.dan != 0 && lastTo == _to)
			{
				text += "同　";
			}
			else
			{
				text += zenkakuNumber[10 - _to.suji] + kanjiNumber[10 - _to.dan];
			}
			text += Kyokumen.komaGameStr[(int)koma];
			text += Relative(mover, legal, n);
			return text + PromoteOrDrop(legal, n);
		}

		/// <summary>
		/// The KIF text of a move whose squares are already written as file (suji) and rank (dan),
		/// e.g. "７六歩", "同　歩", "２二角成", "５五角打". lastTo is the previous destination in the
		/// same form.
		/// </summary>
		public string PrintOnly(int sengo, Te[] moves, int n, Pos lastTo, bool promote)
		{
			string text;
			if (lastTo.dan != 0 && lastTo == _to)
			{
				text = "同　";
			}
			else
			{
				text = zenkakuNumber[_to.suji] + kanjiNumber[_to.dan];
			}
			text += kifName[(int)koma % 16];
			if (_from.suji == 0)
			{
				text += "打";
			}
			else if (promote && (int)koma % 16 < 8)
			{
				text += "成";
			}
			return text;
		}

		private string PromoteOrDrop(Te[] legal, int n)
		{
			if (_from.suji == 0)
			{
				for (int i = 0; i < n; i++)
				{
					if (legal[i]._from.suji != 0 && legal[i]._to == _to && legal[i].koma == koma)
					{
						return "打";
					}
				}
				return "";
			}
			if (promote && (int)koma % 16 < 8)
			{
				return "成";
			}
			for (int i = 0; i < n; i++)
			{
				if (legal[i].promote && legal[i]._from == _from && legal[i]._to == _to)
				{
					return "不成";
				}
			}
			return "";
		}

		/// <summary>
		/// 右/左/直/上/引/寄 when another piece of the same kind can move to the same square. Seen
		/// from the mover, forward is +dan for sente and the right hand is the higher suji.
		/// </summary>
		private string Relative(int mover, Te[] legal, int n)
		{
			if (_from.suji == 0 || legal == null)
			{
				return "";
			}
			int s = mover == 0 ? 1 : -1;
			List<Pos> others = new List<Pos>();
			for (int i = 0; i < n; i++)
			{
				Te t = legal[i];
				if (t._from.suji != 0 && t._to == _to && t.koma == koma && t._from != _from && !others.Contains(t._from))
				{
					others.Add(t._from);
				}
			}
			if (others.Count == 0)
			{
				return "";
			}
			int myVertical = System.Math.Sign((_to.dan - _from.dan) * s);
			int sameVertical = 0;
			bool rightMost = true, leftMost = true;
			foreach (Pos p in others)
			{
				int vertical = System.Math.Sign((_to.dan - p.dan) * s);
				if (vertical == myVertical)
				{
					sameVertical++;
				}
				if (p.suji * s > _from.suji * s)
				{
					rightMost = false;
				}
				if (p.suji * s < _from.suji * s)
				{
					leftMost = false;
				}
			}
			string vert = myVertical > 0 ? "上" : myVertical < 0 ? "引" : "寄";
			if (sameVertical == 0)
			{
				return vert;
			}
			bool goldLike = GameProgram.defaultType[(int)koma] != KOMAINF.HI && GameProgram.defaultType[(int)koma] != KOMAINF.KA;
			if (goldLike && myVertical > 0 && _from.suji == _to.suji)
			{
				return "直";
			}
			string side = rightMost && !leftMost ? "右" : leftMost && !rightMost ? "左" : "";
			if (side == "")
			{
				return vert;
			}
			return others.Count == sameVertical ? side : side + vert;
		}
	}

	/// <summary>
	/// (dan, suji) steps: 0 is one row back for sente, 4 one row forward, 1 to 7 go round, 8 to
	/// 11 are the knight's jumps.
	/// </summary>
	public static Direction[] Direct = new Direction[]
	{
		new Direction(-1, 0), new Direction(-1, 1), new Direction(0, 1), new Direction(1, 1),
		new Direction(1, 0), new Direction(1, -1), new Direction(0, -1), new Direction(-1, -1),
		new Direction(2, 1), new Direction(2, -1), new Direction(-2, 1), new Direction(-2, -1)
	};

	/// <summary>
	/// canGo[dir][koma] is 1 when the piece steps one square (a knight: jumps) in Direct[dir];
	/// canJump[dir][koma] is 1 when it slides on. Each table is 33 wide, so the border code
	/// OUT_BD (32) reads 0.
	/// </summary>
	public static int[][] canGo = MakeTable(false);
	public static int[][] canJump = MakeTable(true);

	public static KOMAINF[] defaultType = MakeDefaultType();

	public static bool[] PromateAble = MakePromateAble();

	private static int[][] MakeTable(bool slide)
	{
		// Sente's moves by direction index: forward is 4, the forward diagonals 3 and 5, sideways
		// 2 and 6, back 0 and the back diagonals 1 and 7.
		int[] gold = { 0, 2, 3, 4, 5, 6 };
		int[] all = { 0, 1, 2, 3, 4, 5, 6, 7 };
		int[] diagonal = { 1, 3, 5, 7 };
		int[] straight = { 0, 2, 4, 6 };
		int[][] steps = new int[16][];
		int[][] slides = new int[16][];
		steps[(int)KOMAINF.FU] = new int[] { 4 };
		steps[(int)KOMAINF.KY] = new int[] { 4 };
		slides[(int)KOMAINF.KY] = new int[] { 4 };
		steps[(int)KOMAINF.KE] = new int[] { 8, 9 };
		steps[(int)KOMAINF.GI] = new int[] { 1, 3, 4, 5, 7 };
		steps[(int)KOMAINF.KI] = gold;
		steps[(int)KOMAINF.KA] = diagonal;
		slides[(int)KOMAINF.KA] = diagonal;
		steps[(int)KOMAINF.HI] = straight;
		slides[(int)KOMAINF.HI] = straight;
		steps[(int)KOMAINF.OU] = all;
		steps[(int)KOMAINF.TO] = gold;
		steps[(int)KOMAINF.NY] = gold;
		steps[(int)KOMAINF.NK] = gold;
		steps[(int)KOMAINF.NG] = gold;
		steps[(int)KOMAINF.UM] = all;
		slides[(int)KOMAINF.UM] = diagonal;
		steps[(int)KOMAINF.RY] = all;
		slides[(int)KOMAINF.RY] = straight;

		int[][] table = new int[Direct.Length][];
		for (int dir = 0; dir < Direct.Length; dir++)
		{
			table[dir] = new int[(int)KOMAINF.OUT_BD + 1];
		}
		for (int koma = 1; koma < 16; koma++)
		{
			int[] dirs = slide ? slides[koma] : steps[koma];
			if (dirs == null)
			{
				continue;
			}
			foreach (int dir in dirs)
			{
				table[dir][koma] = 1;
				table[Opposite(dir)][koma + 16] = 1;
			}
		}
		return table;
	}

	private static int Opposite(int dir)
	{
		Direction back = -Direct[dir];
		for (int i = 0; i < Direct.Length; i++)
		{
			if (Direct[i] == back)
			{
				return i;
			}
		}
		return dir;
	}

	private static KOMAINF[] MakeDefaultType()
	{
		KOMAINF[] types = new KOMAINF[(int)KOMAINF.OUT_BD + 1];
		for (int koma = 1; koma < 32; koma++)
		{
			int k = koma % 16;
			if (k == 0 || k == 13)
			{
				continue;
			}
			types[koma] = (KOMAINF)(k > 8 ? k - 8 : k);
		}
		return types;
	}

	private static bool[] MakePromateAble()
	{
		bool[] able = new bool[(int)KOMAINF.OUT_BD + 1];
		foreach (KOMAINF k in new[] { KOMAINF.FU, KOMAINF.KY, KOMAINF.KE, KOMAINF.GI, KOMAINF.KA, KOMAINF.HI })
		{
			able[(int)k] = true;
			able[(int)k + 16] = true;
		}
		return able;
	}

	public static bool IsSelf(KOMAINF koma)
	{
		return koma > KOMAINF.EMPTY && koma < KOMAINF.ENEMY;
	}

	public static bool IsEnemy(KOMAINF koma)
	{
		return koma > KOMAINF.ENEMY && koma < KOMAINF.OUT_BD;
	}

	public static bool IsSelf(int sengo, KOMAINF koma)
	{
		return sengo % 2 == 0 ? IsSelf(koma) : IsEnemy(koma);
	}

	public static bool IsEnemy(int sengo, KOMAINF koma)
	{
		return sengo % 2 == 0 ? IsEnemy(koma) : IsSelf(koma);
	}

	public static bool EqualForce(KOMAINF a, KOMAINF b)
	{
		return (IsSelf(a) && IsSelf(b)) || (IsEnemy(a) && IsEnemy(b));
	}
}
