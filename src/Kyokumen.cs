/*
 * Holds a shogi position as a bordered 11×11 board plus two hand arrays, and generates moves on
 * it. InitLayout sets up the position from the static handicap setting. Move then changes it in
 * place and Back restores it; move generation leans on this pair, applying a candidate, asking
 * GetOute whether the king is attacked and undoing it. MakeMoves builds pins through GetKingPosi
 * and MakePinInf, then either fills the buffer from MakeBoardKomaMoves or, under check, keeps only
 * king escapes, captures of the checker and blocks. Side 0 is sente, side 1 gote, and a drop is a
 * move whose origin is (0,0).
 */
using System;
using System.Collections.Generic;


public class Kyokumen
{
	/// <summary>
	/// Indexed [dan][suji]; after InitLayout, rows and columns 0 and 10 hold OUT_BD, so stepping
	/// off the 9×9 area stops on a border square instead of leaving the array.
	/// </summary>
	public KOMAINF[][] Board;
	/// <summary>
	/// Pieces in hand as Hand[side][piece type], side 0 being sente; Move and Back index it through
	/// defaultType of a piece, and Print reads slots 1 to 7.
	/// </summary>
	public int[][] Hand;

	public static TeaiName TeaiConfig = TeaiName.TEAI_0_HIRATE;
	/// <summary>
	/// Display names for the handicap modes, one per TeaiName value in the same order.
	/// </summary>
	public static string[] TeaiString = new string[] { Localization.GetText("652"), Localization.GetText("653"), Localization.GetText("654"), Localization.GetText("655"), Localization.GetText("656"), 
		Localization.GetText("657"), Localization.GetText("658"), Localization.GetText("659"), Localization.GetText("660"), Localization.GetText("661"), Localization.GetText("662"), Localization.GetText("663")  };

	/// <summary>
	/// Text for each piece code: 0 to 15 are sente pieces marked u, and 16 to 31 are the same
	/// pieces for gote marked v. A promoted piece sits 8 above its base, e.g. 歩 at 1 and と at 9.
	/// </summary>
	public static string[] komaStr = new string[]{
		"  　","u歩","u香","u桂","u銀","u金","u角","u飛","u王","uと",
		"u杏","u圭","u全","u金","u馬","u竜",
		"  　","v歩","v香","v桂","v銀","v金","v角","v飛","v玉","vと",
		"v杏","v圭","v全","v金","v馬","v竜" 
	};

	/// <summary>
	/// Same layout as komaStr without the side marks, so a code maps to the same glyph for both
	/// sides except the kings.
	/// </summary>
	public static string[] komaGameStr = new string[]{
		"  　","歩","香","桂","銀","金","角","飛","王","と",
		"杏","圭","全","金","馬","竜",
		"  　","歩","香","桂","銀","金","角","飛","玉","と",
		"杏","圭","全","金","馬","竜" 
	};

	/// <summary>
	/// Allocates an 11×11 board and a 2×9 hand, all at default values; InitLayout or Clone fills
	/// them.
	/// </summary>
	public Kyokumen()
	{
		this.Board = new KOMAINF[11][];
		for (int i = 0; i < 11; i++)
		{
			this.Board[i] = new KOMAINF[11];
		}
		this.Hand = new int[2][];
		for (int i = 0; i < 2; i++)
		{
			this.Hand[i] = new int[9];
		}
	}

	public enum TeaiName
	{
		TEAI_0_HIRATE,
		TEAI_1_KYOU,
		TEAI_2_KAKU,
		TEAI_3_HISYA,
		TEAI_4_HISYAKYOU,
		TEAI_5_KAKUHISYA,
		TEAI_6_DROP4,
		TEAI_7_DROP6,
		TEAI_8_DROP8,
		TEAI_9_DROP10,
		TEAI_10_DROP19,
		TEAI_11_FUSANBYOU
	}

	/// <summary>
	/// Handicap choice persisted through SaveData as an int, cast to and from TeaiName.
	/// </summary>
	public static TeaiName SaveTeaiConfig
	{
		get
		{
			return (TeaiName)SaveData.TeaiSetting;
		}
		set
		{
			SaveData.TeaiSetting = (int)value;
		}
	}

	/// <summary>
	/// Sets the game mode and the handicap that InitLayout reads, so it has to run before
	/// InitLayout to take effect.
	/// </summary>
	public static void SetTeaiStatus(bool isNormal, TeaiName teaiName = TeaiName.TEAI_0_HIRATE)
	{
		GameController.IsNormalGame = isNormal;
		TeaiConfig = teaiName;
	}

	/// <summary>
	/// Copies every square and hand count into a new position, so Move calls on the copy leave this
	/// one unchanged.
	/// </summary>
	public object Clone()
	{
		Kyokumen kyokumen = new Kyokumen();
		for (int i = 0; i < 11; i++)
		{
			for (int j = 0; j < 11; j++)
			{
				kyokumen.Board[i][j] = this.Board[i][j];
			}
		}
		for (int k = 0; k < 2; k++)
		{
			for (int l = 0; l < 9; l++)
			{
				kyokumen.Hand[k][l] = this.Hand[k][l];
			}
		}
		return kyokumen;
	}

