// Stand-in for the native SilverStar plugin the app loads: these types in Ai20190330SilverStar,
// with MLayer, replace it (AI2's search at depth 2, levels 3 to 10 differing by noise; the book
// SilverStarJoseki.bytes is an empty placeholder).
using System;

namespace Ai20190330SilverStar
{
	/// <summary>
	/// The game's setting for the engine: handicap, who sits up and down, and the computer level.
	/// </summary>
	public struct PLAY_SETTING
	{
		public byte nTeaiHatu;
		public byte nUpPlayer;
		public byte nDownPlayer;
		public byte nComLevel;
	}

	/// <summary>
	/// A move as the engine hands it over: squares as dan * 16 + suji (source 0 for a drop; both 0
	/// when the engine has no move), the piece before the move and whether it promotes.
	/// </summary>
	public struct MOVE
	{
		public int nSrcPos;
		public int nDstPos;
		public int nPiece;
		public int nPromote;
	}

	public static class ShogiEngine
	{
		public static int m_nEngine;

		/// <summary>
		/// How far the current think has got, 0 to 100.
		/// </summary>
		public static int GetEngineThinkProgress(int engine)
		{
			return MLayer.Instance().progress;
		}
	}
}

public partial class GameProgram
{
	public partial struct Te
	{
		public Te(Ai20190330SilverStar.MOVE move)
		{
			this._from = move.nSrcPos == 0 ? new Pos(0, 0) : new Pos(move.nSrcPos / 16, move.nSrcPos % 16);
			this._to = new Pos(move.nDstPos / 16, move.nDstPos % 16);
			this.koma = (KOMAINF)move.nPiece;
			this.promote = move.nPromote != 0;
			this.capure = KOMAINF.EMPTY;
		}
	}
}
