/*
 * Runs one tsume-shogi problem. Start picks the daily problem when needed, replays kifuData up to
 * tumeshogiData.startTurn and hands play to the base controller, with the user attacking and
 * CheckmateCpu defending. NextTurnStart ends the game once the allowed moves are spent, and
 * GameEnd records the outcome for the tutorial, the daily calendar or a numbered stage. The
 * problem and the mode flags are static so that Retry and NextStage can set them before reloading
 * the scene, and the reload flag keeps OnDestroy from clearing the mode in between.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tsume-shogi game: the problem tumeshogiData set up from kifuData, played by the user
/// against CheckmateAI, solved or failed, and the stage's progress recorded.
/// </summary>
public class TumeshogiGameController : GameMoveController
{
    /// <summary>
    /// A stage is being played (not a game against the computer).
    /// </summary>
    public static bool TumeshogiMode { get; set; }

    /// <summary>
    /// The built-in tutorial problem is being played.
    /// </summary>
    public static bool Tutorial { get; set; }

    public static int StageNumber { get; set; }
    /// <summary>
    /// Static, so a problem chosen before a scene load is still there after it.
    /// </summary>
    public static TumeshogiData tumeshogiData { get; set; }
    public static KifuData kifuData { get; set; }
    public static bool RandomModeFlg { get; set; }
    public static bool DailyModeFlg { get; set; }

    /// <summary>
    /// How many daily problems have been solved today.
    /// </summary>
    public static int DailyNowTurn { get; set; }

    /// <summary>
    /// Set by Retry and NextStage, whose reload keeps the mode of this game.
    /// </summary>
    private static bool reload;

    [SerializeField]
    private CalenderManager calenderManager;

    /// <summary>
    /// Taken after the replay, so the clear time counts only the user's solving.
    /// </summary>
    private float startTime;

    /// <summary>
    /// 毎日詰将棋の難易度（設定で未選択ならEasy）
    /// </summary>
    private static StageSelectManager.Difficulty DailyDifficulty
    {
        get { return (StageSelectManager.Difficulty)Mathf.Max(0, SaveData.DailyTsumeSetting); }
    }

    public static void ResetDailyTsume()
    {
        DailyNowTurn = 0;
    }

    protected override void Start()
    {
        TumeshogiMode = true;
        Kyokumen.SetTeaiStatus(false);
        if (DailyModeFlg)
        {
            // Runs before base.Start and the replay so the daily problem is already in
            // tumeshogiData and kifuData.
            DailyTsumeSet();
        }
        base.Start();

        // 棋譜を問題の局面まで進める
        for (int i = 0; i < tumeshogiData.startTurn; i++)
        {
            // Each replayed move is applied, its capture stored from Move's return, logged, and
            // the side flipped between 0 and 1, so starting from side 0 the side to move ends as
            // startTurn % 2, matching PlayerTypeInitialize.
            GameProgram.Te te = kifuData.kifu[i];
            te.capure = gameProgram.kyokumen.Move(gameProgram.gameSengo, te);
            log.Add(te);
            gameProgram.gameSengo = (gameProgram.gameSengo == 0) ? 1 : 0;
        }
        AI_SetUp();
        TeBufUpdate();
        BoardRewrite();
        AnswerdJudge();
        startTime = Time.time;
        NextTurnStart();
    }

    private void OnDestroy()
    {
        TumeshogiMode = false;
        // やり直しと次の問題以外では、モードを次のシーンに持ち越さない
        if (!reload)
        {
            Tutorial = false;
            DailyModeFlg = false;
            StageNumber = 0;
        }
        reload = false;
    }

    /// <summary>
    /// 問題の手番側がプレイヤー、玉方が詰み探索のCPU
    /// </summary>
    protected override void PlayerTypeInitialize()
    {
        // With startTurn 3, side 1 attacks as the player and side 0 defends as the CPU.
        int attacker = tumeshogiData.startTurn % 2;
        playerTypes = new PlayerType[2];
        playerTypes[attacker] = PlayerType.Player;
        playerTypes[attacker ^ 1] = PlayerType.CheckmateCpu;
    }

    /// <summary>
    /// 相手はCPUレベルではないので、レベルの代わりに詰め手数を表示する
    /// </summary>
    protected override void DisplaySetUp()
    {
        // vsLevelText is hidden from base.DisplaySetUp and restored after it, then set to the
        // tutorial label or, for a mate in 3, to 3 followed by the localized suffix.
        Text levelText = vsLevelText;
        vsLevelText = null;
        base.DisplaySetUp();
        vsLevelText = levelText;
        if (vsLevelText)
        {
            vsLevelText.text = Tutorial ? tyutoString[(int)Language.NowLanguage] : tumeshogiData.te_num + tedumeString[(int)Language.NowLanguage];
        }
    }

    /// <summary>
    /// 攻め方が指して詰まず、手数を使い切っていたら失敗
    /// </summary>
    protected override void NextTurnStart()
    {
        // Fires right after an attacking move, when the non-player side is to move; with startTurn
        // 10 and te_num 3 the game ends once gameTurn reaches 13 while the game is still running,
        // passing the attacker's index.
        if (!gameEnd && playerTypes[gameProgram.gameSengo] != PlayerType.Player
            && gameTurn >= tumeshogiData.startTurn + tumeshogiData.te_num)
        {
            GameEnd(gameProgram.gameSengo ^ 1, false);
        }
        base.NextTurnStart();
    }

    protected override int GameEnd(int result, bool resignation, bool sennchite = false)
    {
        int finalResult = base.GameEnd(result, resignation, sennchite);
        if (finalResult == -1)
        {
            return -1;
        }
        float clearTime = Time.time - startTime;
        // 0 はプレイヤーの勝ち（詰ませた）
        if (finalResult == 0)
        {
            endText.text = seikaiString[(int)Language.NowLanguage] + " " + (int)clearTime + byouString[(int)Language.NowLanguage];
        }

        // Only one record path runs, checked as tutorial, then daily, then numbered stage; with
        // StageNumber 0 and neither flag set, nothing is recorded.
        if (Tutorial)
        {
            if (finalResult == 0)
            {
                SaveData.StageSelectTutorial = 1;
            }
        }
        else if (DailyModeFlg)
        {
            if (finalResult == 0)
            {
                DailyStamp(clearTime);
            }
        }
        else if (StageNumber > 0)
        {
            StageResult(finalResult, (int)clearTime);
        }
        PlayerPrefs.Save();
        return finalResult;
    }

    /// <summary>
    /// クリア数、最短時間、星を記録し、結果をサーバーに送る
    /// </summary>
    private void StageResult(int result, int clearTime)
    {
        // Sent for wins and losses alike, with the moves played since the problem position and
        // whether the answer was used.
        JALNEDOR.GameHistory.InsertGameStage((int)StageSelectManager.NowDifficulty, StageNumber, result, gameTurn - tumeshogiData.startTurn, clearTime, answerUseFlg ? 1 : 0, 0, string.Empty);
        if (result != 0)
        {
            return;
        }
        SaveData.StageClear = StageNumber;
        int best = SaveData.BestScoreLoad(StageNumber);
        // A stored best of 0 means no time yet; otherwise only a faster clear replaces it.
        if (best == 0 || clearTime < best)
        {
            SaveData.BestScoreRecord(StageNumber, clearTime);
        }
        SaveData.StarRecord(StageNumber, StageSelectManager.DifficultGetStarArray[(int)StageSelectManager.NowDifficulty]);
    }

    /// <summary>
    /// 今日初めて解いたらカレンダーにスタンプ、解いた後ならカレンダーを見せるだけ
    /// </summary>
    private void DailyStamp(float clearTime)
    {
        DateTime now = LoginTimer.NowDateTime;
        // The key joins year, month and day with underscores, unpadded; an empty entry means today
        // has no stamp yet.
        if (string.IsNullOrEmpty(SaveData.DailyTsumeLoad(now.Year + "_" + now.Month + "_" + now.Day)))
        {
            calenderManager.StampSet(DailyDifficulty, clearTime);
        }
        else
        {
            calenderManager.Initialize(now);
        }
    }

    /// <summary>
    /// 毎日詰将棋の問題：日付で選び、同じ日に解き進めると次の問題
    /// </summary>
    private static void DailyTsumeSet()
    {
        TumeshogiData[] stages = ShogiSingleton.instance.stageManager.GetStageDirect(DailyDifficulty);
        // Day of year plus the problems solved today, wrapped by the stage count: day 40 with
        // DailyNowTurn 2 and 30 stages gives index 12.
        tumeshogiData = stages[(LoginTimer.NowDateTime.DayOfYear + DailyNowTurn) % stages.Length];
        kifuData = new KifuData()
        {
            kifu = TaikyokuLogManager.StringToKifu(tumeshogiData.kifu)
        };
    }

    public void Retry()
    {
        reload = true;
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.TumeshogiGame.ToString());
    }

    /// <summary>
    /// 次のステージ（毎日詰将棋なら次の問題）へ。最後のステージの後はステージ選択に戻る
    /// </summary>
    public void NextStage()
    {
        TumeshogiData[] stages = ShogiSingleton.instance.stageManager.stageData;
        if (DailyModeFlg)
        {
            DailyNowTurn++;
        }
        else if (StageNumber >= 1 && StageNumber < stages.Length)
        {
            // StageNumber is 1-based, so stage n is stages[n - 1] and moving from n to n + 1 loads
            // stages[n]; at the last stage, or at 0, the else branch goes to stage select.
            StageNumber++;
            tumeshogiData = stages[StageNumber - 1];
            kifuData = new KifuData()
            {
                kifu = TaikyokuLogManager.StringToKifu(tumeshogiData.kifu)
            };
        }
        else
        {
            StageSelect();
            return;
        }
        reload = true;
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.TumeshogiGame.ToString());
    }

    public void StageSelect()
    {
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.StageSelect.ToString());
    }
}
