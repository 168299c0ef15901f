/*
 * Plays a random move taken from the NeighborHolder entries for the current position. Configure
 * sets the holder up with height 3. When no entries match, it picks a random legal move instead.
 */
using System.Collections;
using UnityEngine;

public class ProMimicAI : AIBase
{
    private NeighborHolder neighborHolder;

    protected override void Configure(int aiLevel){
        neighborHolder = SingletonMonoBehaviour<NeighborHolder>.Instance;
        neighborHolder.SetReferredHeight(3);
		neighborHolder.GenerateHashMap();
    }

    protected override IEnumerator DetermineMove()
	{
		var neighbors = neighborHolder.GetNeighbors(kyokumen, turn);

        if(neighbors.Count == 0){
            print("random----");
            int teNum = 0;
            GameProgram.Te[] moves = new GameProgram.Te[600];
            kyokumen.MakeMoves(this.turn, ref teNum, ref moves);

            // Random.Range with integers excludes the upper bound, so idx runs from 0 to teNum −
            // 1.
            int idx = Random.Range(0, teNum);
            this.bestTe = moves[idx];
        }else{
            int idx = Random.Range(0, neighbors.Count);
            GameProgram.Te te = neighbors[idx].te;
            // When playing side 1, the stored move is turned through Te.Reverse before it is used.
            if (this.turn == 1)
                te.Reverse();
            this.bestTe = te;
        }

        SetProgressRate(1);
        yield break;
    }

}
