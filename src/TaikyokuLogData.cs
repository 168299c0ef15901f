/*
 * Holds one finished game's record: the date, the player type, who moved first, the result, the
 * game time, the move list and the handicap value.
 */
using System;

public class TaikyokuLogData
{
	public TaikyokuLogData(DateTime _date, PlayerType _playerType, int _sente, int _result, int _gameTime, GameProgram.Te[] _te, int _teai = 0)
	{
		this.date = _date;
		this.playerType = _playerType;
		this.sente = _sente;
		this.result = _result;
		this.gameTime = _gameTime;
		this.te = _te;
		this.teai = _teai;
	}

	public DateTime date;

	public PlayerType playerType;

	public int sente;

	public int result;

	/// <summary>
	/// Codes for result: WIN 0, LOSE 1, DRAW -1.
	/// </summary>
	public static readonly int WIN = 0;

	public static readonly int LOSE = 1;

	public static readonly int DRAW = -1;

	public int gameTime;

	public GameProgram.Te[] te;

	public int teai;
}
