/*
 * Builds a player for a PlayerType by instantiating one of the serialized prefabs and choosing a
 * level. It hands the shared game controller and opening book to the new player before calling
 * Init. Init runs Configure, so the references are already in place when Configure runs. A
 * separate method makes the AI1 instance used by GetSituationAI, which is wired up in a different
 * order.
 */
using UnityEngine;

public class AIFactory : SingletonMonoBehaviour<AIFactory>
{
    [SerializeField]
    private RandomAI randomAIPrefab = null;
    [SerializeField]
    private AI1 ai1Prefab = null;
    [SerializeField]
    private AI2 ai2Prefab = null;
    [SerializeField]
    private AI3 ai3Prefab = null;
    [SerializeField]
    private SilverStarAI ssAIPrefab = null;
    [SerializeField]
    private CheckmateAI checkmateAI = null;

    [SerializeField]
    private GameControllerBase gameControllerBase;

    [SerializeField]
    private OpeningBookManager bookManager;

    public AIBase Create(PlayerType playerType, int turn)
    {
        print("turn: " + turn + ", type: " + playerType);
        AIBase ai;
        int aiLevel;
        // Cpu0 is the random player. Cpu1 to Cpu7 all use the AI2 prefab with levels 0 to 6. Cpu8
        // to Cpu15 use the SilverStar prefab with levels 3 to 10, so Cpu8 and Cpu4 share level 3
        // but run different classes. CheckmateCpu runs at level 0.
        switch(playerType){
            case PlayerType.Cpu0:
                ai = Instantiate(this.randomAIPrefab);
                aiLevel = 0;
                break;
            case PlayerType.Cpu1:
                ai = Instantiate(this.ai2Prefab);
                aiLevel = 0;
                break;
            case PlayerType.Cpu2:
                ai = Instantiate(this.ai2Prefab);
                aiLevel = 1;
                break;
            case PlayerType.Cpu3:
                ai = Instantiate(this.ai2Prefab);
                aiLevel = 2;
                break;
            case PlayerType.Cpu4:
                ai = Instantiate(this.ai2Prefab);
                aiLevel = 3;
                break;
            case PlayerType.Cpu5:
                ai = Instantiate(this.ai2Prefab);
                aiLevel = 4;
                break;
            case PlayerType.Cpu6:
                ai = Instantiate(this.ai2Prefab);
                aiLevel = 5;
                break;
            case PlayerType.Cpu7:
                ai = Instantiate(this.ai2Prefab);
                aiLevel = 6;
                break;
            case PlayerType.Cpu8:
                ai = Instantiate(this.ssAIPrefab);
                aiLevel = 3;
                break;
            case PlayerType.Cpu9:
                ai = Instantiate(this.ssAIPrefab);
                aiLevel = 4;
                break;
            case PlayerType.Cpu10:
                ai = Instantiate(this.ssAIPrefab);
                aiLevel = 5;
                break;
            case PlayerType.Cpu11:
                ai = Instantiate(this.ssAIPrefab);
                aiLevel = 6;
                break;
            case PlayerType.Cpu12:
                ai = Instantiate(this.ssAIPrefab);
                aiLevel = 7;
                break;
            case PlayerType.Cpu13:
                ai = Instantiate(this.ssAIPrefab);
                aiLevel = 8;
                break;
            case PlayerType.Cpu14:
                ai = Instantiate(this.ssAIPrefab);
                aiLevel = 9;
                break;
            case PlayerType.Cpu15:
                ai = Instantiate(this.ssAIPrefab);
                aiLevel = 10;
                break;
            case PlayerType.CheckmateCpu:
                ai = Instantiate(this.checkmateAI);
                aiLevel = 0;
                break;
            // Any unlisted type falls back to the random player, so Create still returns a usable
            // instance.
            default:
                print("Error: AIレベルが範囲外");
                ai = Instantiate(this.randomAIPrefab);
                aiLevel = 0;
                break;
        }

        // Assigned before Init so that Configure, which Init calls, already sees the controller
        // and book.
        ai.gameControllerBase = gameControllerBase;
        ai.bookManager = bookManager;
        ai.Init(aiLevel, turn);
        return ai;
    }

    /// <summary>
    /// Unlike Create, this calls Init with level 0 and turn 0 before the controller is assigned, so
    /// Configure runs without it. The book manager is never set here. This is the only place the
    /// ai1Prefab is used.
    /// </summary>
    public AI1 GetSituationAI()
    {
        AI1 ai = Instantiate(this.ai1Prefab);
        ai.Init(0, 0);
        ai.gameControllerBase = gameControllerBase;
        return ai;
    }
}