	public void InitLayout()
	{
		// Row 1 holds sente's back rank with OU and row 9 gote's with EOU, all inside a ring of
		// OUT_BD.
		this.Board = new KOMAINF[][]{
			new KOMAINF[]{ KOMAINF.OUT_BD, KOMAINF.OUT_BD,	KOMAINF.OUT_BD,	KOMAINF.OUT_BD,	KOMAINF.OUT_BD,	KOMAINF.OUT_BD,	KOMAINF.OUT_BD,	KOMAINF.OUT_BD,	KOMAINF.OUT_BD, KOMAINF.OUT_BD,	KOMAINF.OUT_BD},
			new KOMAINF[]{ KOMAINF.OUT_BD, KOMAINF.KY, 		KOMAINF.KE, 	KOMAINF.GI, 	KOMAINF.KI, 	KOMAINF.OU, 	KOMAINF.KI, 	KOMAINF.GI, 	KOMAINF.KE, 	KOMAINF.KY, 	KOMAINF.OUT_BD},
			new KOMAINF[]{ KOMAINF.OUT_BD, KOMAINF.EMPTY, 	KOMAINF.KA, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.HI, 	KOMAINF.EMPTY, 	KOMAINF.OUT_BD},
			new KOMAINF[]{ KOMAINF.OUT_BD, KOMAINF.FU, 		KOMAINF.FU,		KOMAINF.FU, 	KOMAINF.FU, 	KOMAINF.FU, 	KOMAINF.FU, 	KOMAINF.FU, 	KOMAINF.FU, 	KOMAINF.FU, 	KOMAINF.OUT_BD},
			new KOMAINF[]{ KOMAINF.OUT_BD, KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.OUT_BD},
			new KOMAINF[]{ KOMAINF.OUT_BD, KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.OUT_BD},
			new KOMAINF[]{ KOMAINF.OUT_BD, KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.OUT_BD},
			new KOMAINF[]{ KOMAINF.OUT_BD, KOMAINF.EFU, 	KOMAINF.EFU, 	KOMAINF.EFU, 	KOMAINF.EFU, 	KOMAINF.EFU, 	KOMAINF.EFU, 	KOMAINF.EFU, 	KOMAINF.EFU, 	KOMAINF.EFU, 	KOMAINF.OUT_BD},
			new KOMAINF[]{ KOMAINF.OUT_BD, KOMAINF.EMPTY, 	KOMAINF.EHI, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EMPTY, 	KOMAINF.EKA, 	KOMAINF.EMPTY, 	KOMAINF.OUT_BD},
			new KOMAINF[]{ KOMAINF.OUT_BD, KOMAINF.EKY, 	KOMAINF.EKE, 	KOMAINF.EGI, 	KOMAINF.EKI, 	KOMAINF.EOU, 	KOMAINF.EKI, 	KOMAINF.EGI, 	KOMAINF.EKE, 	KOMAINF.EKY, 	KOMAINF.OUT_BD},
			new KOMAINF[]{ KOMAINF.OUT_BD, KOMAINF.OUT_BD, 	KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD},
		};

		// Handicaps apply only in a normal game and only remove sente's pieces; e.g. TEAI_2_KAKU
		// clears Board[2][2], the square set to KA above.
		if (GameController.IsNormalGame == true)
		{
			if (TeaiConfig != TeaiName.TEAI_0_HIRATE)
			{
				switch (TeaiConfig)
				{
					case TeaiName.TEAI_1_KYOU:
						Board[1][1] = KOMAINF.EMPTY;
						break;
					case TeaiName.TEAI_2_KAKU:
						Board[2][2] = KOMAINF.EMPTY;
						break;
					case TeaiName.TEAI_3_HISYA:
						Board[2][8] = KOMAINF.EMPTY;
						break;
					case TeaiName.TEAI_4_HISYAKYOU:
						Board[2][8] = KOMAINF.EMPTY;
						Board[1][1] = KOMAINF.EMPTY;
						break;
					case TeaiName.TEAI_5_KAKUHISYA:
						Board[2][8] = KOMAINF.EMPTY;
						Board[2][2] = KOMAINF.EMPTY;
						break;
					case TeaiName.TEAI_6_DROP4:
						Board[2][8] = KOMAINF.EMPTY;
						Board[2][2] = KOMAINF.EMPTY;
						Board[1][1] = KOMAINF.EMPTY;
						Board[1][9] = KOMAINF.EMPTY;
						break;
					case TeaiName.TEAI_7_DROP6:
						Board[2][8] = KOMAINF.EMPTY;
						Board[2][2] = KOMAINF.EMPTY;
						Board[1][1] = KOMAINF.EMPTY;
						Board[1][9] = KOMAINF.EMPTY;
						Board[1][2] = KOMAINF.EMPTY;
						Board[1][8] = KOMAINF.EMPTY;
						break;
					case TeaiName.TEAI_8_DROP8:
						Board[2][8] = KOMAINF.EMPTY;
						Board[2][2] = KOMAINF.EMPTY;
						Board[1][1] = KOMAINF.EMPTY;
						Board[1][9] = KOMAINF.EMPTY;
						Board[1][2] = KOMAINF.EMPTY;
						Board[1][8] = KOMAINF.EMPTY;
						Board[1][3] = KOMAINF.EMPTY;
						Board[1][7] = KOMAINF.EMPTY;
						break;
					case TeaiName.TEAI_9_DROP10:
						Board[2][8] = KOMAINF.EMPTY;
						Board[2][2] = KOMAINF.EMPTY;
						Board[1][1] = KOMAINF.EMPTY;
						Board[1][9] = KOMAINF.EMPTY;
						Board[1][2] = KOMAINF.EMPTY;
						Board[1][8] = KOMAINF.EMPTY;
						Board[1][3] = KOMAINF.EMPTY;
						Board[1][7] = KOMAINF.EMPTY;
						Board[1][4] = KOMAINF.EMPTY;
						Board[1][6] = KOMAINF.EMPTY;
						break;
					// Both modes clear all of sente's rows 1 to 3 except the king at Board[1][5];
					// TEAI_11_FUSANBYOU then puts three FU in sente's hand.
					case TeaiName.TEAI_10_DROP19:
					case TeaiName.TEAI_11_FUSANBYOU:

						Board[1][1] = KOMAINF.EMPTY;
						Board[1][2] = KOMAINF.EMPTY;
						Board[1][3] = KOMAINF.EMPTY;
						Board[1][4] = KOMAINF.EMPTY;
						Board[1][6] = KOMAINF.EMPTY;
						Board[1][7] = KOMAINF.EMPTY;
						Board[1][8] = KOMAINF.EMPTY;
						Board[1][9] = KOMAINF.EMPTY;
						Board[2][2] = KOMAINF.EMPTY;
						Board[2][8] = KOMAINF.EMPTY;
						Board[3][1] = KOMAINF.EMPTY;
						Board[3][2] = KOMAINF.EMPTY;
						Board[3][3] = KOMAINF.EMPTY;
						Board[3][4] = KOMAINF.EMPTY;
						Board[3][5] = KOMAINF.EMPTY;
						Board[3][6] = KOMAINF.EMPTY;
						Board[3][7] = KOMAINF.EMPTY;
						Board[3][8] = KOMAINF.EMPTY;
						Board[3][9] = KOMAINF.EMPTY;

						if (TeaiConfig == TeaiName.TEAI_11_FUSANBYOU)
                        {
							Hand[0][(int)KOMAINF.FU] = 3;
                        }
						break;
				}

			}
		}
		
	}

