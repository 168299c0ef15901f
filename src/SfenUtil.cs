/*
 * Converts between the program's position and move types and SFEN-style text. Piece codes map to
 * letters through one table indexed by the KOMAINF value. Casting a KOMAINF to int gives its
 * letter, and Array.IndexOf on a letter gives the KOMAINF back; each gote piece sits 16 places
 * after its sente form. Boards are written from row 9 down to row 1 and read back into the same
 * rows. A move whose from-row is 0 is treated as a drop by both SfenTe and TeSfen.
 */
using System.Collections.Generic;
using System;
using static GameProgram;

public class SfenUtil {

	/// <summary>
	/// Each index is the numeric KOMAINF value: 1–8 are sente pieces and 9–15 their promoted forms,
	/// and 17–31 repeat them in lowercase for gote. For example, "P" is at 1 and "p" at 17.
	/// </summary>
	private static string[] komainfSfen = new string[33]{
		string.Empty,
		"P",
		"L",
		"N",
		"S",
		"G",
		"B",
		"R",
		"K",
		"+P",
		"+L",
		"+N",
		"+S",
		string.Empty,
		"+B",
		"+R",
		string.Empty,
		"p",
		"l",
		"n",
		"s",
		"g",
		"b",
		"r",
		"k",
		"+p",
		"+l",
		"+n",
		"+s",
		string.Empty,
		"+b",
		"+r",
		string.Empty,
	};

	/// <summary>
	/// Maps a rank letter a–i to 1–9 when parsing moves; any other letter makes TryGetValue fail,
	/// and that square keeps its default.
	/// </summary>
	private static Dictionary<string, int> danStringSfen = new Dictionary<string, int>{
		{ string.Empty, 0 },
		{ "a", 1 },
		{ "b", 2 },
		{ "c", 3 },
		{ "d", 4 },
		{ "e", 5 },
		{ "f", 6 },
		{ "g", 7 },
		{ "h", 8 },
		{ "i", 9 }
	};

	///<summary>局面をsfenにする</summary>
	public static string Kyokumen2Sfen(Kyokumen kyokumen, int sengo) {
		string sfenStr = string.Empty;
		sfenStr += Board2Sfen (kyokumen.Board);

		sfenStr += " ";

		sfenStr += sengo == 0 ? "b" : "w";

		sfenStr += " ";

		sfenStr += Hand2Sfen (kyokumen.Hand);

		return sfenStr;
	}

	/// <summary>
	/// Reads only the inner squares of the bordered array, rows Length-2 down to 1 and columns 1 to
	/// Length-2. A run of empty squares becomes a digit, flushed when a piece follows or at the
	/// row's last column. For example, empty, pawn, then seven empties gives "1P7". Rows are joined
	/// with "/", with none after row 1.
	/// </summary>
	private static string Board2Sfen(KOMAINF[][] board) {
		string boardString = string.Empty;
		int emptyCount = 0;
		for (int dan = board.Length - 2; dan > 0; dan--) {
			for (int suji = 1; suji < board [dan].Length - 1; suji++) {
				KOMAINF koma = board [dan] [suji];
				if (koma == KOMAINF.EMPTY) {
					emptyCount++;
					if (suji == board[dan].Length - 2) {
						boardString += emptyCount.ToString ();
						emptyCount = 0;
					}
				} else {
					if (emptyCount > 0) {
						boardString += emptyCount.ToString ();
						emptyCount = 0;
					}
					boardString += komainfSfen[(int) koma];
				}
			}

			emptyCount = 0;
			if (dan > 1) {
				boardString += "/";
			}
		}

		return boardString;
	}

	/// <summary>
	/// hand[0] is written with the uppercase letters and hand[1] with the lowercase ones (slot plus
	/// 16). A count of 1 is left implicit; larger counts are prefixed, so two in sente's slot 1
	/// gives "2P". An empty hand is written as "-".
	/// </summary>
	private static string Hand2Sfen(int[][] hand) {
		string handString = string.Empty;
		for (int type = 0; type < hand.Length; type++) {
			for (int koma = 0; koma < hand [type].Length; koma++) {
				if (hand [type] [koma] > 0) {
					if (hand [type] [koma] != 1) {
						handString += hand [type] [koma].ToString ();
					}
					if (type == 0) {
						handString += komainfSfen[koma];
					} else {
						handString += komainfSfen[koma + 16];
					}
				}
			}
		}

		if (string.IsNullOrEmpty (handString)) {
			handString = "-";
		}

		return handString;
	}

