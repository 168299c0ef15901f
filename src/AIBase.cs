/*
 * Base for the game's move-choosing players, holding the side to move, a level, the position being
 * searched, the best move so far and a progress percentage. Init stores turn and level and then
 * calls Configure, which subclasses override to set up their search. Think clones the given
 * position, resets progress, keeps the previous best move and starts the subclass DetermineMove
 * coroutine. That coroutine writes bestTe and progress, which callers poll through GetBestMove and
 * GetProgressRate.
 */
using System.Collections;
using UnityEngine;

public abstract class AIBase : MonoBehaviour
{
    protected Kyokumen kyokumen;
    protected int turn;
    protected int progressRate;
    protected int bestVal;
    protected GameProgram.Te bestTe, preBestTe;
    
    public GameControllerBase gameControllerBase;
    public OpeningBookManager bookManager;
    public int aiLevel;

    // 						0歩  1香  2桂  3銀  4金   5角  6飛  7王
	protected int[] HandValue = {
		0, 104, 278, 308, 443, 533, 683, 770, 9999
	};
	// 						0歩   1香   2桂   3銀   4金  5角   6飛   7王   8終  9と  10杏  11圭  12全  13馬  14竜
	protected int[] PieceValue = {
			0,	87, 232, 257, 369, 444, 569, 642, 9999, 534, 489, 510, 495, 444, 827, 945,
			0,	-87,-232,-257,-369,-444,-569,-642,-9999,-534,-489,-510,-495,-444,-827,-945
	};
    public int[] komaDictionary = {
        0, 1, 2, 3, 4, 5, 6, 7, 8,
        5, 5, 5, 5, 5, 9, 10,
        0, 11, 12, 13, 14, 15, 16, 17, 18,
        15, 15, 15, 15, 15, 19, 20
    };

    public void Init(int aiLevel, int turn) {
        this.turn = turn;
        this.aiLevel = aiLevel;
        Configure(aiLevel);
    }

    public void Think(Kyokumen kyokumen){
        // The search moves and takes back pieces on the object returned by Clone, not on the
        // caller's argument.
        this.kyokumen = kyokumen.Clone() as Kyokumen;
        SetProgressRate(0);
        // Saved before DetermineMove runs, because the coroutine overwrites bestTe.
        preBestTe = bestTe;
        StartCoroutine(DetermineMove());
    }

    public GameProgram.Te GetBestMove(){
        return bestTe;
    }

    public void InitializeBestTe(){
        bestTe = new GameProgram.Te();
    }


    public virtual int GetProgressRate(){
        // Capped at 100 because both setters round up. For example, SetProgressRate(2, 3) gives
        // ceil(66.67) = 67.
        return Mathf.Min(100, progressRate);
    }
    
    protected void SetProgressRate(int p, int q){
        progressRate = Mathf.CeilToInt(100f * p / q);
    }

    protected void SetProgressRate(float rate){
        progressRate = Mathf.CeilToInt(100f * rate);
    }

    public int GetTurn(){
        return turn;
    }

    protected abstract IEnumerator DetermineMove();

    protected virtual void Configure(int aiLevel){
        ;
    }

	
}
