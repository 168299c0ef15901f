/*
 * Plays a random legal move. It fills a 600-slot buffer, picks an index below teNum and marks
 * progress as complete.
 */
using System.Collections;
using UnityEngine;

public class RandomAI : AIBase
{
    protected override IEnumerator DetermineMove()
	{
        int teNum = 0;
        GameProgram.Te[] moves = new GameProgram.Te[600];
        kyokumen.MakeMoves(this.turn, ref teNum, ref moves);

        int idx = Random.Range(0, teNum);

        this.bestTe = moves[idx];

        SetProgressRate(1);
        yield break;
    }

}