	///<summary>sfenを局面にする</summary>
	public static Kyokumen Sfen2Kyokumen(string sfen, ref int sengo) {
		// Expects at least three space-separated fields: board, side and hand. Any field after the
		// third, such as a move number, is ignored. The side is 0 only for "b"; any other text
		// gives 1.
		string[] strs = sfen.Split (new char[] {
			' '
		});
		Kyokumen kyokumen = new Kyokumen ();

		kyokumen.Board = Sfen2Board (strs[0]);
		sengo = strs[1] == "b" ? 0 : 1;
		kyokumen.Hand = Sfen2Hand (strs[2]);

		return kyokumen;
	}

	private static KOMAINF[][] Sfen2Board(string board) {
		KOMAINF[][] boardArray = new KOMAINF[11][];
		// Starts from the initial setup inside an OUT_BD border. Any cell that a rank string does
		// not reach keeps this starting value.
		boardArray = new KOMAINF[11][] {
			new KOMAINF[11] {
				KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, 
				KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD
			},
			new KOMAINF[11] {
				KOMAINF.OUT_BD, KOMAINF.KY, KOMAINF.KE, KOMAINF.GI, KOMAINF.KI, 
				KOMAINF.OU, KOMAINF.KI, KOMAINF.GI, KOMAINF.KE, KOMAINF.KY, KOMAINF.OUT_BD
			},
			new KOMAINF[11] {
				KOMAINF.OUT_BD, KOMAINF.EMPTY, KOMAINF.KA, KOMAINF.EMPTY, KOMAINF.EMPTY, 
				KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.HI, KOMAINF.EMPTY, KOMAINF.OUT_BD
			},
			new KOMAINF[11] {
				KOMAINF.OUT_BD, KOMAINF.FU, KOMAINF.FU, KOMAINF.FU, KOMAINF.FU, 
				KOMAINF.FU, KOMAINF.FU, KOMAINF.FU, KOMAINF.FU, KOMAINF.FU, KOMAINF.OUT_BD
			},
			new KOMAINF[11] {
				KOMAINF.OUT_BD, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, 
				KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.OUT_BD
			},
			new KOMAINF[11] {
				KOMAINF.OUT_BD, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, 
				KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.OUT_BD
			},
			new KOMAINF[11] {
				KOMAINF.OUT_BD, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, 
				KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.OUT_BD
			},
			new KOMAINF[11] {
				KOMAINF.OUT_BD, KOMAINF.EFU, KOMAINF.EFU, KOMAINF.EFU, KOMAINF.EFU, 
				KOMAINF.EFU, KOMAINF.EFU, KOMAINF.EFU, KOMAINF.EFU, KOMAINF.EFU, KOMAINF.OUT_BD
			},
			new KOMAINF[11] {
				KOMAINF.OUT_BD, KOMAINF.EMPTY, KOMAINF.EHI, KOMAINF.EMPTY, KOMAINF.EMPTY, 
				KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EMPTY, KOMAINF.EKA, KOMAINF.EMPTY, KOMAINF.OUT_BD
			},
			new KOMAINF[11] {
				KOMAINF.OUT_BD, KOMAINF.EKY, KOMAINF.EKE, KOMAINF.EGI, KOMAINF.EKI, 
				KOMAINF.EOU, KOMAINF.EKI, KOMAINF.EGI, KOMAINF.EKE, KOMAINF.EKY, KOMAINF.OUT_BD
			},
			new KOMAINF[11] {
				KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, 
				KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD, KOMAINF.OUT_BD
			}
		};

		string[] danStrings = board.Split ('/');
		// SFEN rank i lands in row 9 - i, so the first (gote) rank is row 9 and row 0 stays border.
		for (int tate = danStrings.Length - 1; tate >= 0; tate--) {
			int yokoIndex = 1;
			for (int yoko = 0; yoko < danStrings[tate].Length; yoko++) {
				string komaString = string.Empty;
				// A "+" is joined with the next character, so promoted pieces such as "+P" match
				// their table entry.
				if (danStrings[tate][yoko] == '+') {
					komaString = "+";
					yoko++;
				}
				komaString += danStrings[tate][yoko];

				int emptyCount = 0;
				// A digit fills that many empty squares; anything else is looked up in the table,
				// and a letter not in it casts -1 to KOMAINF.
				if (int.TryParse (komaString, out emptyCount)) {
					for (int empty = 0; empty < emptyCount; empty++) {
						boardArray[boardArray.Length - 2 - tate][yokoIndex++] = KOMAINF.EMPTY;
					}
				} else {
					boardArray[boardArray.Length - 2 - tate][yokoIndex++] = (KOMAINF) Array.IndexOf (komainfSfen, komaString);
				}
			}
		}
		return boardArray;
	}

