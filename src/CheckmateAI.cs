/*
 * Chooses a move by playing each legal move and asking a PNSSolver, created in Configure, to
 * search the opponent's replies to depth depthMax - 2. A move whose solver result is 0 is taken at
 * once. Otherwise the move with the largest result is kept, and each tried move is taken back
 * afterwards.
 */
using System.Collections;
using UnityEngine;

public class CheckmateAI : AIBase
{
    private CheckmateExplorer solver;
    private int depthMax = 5;

    protected override void Configure(int aiLevel){
        this.solver = new PNSSolver();
    }

    protected override IEnumerator DetermineMove()
	{
        SetProgressRate(0);

		int bestVal = -1;
        
        int teNum = 0;
        GameProgram.Te[] moves = new GameProgram.Te[600];
        kyokumen.MakeMoves(this.turn, ref teNum, ref moves);
        for (int i = 0; i < teNum; i++)
        {
            GameProgram.Te te = moves[i];
            te.capure = kyokumen.Move(this.turn, te);

            // `turn ^ 1` flips side 0 to 1 and side 1 to 0, so the solver searches from the
            // opponent's turn.
            int val = solver.ComputeCheckmate(this.turn ^ 1, kyokumen, this.depthMax - 2, 0, true);

            if (val == 0)
            {
                bestVal = -1;
                this.bestTe = te;
                break;
            }

            else if (val > bestVal)
            {
                this.bestTe = te;
                bestVal = val;
            }

            kyokumen.Back(this.turn, te);

        }

        SetProgressRate(1);
        
        yield break;


    }

}    
