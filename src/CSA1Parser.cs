/*
 * Reads the text asset one line per call as one game: each line is split into six-character moves,
 * and the moving side alternates starting from 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSA1Parser : FileParserBase
{
	public CSA1Parser(TextAsset textAsset) : base(textAsset)
	{

	}

	public List<GameProgram.Te> ParseNextGame()
	{
		var ret = new List<GameProgram.Te>();

		// A Peek of zero or below means the text is used up, so the reader is closed and nulled,
		// and this call and every later one return an empty list.
		if (cReader != null && cReader.Peek() <= 0)
		{
			cReader.Close();
			cReader = null;
		}

		if (cReader == null)
		{
			return ret;
		}

		string moveBuf = cReader.ReadLine();
		int strSize = moveBuf.Length;
		int side = 0;

		for (int i = 0; i < strSize;)
		{
			// Each move is six characters: source square, destination square and piece code. A
			// line whose length is not a multiple of six makes Substring throw.
			string src = moveBuf.Substring(i, 2); i += 2;
			string dst = moveBuf.Substring(i, 2); i += 2;
			string koma = moveBuf.Substring(i, 2); i += 2;

			KOMAINF konaMoving = KyokumenUtil.ConvertKomaInf(koma, side);
			GameProgram.Te te = new GameProgram.Te(
				KyokumenUtil.ConvertPos(src),
				KyokumenUtil.ConvertPos(dst),
				konaMoving,
				KyokumenUtil.IsPromoted(konaMoving));

			ret.Add(te);
			side = (side == 0)? 1: 0;
		}

		return ret;
	}
}
