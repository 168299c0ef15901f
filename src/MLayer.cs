using System.Collections;
using System.Collections.Generic;
using Ai20190330SilverStar;
using UnityEngine;

/// <summary>
/// The SilverStar engine behind SilverStarAI and the hint and situation gauge: it keeps its own
/// position from the moves it is told (AddMove, SS_Mata, SetKyokumen) and searches it with AI2's
/// routine at levels 3 to 10. A search runs over the following frames; m_fIsThinking is set until
/// ai.OnMoveFind takes the move.
/// </summary>
public class MLayer
{
	private static MLayer instance;

	public bool m_fIsThinking;
	public PLAY_SETTING m_PlaySetting;
	public SilverStarAI ai;
	public int progress;

	private readonly List<GameProgram.Te> moves = new List<GameProgram.Te>();
	private readonly Dictionary<int, int> situations = new Dictionary<int, int>();
	private byte[] josekiData = new byte[0];
	private int status;
	private int level = 3;
	private AI2 searcher;
	private GameProgram.Te found;
	private bool hasMove;

	/// <summary>
	/// The situation value is the position's value for the side to move, times this.
	/// </summary>
	private const int SituationScale = 4;

	public static MLayer Instance()
	{
		if (instance == null)
		{
			instance = new MLayer();
		}
		return instance;
	}

	/// <summary>
	/// A new game: no moves, nothing evaluated, no think running.
	/// </summary>
	public void SS_Init()
	{
		moves.Clear();
		situations.Clear();
		m_fIsThinking = false;
		progress = 0;
	}

	public void SS_CreateEngine()
	{
		if (searcher == null)
		{
			GameObject go = new GameObject("ShogiEngine");
			Object.DontDestroyOnLoad(go);
			searcher = go.AddComponent<AI2>();
		}
	}

	public void SS_SetJongjokData(byte[] data, int length)
	{
		josekiData = data;
	}

	public void SS_SetStatus(int status)
	{
		this.status = status;
	}

	public void SS_SetPlayInfo(ref PLAY_SETTING info, bool a, bool b)
	{
		m_PlaySetting = info;
	}

	public void SS_SetEngineLevel()
	{
		level = Mathf.Clamp(m_PlaySetting.nComLevel, 3, 10);
	}

	public void SS_StartThinkFromBoard(bool b)
	{
		SS_CreateEngine();
		m_fIsThinking = true;
		progress = 0;
		hasMove = false;
		searcher.StartCoroutine(Think());
	}

	private IEnumerator Think()
	{
		Kyokumen k = Position();
		int depth = 2;
		int noise = 10 + (10 - level) * 25;
		yield return searcher.Search(k, moves.Count % 2, depth, noise, (done, total) => progress = Mathf.Min(99, 100 * done / total), te => { found = te; hasMove = te._to.dan != 0; });
		progress = 100;
		if (ai != null)
		{
			ai.OnMoveFind();
		}
		m_fIsThinking = false;
	}

	public int SS_GetMove(ref MOVE move)
	{
		move = new MOVE();
		if (!hasMove)
		{
			return -1;
		}
		move.nSrcPos = found._from.dan * 16 + found._from.suji;
		move.nDstPos = found._to.dan * 16 + found._to.suji;
		move.nPiece = (int)found.koma;
		move.nPromote = found.promote ? 1 : 0;
		return 0;
	}

	public int GetNumMoves()
	{
		return moves.Count;
	}

	public int? SS_GetSituation(int numMoves)
	{
		int value;
		if (situations.TryGetValue(numMoves, out value))
		{
			return value;
		}
		return null;
	}

	/// <summary>
	/// Evaluates the current position for the side to move, for SS_GetSituation.
	/// </summary>
	public void SS_ComputeSituation()
	{
		SS_CreateEngine();
		Kyokumen k = Position();
		situations[moves.Count] = searcher.AlphaBeta(k, moves.Count % 2, 1, -AI2.Mate * 2, AI2.Mate * 2, 0) * SituationScale;
	}

	public void AddMove(GameProgram.Te te)
	{
		moves.Add(te);
	}

	/// <summary>
	/// Takes back the last n moves; keepSituation keeps the values already computed.
	/// </summary>
	public void SS_Mata(int n, bool keepSituation)
	{
		for (int i = 0; i < n && moves.Count > 0; i++)
		{
			moves.RemoveAt(moves.Count - 1);
		}
		if (!keepSituation)
		{
			List<int> stale = new List<int>();
			foreach (int key in situations.Keys)
			{
				if (key > moves.Count)
				{
					stale.Add(key);
				}
			}
			foreach (int key in stale)
			{
				situations.Remove(key);
			}
		}
	}

	public void SetKyokumen(List<GameProgram.Te> log)
	{
		moves.Clear();
		moves.AddRange(log);
		situations.Clear();
	}

	/// <summary>
	/// The position after the moves told so far, from the game's starting layout.
	/// </summary>
	private Kyokumen Position()
	{
		Kyokumen k = new Kyokumen();
		k.InitLayout();
		for (int i = 0; i < moves.Count; i++)
		{
			GameProgram.Te te = moves[i];
			k.Move(i % 2, te);
		}
		return k;
	}
}