	/// <summary>
	/// Builds a text dump: sente's hand, then rows 1 to 9 with suji 9 printed first, then gote's
	/// hand. A single piece in hand shows its name alone and more than one adds the count, e.g. two
	/// pawns give u歩2.
	/// </summary>
	public string Print()
	{
		string text = string.Empty;
		text += "先手 持ち駒 ";
		for (int i = 1; i <= 7; i++)
		{
			if (this.Hand[0][i] == 1)
			{
				text += Kyokumen.komaStr[i].ToString();
			}
			else if (this.Hand[0][i] > 1)
			{
				text = text + Kyokumen.komaStr[i].ToString() + this.Hand[0][i].ToString();
			}
		}
		text += "\n";
		for (int i = 1; i <= 9; i++)
		{
			for (int j = 9; j >= 1; j--)
			{
				text += Kyokumen.komaStr[(int)this.Board[i][j]].ToString();
			}
			text += "\n";
		}
		text += "後手 持ち駒 ";
		for (int i = 1; i <= 7; i++)
		{
			if (this.Hand[1][i] == 1)
			{
				text += Kyokumen.komaStr[i].ToString();
			}
			else if (this.Hand[1][i] > 1)
			{
				text = text + Kyokumen.komaStr[i].ToString() + this.Hand[1][i].ToString();
			}
		}
		return text;
	}