	private static int[][] Sfen2Hand(string hand) {
		int[][] handArray = new int[2][] { new int[9], new int[9] };
		if (hand != "-") {
			for (int handIndex = 0; handIndex < hand.Length; handIndex++) {
				int koma = 0;
				// Counts may have several digits; the digits are consumed and the piece letter
				// follows.
				if (int.TryParse (hand [handIndex].ToString (), out koma)) {
					handIndex++;
					int digit = 0;
					while (int.TryParse (hand [handIndex].ToString (), out digit)) {
						koma = koma * 10 + digit;
						handIndex++;
					}
				} else {
					koma = 1;
				}
				// After any count, handIndex points at the piece letter. The side comes from
				// IsSelf and the slot from GameProgram.defaultType. The count replaces, rather
				// than adds to, that slot. Example "10p": 1, then 0 makes 10, then "p" sets gote's
				// slot to 10.
				KOMAINF komaInt = (KOMAINF)Array.IndexOf (komainfSfen, hand [handIndex].ToString ());
				int selfEnemy = GameProgram.IsSelf (komaInt) ? 0 : 1;
				handArray [selfEnemy] [(int)GameProgram.defaultType [(int)komaInt]] = koma;
			}
		}

		return handArray;
	}


	/// <summary>
	/// A book line holds two space-separated moves, both parsed against the same kyokumen. A line
	/// with fewer than two tokens throws IndexOutOfRangeException.
	/// </summary>
	public static Te[] Sfen2Te(Kyokumen kyokumen, string sfenTeString, int sengo) {
		string[] strs = sfenTeString.Split(new string[]{" "}, StringSplitOptions.None);
		Te[] te = new Te[2];

		te[0] = SfenTe (kyokumen, strs [0], sengo);
		te[1] = SfenTe (kyokumen, strs [1], sengo);

		return te;
	}

	/// <summary>Sfen形式の指し手から探査局面の指し手表記に変換</summary>
	public static Te SfenTe(Kyokumen kyokumen, string sfen, int sengo) {

		// Strings longer than five characters return an empty default Te. A five-character string
		// has a trailing "+", as in "7g7f+". Indices up to 3 are read, so at least four characters
		// are needed.
		if (sfen.Length > 5) {
			return default (Te);
		}

		bool promote = sfen.Length == 5;
		int beforeDan = 0;
		int afterSuji = 0;
		Pos beforePos = default (Pos);
		Pos afterPos = default (Pos);
		KOMAINF beforeKoma = KOMAINF.EMPTY;

		// If the third character is not a digit, no square is set and the Te keeps default
		// positions with an EMPTY piece. A leading digit means a board move: the digit and letter
		// at indices 0–1 go through ConvertPos, and the moving piece is read from the board. A
		// leading non-digit means a drop, marked by from-square (0,0).
		if (int.TryParse (sfen[2].ToString(), out afterSuji)) {
			if (int.TryParse (sfen[0].ToString(), out beforeDan)) {
				int beforeSuji = 0;
				if (danStringSfen.TryGetValue (sfen[1].ToString(), out beforeSuji)) {
					beforePos = KyokumenUtil.ConvertPos (beforeDan, beforeSuji);
					beforeKoma = kyokumen.Board [beforePos.dan] [beforePos.suji];
				}
			} else {
				beforePos = new Pos (0, 0);
				beforeKoma = (KOMAINF) Array.IndexOf (komainfSfen, sfen [0].ToString ());
				// Drop letters are uppercase, so gote's piece is shifted by 16: "P" (1) becomes
				// 17, which is the "p" entry.
				beforeKoma = sengo == 0 ? beforeKoma : beforeKoma + 16;
			}
			int afterDanTemp = 0;
			if (danStringSfen.TryGetValue (sfen[3].ToString(), out afterDanTemp)) {
				afterPos = KyokumenUtil.ConvertPos (afterSuji, afterDanTemp);
			}
		}

		return new Te (beforePos, afterPos, beforeKoma, promote);
	}





	/// <summary>
	/// Builds the text form of a Te: each square goes through ConvertPos and is written as a digit
	/// then a letter, with 'a' + n - 1 turning 1 into "a" and 9 into "i". For example, a gote pawn
	/// code of 17 % 16 = 1 gives "P".
	/// </summary>
	public static string TeSfen(Kyokumen kyokumen, Te te, int sengo) {
		string sfen = string.Empty;
		if (te._from.dan == 0) {
			// Drops are written with the sente letter for either side.
			sfen += komainfSfen[(int) te.koma % 16];
			sfen += "*";
		} else {
			Pos beforePos = KyokumenUtil.ConvertPos (te._from.dan, te._from.suji);
			sfen += beforePos.dan.ToString () + (char) ('a' + beforePos.suji - 1);
		}
		Pos afterPos = KyokumenUtil.ConvertPos (te._to.dan, te._to.suji);
		sfen += afterPos.dan.ToString () + (char) ('a' + afterPos.suji - 1);

		if (te.promote) {
			sfen += "+";
		}

		return sfen;
	}
}
