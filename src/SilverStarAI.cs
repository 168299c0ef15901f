/*
 * Plays as an AI through the MLayer singleton engine. Configure creates the engine, loads
 * opening-book bytes and passes the play settings. DetermineMove waits for any think in progress
 * and then starts a new one from the board, with m_Layer.ai set to this object. OnMoveFind turns
 * the engine's move into bestTe. The layer's m_fIsThinking flag is shared state that is used for
 * waiting, for progress and for gating situation analysis.
 */
using UnityEngine;
using System.Collections;
using Ai20190330SilverStar;

public class SilverStarAI : AIBase
{
	protected MLayer m_Layer;

	[SerializeField]
	TextAsset josekiFile;

	protected PLAY_SETTING infoPlay;

	public SilverStarAI()
	{
	}

	protected override void Configure (int aiLevel)
	{
		CreateEngine();

		m_Layer.SS_SetStatus(8);

		this.infoPlay = new PLAY_SETTING();
		this.infoPlay.nTeaiHatu = 0;
		if (GameController.IsNormalGame)
		{
			this.infoPlay.nTeaiHatu = (byte)Kyokumen.TeaiConfig;
		}
		if (turn == 1)
		{
			this.infoPlay.nUpPlayer = 1;
			this.infoPlay.nDownPlayer = 1;
		}
		else
		{
			this.infoPlay.nDownPlayer = 1;
			this.infoPlay.nUpPlayer = 1;
		}
		this.infoPlay.nComLevel = (byte)aiLevel;
		m_Layer.SS_SetPlayInfo(ref this.infoPlay, true, false);
	}

	public override int GetProgressRate()
	{
		// Progress never drops below its last value. It is capped at 90 while the engine thinks
		// and becomes 100 once the thinking flag is cleared.
		progressRate = Mathf.Max(ShogiEngine.GetEngineThinkProgress(ShogiEngine.m_nEngine), progressRate);

		if (!m_Layer.m_fIsThinking)
		{
			progressRate = 100;
		}
		else
		{
			progressRate = Mathf.Min(90,progressRate);
		}

		return progressRate;
	}

	void CreateEngine()
	{
		m_Layer = MLayer.Instance();
		m_Layer.SS_CreateEngine();
		byte[] jsk =null;
		// JosekiNumber 0 uses the serialized asset, and any other number loads a resource by name.
		// When no bytes are obtained, no book data is set.
		if (SilverStarJoseki.JosekiNumber == 0) {
			jsk = josekiFile.bytes;
		} else {
			TextAsset joseki = Resources.Load (SilverStarJoseki.GetJosekiName()) as TextAsset;
			jsk = joseki.bytes;
		}
		if (jsk==null) {
			return;
		}
		m_Layer.SS_SetJongjokData (jsk, jsk.Length);
	}

	protected void StartThink()
	{
		m_Layer.m_PlaySetting.nComLevel = (byte)aiLevel;
		m_Layer.SS_SetEngineLevel ();
		m_Layer.ai=this;
		m_Layer.SS_StartThinkFromBoard(false);
	}

	protected override IEnumerator DetermineMove()
	{
		var currentNumMoves = gameControllerBase.GetFullGameTurn();

		// 前の処理が終わるまで待つ
		while (IsThinking())
		{
			yield return null;
		}
		// If the turn count changed while waiting, this request is stale and no think is started.
		if (gameControllerBase.GetFullGameTurn() != currentNumMoves)
		{
			print("処理を待っているうちにターンをまたいだ");
			yield break;
		}

		progressRate = 0;
		
		StartThink();

		yield break;
	}

	public void OnMoveFind()
	{
		MOVE pMove = new MOVE();
		// The thinking flag is cleared before the move is read, so progress reports 100 and
		// IsThinking turns false.
		m_Layer.m_fIsThinking = false;
		int rc = m_Layer.SS_GetMove(ref pMove);

		// Source and destination both 0 stand for no engine move, so the middle generated move is
		// used instead, for example index 2 of 5. With no moves, bestTe keeps its previous value.
		if (pMove.nSrcPos == 0 && pMove.nDstPos == 0)
		{
			// AIがランダムムーブを提案した
			print("randomize !");
			int tesuu = 0;
			GameProgram.Te [] mvs = new GameProgram.Te[600];
			kyokumen.MakeMoves (turn, ref tesuu, ref mvs);
			if (tesuu >= 1)
			{
				bestTe = mvs [tesuu / 2];
			}
		}
		else
		{
			bestTe = new GameProgram.Te (pMove);
		}
	}

	public bool IsThinking()
	{
		return m_Layer.m_fIsThinking;
	}

	public int? TryGetSituation(bool runableThink)
	{
		int val = MLayer.Instance().GetNumMoves ();
		var ret = m_Layer.SS_GetSituation (val);

		// When no situation value is available, analysis is started only if allowed and the engine
		// is idle. This call still returns null.
		if (!ret.HasValue && runableThink && !IsThinking())
		{
			m_Layer.SS_ComputeSituation();
		}

		return ret;
	}
}