	/// <summary>
	/// Applies a move in place and returns what stood on the target square. An origin suji of 0
	/// marks a drop, which takes one piece from the mover's hand; otherwise the origin square is
	/// emptied. Promotion adds 8 only to codes whose value mod 16 is below 8, e.g. EFU 17 becomes
	/// 25 (vと), while a king (8) is left as is. A captured piece goes into the mover's hand under
	/// its defaultType. Every caller here stores the return in te.capure, which Back puts back.
	/// </summary>
	public KOMAINF Move(int teban, GameProgram.Te te)
	{
		KOMAINF result = this.Board[(int)te._to.dan][(int)te._to.suji];
		if (te._from.suji != 0)
		{
			this.Board[(int)te._from.dan][(int)te._from.suji] = KOMAINF.EMPTY;
		}
		else
		{
			this.Hand[teban][(int)GameProgram.defaultType[(int)te.koma]]--;
		}
		if (te.promote == true && (int)te.koma % 16 < 8)
		{
			this.Board[(int)te._to.dan][(int)te._to.suji] = (KOMAINF)((int)te.koma + 8);
		}
		else
		{
			this.Board[(int)te._to.dan][(int)te._to.suji] = te.koma;
		}
		if (result != KOMAINF.EMPTY && result != KOMAINF.OUT_BD)
		{
			int num = (int)GameProgram.defaultType[(int)result];
			te.capure = result;
			this.Hand[teban][num]++;
		}
		return result;
	}

	/// <summary>
	/// Turns the board 180° and swaps sides: square (i,j) trades places with (10-i,10-j), e.g.
	/// (1,1) with (9,9), and both pieces change owner. Only columns 1 to 5 are walked, and column 5
	/// only up to row 5, so each pair is swapped exactly once. The center (5,5) has no partner and
	/// only changes owner. The two hand arrays are swapped as references.
	/// </summary>
	public void Reverse()
	{
		for (int i = 1; i <= 9; i++)
		{
			for (int j = 1; j <= 5; j++)
			{
				if (i < 6 || j != 5)
				{
					int revDan = 10 - i;
					int revSuji = 10 - j;
					this.Board[i][j] = KyokumenUtil.SwitchOwner(this.Board[i][j]);
					if (i != 5 || j != 5)
					{
						this.Board[revDan][revSuji] = KyokumenUtil.SwitchOwner(this.Board[revDan][revSuji]);
						GenericUtil.Swap<KOMAINF>(ref this.Board[i][j], ref this.Board[revDan][revSuji]);
					}
				}
			}
		}
		GenericUtil.Swap<int[]>(ref this.Hand[0], ref this.Hand[1]);
	}

	/// <summary>
	/// Steps from start along dir over empty squares and returns the first square that is not
	/// EMPTY, which may be a border square. If indexing leaves the array, (0,0), a border square,
	/// is returned instead.
	/// </summary>
	public GameProgram.Pos Search(GameProgram.Pos start, GameProgram.Direction dir)
	{
		GameProgram.Pos pos;
		try
		{
			pos = start + dir;
			while (this.Board[(int)pos.dan][(int)pos.suji] == KOMAINF.EMPTY)
			{
				pos += dir;
			}
		}
		catch
		{
			pos = new GameProgram.Pos(0, 0);
		}
		return pos;
	}

	/// <summary>
	/// Marks pinned pieces: pin[dan][suji] stays zero for a free piece and otherwise holds the
	/// direction along which it may still move. Rows 1 to 9 are reallocated, while rows 0 and 10
	/// are left as passed.
	/// </summary>
	public void MakePinInf(ref GameProgram.Direction[][] pin, GameProgram.Pos kingS, GameProgram.Pos kingE)
	{
		for (int i = 1; i <= 9; i++)
		{
			pin[i] = new GameProgram.Direction[11];
			for (int j = 1; j <= 9; j++)
			{
				pin[i][j] = new GameProgram.Direction(0, 0);
			}
		}
		// For sente's king, the first piece in each direction is checked: if it is not an enemy
		// piece, it is pinned when the next piece beyond it is an enemy that can slide along that
		// direction. canJump is indexed with that enemy code minus 16.
		for (int i = 0; i < 8; i++)
		{
			GameProgram.Pos start = this.Search(kingS, GameProgram.Direct[i]);
			if (this.Board[(int)start.dan][(int)start.suji] != KOMAINF.OUT_BD && !GameProgram.IsEnemy(this.Board[(int)start.dan][(int)start.suji]))
			{
				GameProgram.Pos pos = this.Search(start, GameProgram.Direct[i]);
				if (this.Board[(int)pos.dan][(int)pos.suji] != KOMAINF.OUT_BD)
				{
					if (GameProgram.IsEnemy(this.Board[(int)pos.dan][(int)pos.suji]) && GameProgram.canJump[i][(int)this.Board[(int)pos.dan][(int)pos.suji] - 16] == 1)
					{
						pin[(int)start.dan][(int)start.suji] = GameProgram.Direct[i];
					}
				}
			}
		}
		// For gote's king the same search runs along the negated directions, and the pin stored is
		// the negated direction.
		for (int i = 0; i < 8; i++)
		{
			GameProgram.Pos start = this.Search(kingE, -GameProgram.Direct[i]);
			if (this.Board[(int)start.dan][(int)start.suji] != KOMAINF.OUT_BD && GameProgram.IsEnemy(this.Board[(int)start.dan][(int)start.suji]))
			{
				GameProgram.Pos pos = this.Search(start, -GameProgram.Direct[i]);
				if (!GameProgram.IsEnemy(this.Board[(int)pos.dan][(int)pos.suji]) && GameProgram.canJump[i][(int)this.Board[(int)pos.dan][(int)pos.suji]] == 1)
				{
					pin[(int)start.dan][(int)start.suji] = -GameProgram.Direct[i];
				}
			}
		}
	}

	/// <summary>
	/// Lists attacks on myKing by pieces that IsEnemy marks against teban, each as a move from the
	/// attacker to the king. A piece attacks when it can step onto the king or, in a sliding
	/// direction, when the first occupied square on the ray is the king; a piece of the attacker's
	/// own side ends the ray.
	/// </summary>
	public List<GameProgram.Te> GetOute(int teban, GameProgram.Pos myKing)
	{
		List<GameProgram.Te> list = new List<GameProgram.Te>();
		GameProgram.Pos pos = default(GameProgram.Pos);
		for (pos.dan = 1; pos.dan <= 9; pos.dan++)
		{
			for (pos.suji = 1; pos.suji <= 9; pos.suji++)
			{
				if (GameProgram.IsEnemy(teban, this.Board[(int)pos.dan][pos.suji]))
				{
					KOMAINF koma = this.Board[(int)pos.dan][pos.suji];
					for (int i = 0; i < GameProgram.Direct.Length; i++)
					{
						if (GameProgram.canGo[i][(int)koma] == 1)
						{
							GameProgram.Pos pos2 = pos + GameProgram.Direct[i];
							if (pos2 == myKing)
							{
								list.Add(new GameProgram.Te(pos, pos2, koma, false));
							}
							else if (GameProgram.canJump[i][(int)koma] == 1)
							{
								while (this.Board[(int)pos2.dan][(int)pos2.suji] != KOMAINF.OUT_BD)
								{
									if (this.Board[(int)pos2.dan][(int)pos2.suji] != KOMAINF.EMPTY)
									{
										if (GameProgram.EqualForce(this.Board[(int)pos2.dan][(int)pos2.suji], this.Board[(int)pos.dan][(int)pos.suji]))
										{
											break;
										}
										if (!GameProgram.EqualForce(this.Board[(int)pos2.dan][(int)pos2.suji], this.Board[(int)pos.dan][(int)pos.suji]))
										{
											if (pos2 == myKing)
											{
												list.Add(new GameProgram.Te(pos, pos2, koma, false));
											}
											break;
										}
									}
									pos2 += GameProgram.Direct[i];
								}
							}
						}
					}
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Scans the 9×9 area for OU and EOU; if a king is missing its ref stays unchanged, and with
	/// duplicates the last one in scan order wins.
	/// </summary>
	public void GetKingPosi(ref GameProgram.Pos kingS, ref GameProgram.Pos kingE)
	{
		for (int i = 1; i <= 9; i++)
		{
			for (int j = 1; j <= 9; j++)
			{
				if (this.Board[i][j] == KOMAINF.OU)
				{
					kingS.dan = i;
					kingS.suji = j;
				}
				if (this.Board[i][j] == KOMAINF.EOU)
				{
					kingE.dan = i;
					kingE.suji = j;
				}
			}
		}
	}

	/// <summary>
	/// Appends moves for side sengo to teBuf from index teNum on, advancing teNum; an even sengo
	/// uses sente's king. When not in check, every move MakeBoardKomaMoves generates is kept.
	/// </summary>
	public void MakeMoves(int sengo, ref int teNum, ref GameProgram.Te[] teBuf)
	{
		GameProgram.Direction[][] pin = new GameProgram.Direction[11][];
		GameProgram.Pos kingS = new GameProgram.Pos();
		GameProgram.Pos kingE = new GameProgram.Pos();
		this.GetKingPosi(ref kingS, ref kingE);
		this.MakePinInf(ref pin, kingS, kingE);
		GameProgram.Pos myKing = (sengo % 2 == 0) ? kingS : kingE;
		GameProgram.Pos enemyKingPos = (sengo % 2 == 1) ? kingS : kingE;
		List<GameProgram.Te> list = this.GetOute(sengo, myKing);
		// Under check, each king step is tried with Move, GetOute at the new square and Back, and
		// kept only if no attack remains. With two or more checks, nothing but these king steps is
		// added.
		if (list.Count > 0)
		{
			for (int i = 0; i < GameProgram.Direct.Length; i++)
			{
				GameProgram.Pos to = myKing + GameProgram.Direct[i];
				KOMAINF kingKoma = (sengo % 2 == 0) ? KOMAINF.OU : KOMAINF.EOU;
				if (GameProgram.canGo[i][(int)kingKoma] == 1 && this.Board[(int)to.dan][(int)to.suji] != KOMAINF.OUT_BD && !GameProgram.IsSelf(sengo, this.Board[(int)to.dan][(int)to.suji]))
				{
					GameProgram.Te te = new GameProgram.Te(myKing, to, kingKoma, false);
					te.capure = this.Move(sengo, te);
					List<GameProgram.Te> outeAfter = this.GetOute(sengo, to);
					if (outeAfter.Count <= 0)
					{
						teBuf[teNum++] = new GameProgram.Te(myKing, to, kingKoma, false);
					}
					this.Back(sengo, te);
				}
			}
			// With a single check, all moves go into a scratch buffer first. Only non-king moves
			// that capture the checker or land between it and the king are kept, drops included.
			if (list.Count == 1)
			{
				int moveCount = 0;
				GameProgram.Te[] moves = new GameProgram.Te[600];
				GameProgram.Te oute = list[0];
				this.MakeBoardKomaMoves(sengo, ref moveCount, ref moves, pin, enemyKingPos);
				for (int j = 0; j < moveCount; j++)
				{
					if (moves[j]._to == oute._from && GameProgram.defaultType[(int)moves[j].koma] != KOMAINF.OU)
					{
						teBuf[teNum++] = moves[j];
					}
				}
				// Finds the direction k whose ray from a sliding checker, run to the border,
				// passes the king. It then walks from the checker along k over empty squares and
				// keeps the moves landing on each; e.g. a rook on (1,5) checking a king on (5,5)
				// yields blocks on (2,5) to (4,5).
				for (int k = 0; k < GameProgram.Direct.Length; k++)
				{
					GameProgram.Pos scan = oute._from;
					if (GameProgram.canJump[k][(int)oute.koma] == 1)
					{
						while (this.Board[(int)scan.dan][(int)scan.suji] != KOMAINF.OUT_BD)
						{
							if (scan == myKing)
							{
								GameProgram.Pos block = oute._from + GameProgram.Direct[k];
								while (this.Board[(int)block.dan][(int)block.suji] != KOMAINF.OUT_BD)
								{
									if (this.Board[(int)block.dan][(int)block.suji] == KOMAINF.EMPTY)
									{
										for (int l = 0; l < moveCount; l++)
										{
											if (moves[l]._to == block && GameProgram.defaultType[(int)moves[l].koma] != KOMAINF.OU)
											{
												teBuf[teNum++] = moves[l];
											}
										}
									}
									else
									{
										break;
									}
									block += GameProgram.Direct[k];
								}
								break;
							}
							scan += GameProgram.Direct[k];
						}
					}
				}
				return;
			}
		}
		else
		{
			this.MakeBoardKomaMoves(sengo, ref teNum, ref teBuf, pin, enemyKingPos);
		}
	}

	/// <summary>
	/// Returns the legal moves for sengo that leave the other king attacked and the mover's king
	/// unattacked, testing each with Move and Back. pos ends up as the mover's king and pos2 as the
	/// other, after the swap for gote.
	/// </summary>
	public List<GameProgram.Te> MakeOute(int sengo)
	{
		int moveCount = 0;
		GameProgram.Te[] moves = new GameProgram.Te[600];
		this.MakeMoves(sengo, ref moveCount, ref moves);
		GameProgram.Pos pos = new GameProgram.Pos();
		GameProgram.Pos pos2 = new GameProgram.Pos();
		this.GetKingPosi(ref pos, ref pos2);
		if (sengo == 1)
		{
			GenericUtil.Swap<GameProgram.Pos>(ref pos, ref pos2);
		}
		List<GameProgram.Te> list = new List<GameProgram.Te>();
		for (int i = 0; i < moveCount; i++)
		{
			GameProgram.Te te = moves[i];
			te.capure = this.Move(sengo, te);
			if (this.GetOute(sengo ^ 1, pos2).Count >= 1 && this.GetOute(sengo, pos).Count == 0)
			{
				list.Add(te);
			}
			this.Back(sengo, te);
		}
		return list;
	}

	/// <summary>
	/// Generates board moves for sengo's pieces, then drops, into teBuf from teNum on. Pins limit
	/// the directions, and only king moves are tried and undone to test their safety. ForcePromote
	/// and PromateJudge decide the promoted and plain variants.
	/// </summary>
	public void MakeBoardKomaMoves(
	int sengo, 
	ref int teNum, 
	ref GameProgram.Te[] teBuf, 
	GameProgram.Direction[][] pin,
	GameProgram.Pos enemyKingPos)
	{
		GameProgram.Pos pos = default(GameProgram.Pos);
		for (pos.dan = 1; pos.dan <= 9; pos.dan++)
		{
			for (pos.suji = 1; pos.suji <= 9; pos.suji++)
			{
				if (GameProgram.IsSelf(sengo, this.Board[(int)pos.dan][(int)pos.suji]))
				{
					KOMAINF koma = this.Board[(int)pos.dan][(int)pos.suji];
					for (int i = 0; i < GameProgram.Direct.Length; i++)
					{
						GameProgram.Pos pos2 = pos + GameProgram.Direct[i];
						// Any exception while handling one direction is caught and that direction
						// is skipped.
						try
						{
							if (GameProgram.canGo[i][(int)koma] == 1 && this.Board[(int)pos2.dan][(int)pos2.suji] != KOMAINF.OUT_BD && !GameProgram.IsSelf(sengo, this.Board[(int)pos2.dan][(int)pos2.suji]))
							{
								// A pinned piece may move only along its pin line, in either
								// sense: a pin equal to Direct[i] allows both Direct[i] and its
								// negation.
								if (pin[(int)pos.dan][(int)pos.suji].IsZero() || pin[(int)pos.dan][(int)pos.suji] == GameProgram.Direct[i] || -pin[(int)pos.dan][(int)pos.suji] == GameProgram.Direct[i])
								{
									KOMAINF komaType = GameProgram.defaultType[(int)koma];
									if (komaType == KOMAINF.OU)
									{
										GameProgram.Te te = new GameProgram.Te(pos, pos2, koma, false);
										te.capure = this.Move(sengo, te);
										List<GameProgram.Te> list = this.GetOute(sengo, pos2);
										if (list.Count <= 0)
										{
											teBuf[teNum++] = new GameProgram.Te(pos, pos2, koma, false);
										}
										this.Back(sengo, te);
									}
									else if (this.ForcePromote(pos, pos2, koma, sengo))
									{
										// A forced promotion yields only the promoted move;
										// otherwise an optional promoted move is followed by the
										// plain one.
										teBuf[teNum++] = new GameProgram.Te(pos, pos2, koma, true);
									}
									else
									{
										if (this.PromateJudge(pos, pos2, koma, sengo))
										{
											teBuf[teNum++] = new GameProgram.Te(pos, pos2, koma, true);
										}
										teBuf[teNum++] = new GameProgram.Te(pos, pos2, koma, false);
									}
									// Sliding continues past the first square only if that square
									// was empty; a capture there ends the ray.
									if (GameProgram.canJump[i][(int)koma] == 1 && this.Board[(int)pos2.dan][(int)pos2.suji] == KOMAINF.EMPTY)
									{
										// The first square was added above; the slide goes on from the next one.
										pos2 += GameProgram.Direct[i];
										while (this.Board[(int)pos2.dan][(int)pos2.suji] != KOMAINF.OUT_BD)
										{
											if (this.Board[(int)pos2.dan][(int)pos2.suji] == KOMAINF.EMPTY)
											{
												if (this.PromateJudge(pos, pos2, koma, sengo))
												{
													teBuf[teNum++] = new GameProgram.Te(pos, pos2, koma, true);
												}
												if (!this.ForcePromote(pos, pos2, koma, sengo)) teBuf[teNum++] = new GameProgram.Te(pos, pos2, koma, false);
											}
											else
											{
												// A piece of the mover's side blocks the ray; an
												// opposing piece may be captured, and the ray then
												// ends.
												if (GameProgram.EqualForce(this.Board[(int)pos2.dan][(int)pos2.suji], this.Board[(int)pos.dan][(int)pos.suji]))
												{
													break;
												}
												if (!GameProgram.EqualForce(this.Board[(int)pos2.dan][(int)pos2.suji], this.Board[(int)pos.dan][(int)pos.suji]))
												{
													if (this.PromateJudge(pos, pos2, koma, sengo))
													{
														teBuf[teNum++] = new GameProgram.Te(pos, pos2, koma, true);
													}
													if (!this.ForcePromote(pos, pos2, koma, sengo)) teBuf[teNum++] = new GameProgram.Te(pos, pos2, koma, false);
													break;
												}
											}
											pos2 += GameProgram.Direct[i];
										}
									}
								}
							}
						}
						catch
						{
						}
					}
				}
			}
		}
		// Drops: each hand type 1 to 7 is tried on every square, InsertJauge checks the hand count
		// and the drop rules, and the code is shifted to the mover's side.
		GameProgram.Pos dropPos = default(GameProgram.Pos);
		for (int j = 1; j <= 7; j++)
		{
			dropPos.dan = 1;
			while (dropPos.dan <= 9)
			{
				dropPos.suji = 1;
				while (dropPos.suji <= 9)
				{
					if (this.InsertJauge(dropPos.dan, dropPos.suji, (KOMAINF)j, sengo, enemyKingPos))
					{
						KOMAINF dropKoma = this.HandToBoardKoma(sengo, (KOMAINF)j);
						teBuf[teNum++] = new GameProgram.Te(new GameProgram.Pos(0, 0), dropPos, dropKoma, false);
					}
					dropPos.suji++;
				}
				dropPos.dan++;
			}
		}
	}

	/// <summary>
	/// Converts a sente piece code to the mover's side, gote adding 16, e.g. code 1 becomes 17.
	/// </summary>
	public KOMAINF HandToBoardKoma(int sengo, KOMAINF koma)
	{
		return (sengo % 2 == 0) ? koma : (KOMAINF)((int)koma + 16);
	}

	/// <summary>
	/// Decides whether sengo may drop koma on (dan, suji): the square must be empty and the hand
	/// must hold one. Pawns are refused in a column already holding the mover's unpromoted pawn, on
	/// the last rank, and in front of the enemy king when the opponent then has no reply. Knights
	/// are refused on the last two ranks and lances on the last one.
	/// </summary>
	public bool InsertJauge(int dan, int suji, KOMAINF koma, int sengo, GameProgram.Pos enemyKingPos)
	{
		if (this.Board[dan][suji] == KOMAINF.EMPTY && this.Hand[sengo][(int)koma] > 0)
		{
			GameProgram.Pos pos = new GameProgram.Pos(dan, suji);
			if (koma == KOMAINF.FU)
			{
				int komaCountFromType = this.GetKomaCountFromType(suji, (sengo == 0) ? KOMAINF.FU : KOMAINF.EFU);
				if (komaCountFromType > 0)
				{
					return false;
				}
				// To test for a pawn-drop mate, the pawn is dropped, the opponent's replies are
				// counted with MakeMoves and the drop is undone. sengo is flipped back before Back
				// so the pawn returns to the dropper's hand.
				int dirIndex = (sengo == 0) ? 0 : 4;
				if (pos == enemyKingPos + GameProgram.Direct[dirIndex])
				{
					GameProgram.Te te = new GameProgram.Te(new GameProgram.Pos(0, 0), pos, (sengo == 0) ? KOMAINF.FU : KOMAINF.EFU, false);
					te.capure = this.Move(sengo, te);
					sengo = ((sengo == 0) ? 1 : 0);
					int moveCount = 0;
					GameProgram.Te[] moves = new GameProgram.Te[600];
					this.MakeMoves(sengo, ref moveCount, ref moves);
					sengo = ((sengo == 0) ? 1 : 0);
					this.Back(sengo, te);
					if (moveCount <= 0)
					{
						return false;
					}
				}
				if ((sengo == 0 && pos.dan == 9) || (sengo == 1 && pos.dan == 1))
				{
					return false;
				}
				return true;
			}
			else if (koma == KOMAINF.KE)
			{
				if ((sengo == 0 && pos.dan >= 8) || (sengo == 1 && pos.dan <= 2))
				{
					return false;
				}
				return true;
			}
			else if (koma == KOMAINF.KY)
			{
				if ((sengo == 0 && pos.dan == 9) || (sengo == 1 && pos.dan == 1))
				{
					return false;
				}
				return true;
			}
			else if (koma != KOMAINF.EMPTY)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Counts squares in column suji holding exactly type; promoted pieces do not match.
	/// </summary>
	private int GetKomaCountFromType(int suji, KOMAINF type)
	{
		int num = 0;
		for (int i = 1; i <= 9; i++)
		{
			if (this.Board[i][suji] == type)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// True when the piece can promote and either end of the move is in the far zone, rows 7 to 9
	/// for sente and 1 to 3 for gote; e.g. sente moving from row 6 to row 7 qualifies.
	/// </summary>
	public bool PromateJudge(GameProgram.Pos _from, GameProgram.Pos _to, KOMAINF koma, int sengo)
	{
		return GameProgram.PromateAble[(int)koma] && ((sengo == 0 && (_from.dan >= 7 || _to.dan >= 7)) || (sengo == 1 && (_from.dan <= 3 || _to.dan <= 3)));
	}

	/// <summary>
	/// True when a piece would have no further move unless promoted: a pawn or lance reaching the
	/// last rank, or a knight reaching the last two. Drops (origin dan 0) are never forced, and
	/// defaultType lets one check serve both sides.
	/// </summary>
	public bool ForcePromote(GameProgram.Pos _from, GameProgram.Pos _to, KOMAINF koma, int sengo)
	{
		if (_from.dan == 0)
		{
			return false;
		}
		KOMAINF komaType = GameProgram.defaultType[(int)koma];
		if (komaType == KOMAINF.FU || komaType == KOMAINF.KY)
		{
			if ((sengo == 0 && _to.dan == 9) || (sengo == 1 && _to.dan == 1))
			{
				return true;
			}
		}
		else if (komaType == KOMAINF.KE && ((sengo == 0 && _to.dan >= 8) || (sengo == 1 && _to.dan <= 2)))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Undoes Move given the same teban and te. For a board move it puts te.koma, which is
	/// unpromoted, back on the origin and removes the captured piece from the hand; for a drop it
	/// returns the piece to the hand. Then te.capure goes back on the target, so it must hold what
	/// Move returned.
	/// </summary>
	public void Back(int teban, GameProgram.Te te)
	{
		if (te._from.suji != 0)
		{
			this.Board[(int)te._from.dan][(int)te._from.suji] = te.koma;
			if (te.capure != KOMAINF.EMPTY && te.capure != KOMAINF.OUT_BD)
			{
				int num = (int)GameProgram.defaultType[(int)te.capure];
				this.Hand[teban][num]--;
			}
		}
		else
		{
			this.Hand[teban][(int)GameProgram.defaultType[(int)te.koma]]++;
		}
		this.Board[(int)te._to.dan][(int)te._to.suji] = te.capure;
	}
}
