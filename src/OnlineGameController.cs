using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JALNEDOR;

/// <summary>
/// オンラインゲームシーンのプログラム。
/// 対局開始時に一度呼ばれ、ゲームプレイ中はUpdateで処理します。
/// </summary>
public class OnlineGameController : GameMoveController
{
    #region 初期化
    /// <summary>
    /// Set in Start after base.Start has run; NetworkUpdate ends the game through
    /// Instance.GameEndOnline rather than through this.
    /// </summary>
    public static OnlineGameController Instance;

    /// <summary>
    /// デバッグ用ボタン系
    /// </summary>
    public static bool SkipMode = false;

    /// <summary>
    /// 形勢評価のステータスに関わる。
    /// </summary>
    public static bool situationOn = false;

    [HeaderAttribute("----- Other -----")]
    [UnityEngine.SerializeField] SecondRateDialog secondRateDialog;
    /// <summary>
    /// GameEnd hides this button when base.GameEnd returns -1 and the game is not sennchite, or
    /// when the kifu is longer than KansouGameController.kansouMaxTurn.
    /// </summary>
    [UnityEngine.SerializeField] GameObject kansouButton = null;
    // 感想戦に渡すインスタンス
    KifuData kansouKifuData;

    [UnityEngine.SerializeField] GameObject rateDialog = null;
    private float rateTimer = 1f;
    /// <summary>
    /// RateCheck returns false as soon as this is true, without touching either rate counter.
    /// </summary>
    private bool rateFlg;

    /// <summary>
    /// レート選択したか
    /// </summary>
    public static bool RateSelectFlg;

    /// <summary>
    /// 動画再生をしているか
    /// </summary>
    public static bool VideoFlg;

    /// <summary>
    /// MattaDialogJudge shows this dialog instead of mattaHaveDialog when SaveData.HitHaveKey is
    /// zero or less.
    /// </summary>
    [UnityEngine.SerializeField] GameObject hintAdMobDialog = null;
    #endregion

    [HeaderAttribute("----- Online -----")]
    [UnityEngine.SerializeField] GameObject networkPlayResultButton = null;
    [UnityEngine.SerializeField] GameObject networkWaitResultButton = null;
    [UnityEngine.SerializeField] GameObject resultOffline = null;
    [UnityEngine.SerializeField] GameObject resultOnline = null;
    [UnityEngine.SerializeField] Text endText2;
    [UnityEngine.SerializeField] AnimationDialog pauseAnimationDialog;
    /// <summary>
    /// Both retry paths open this dialog when a player who is not VIP and not on unlimited play has
    /// no plays left, unless a Diamond payment was just chosen.
    /// </summary>
    [UnityEngine.SerializeField] GameObject onlineLimitDialog = null;
    [UnityEngine.SerializeField] GameObject onlineTouryouButton = null;
    [UnityEngine.SerializeField] Text onlineBattleTimeDialogText = null;

    [UnityEngine.SerializeField] DisconnectWarning disconnectWarning;
    /// <summary>
    /// -1 means no pending result. Any other value is passed as the result to GameEndOnline on
    /// every NetworkUpdate frame until gameEnd becomes true.
    /// </summary>
    public int netDisconnect = -1;
    /// <summary>
    /// Set by the deferred disconnect action. While true, NetworkUpdate no longer counts down
    /// onlineEffectTimer, so the result panels do not advance on their own.
    /// </summary>
    bool disconnected;
    /// <summary>
    /// Set when this side loses the connection before the game ends. NetworkResult then writes 3
    /// into the battle log and shows the disconnect warning.
    /// </summary>
    bool myDisconnect;
    /// <summary>
    /// Set when the opponent drops mid-game. GameEndDenshoFalse then refunds a partly used densho.
    /// </summary>
    bool enemyDisconnect;
    /// <summary>
    /// Once a disconnect is handled after the game has ended, this keeps the result-screen greeting
    /// buttons hidden.
    /// </summary>
    bool resultDisconnect;
    /// <summary>
    /// Records which retry path the limit dialog interrupted: true for a rematch with the same
    /// opponent, false for a new match. NetworkRetryOnlineKobanUse uses it to resume the right one.
    /// </summary>
    bool kobanOnlineRetry;
    /// <summary>
    /// One-shot bypass of the daily limit check. Both retry methods clear it once they get past the
    /// check.
    /// </summary>
    bool kobanOnlineUsed;


#region Wait
    [HeaderAttribute("----- OnlineGameWait -----")]
    [UnityEngine.SerializeField] GameObject networkWaitDialog = null;
    [UnityEngine.SerializeField] GameObject networkSuccessDialog = null;
    /// <summary>
    /// NetworkWaitUpdate consumes this flag once: it resets it to false and opens the success
    /// dialog.
    /// </summary>
    public bool networkReady = false;
    /// <summary>
    /// Static so it survives the scene reload. It grows by frame time in waiting mode,
    /// NetworkResult sends it as whole matching seconds, and then it is reset to zero.
    /// </summary>
    public static float WaitingTime = 0f;
    #endregion
    #region Play
    [UnityEngine.SerializeField]
    [HeaderAttribute("----- OnlineGamePlay -----")]
    GameObject networkReadyFilter = null;
    [UnityEngine.SerializeField] GameObject networkDisconnectDialog = null;
    [UnityEngine.SerializeField] Text networkDisconnectText1 = null;
    [UnityEngine.SerializeField] Text networkDisconnectText1Win = null;
    [UnityEngine.SerializeField] Text networkDisconnectText2 = null;
    [UnityEngine.SerializeField] GameObject networkRetryDialog;
    /// <summary>
    /// Becomes true only after the opponent's data and ids pass validation. GamePauseSet and the
    /// refund in NetworkDisconnect both need it.
    /// </summary>
    bool networkGameStarted = false;
    /// <summary>
    /// Deferred work from NetworkDisconnect. UpdateNetPlay runs it once, either while the game is
    /// still on or after onlineAllEffectEnd, and then clears it.
    /// </summary>
    Action disconnectAction = null;
    [UnityEngine.SerializeField] OnlineVsProfile onlineVsProfileUser = null;
    [UnityEngine.SerializeField] OnlineVsProfile onlineVsProfileEnemy = null;
    [UnityEngine.SerializeField] Image headerFrameImage;
    [UnityEngine.SerializeField] OnlineVsProfile onlineVsProfileHeaderEnemy = null;
    [UnityEngine.SerializeField] GameObject headerOffGameObject = null;
    [UnityEngine.SerializeField] GameObject gameEndBeforeDialog = null;
    [UnityEngine.SerializeField] OnlineVsProfile resultProfileUser = null;
    [UnityEngine.SerializeField] OnlineVsProfile resultProfileEnemy = null;
    [UnityEngine.SerializeField] Image resultMainImageUser = null;
    [UnityEngine.SerializeField] Image resultMainImageEnemy = null;
    [UnityEngine.SerializeField] Image resultMainImageBefore = null;
    [UnityEngine.SerializeField] ResultMyPage resultMyPage = null;
    [UnityEngine.SerializeField] ResultMyPage resultMyPageDiscconect = null;
    /// <summary>
    /// oldRank and oldRate hold this player's values from just before the rating update.
    /// GameEndNextButton passes them to resultMyPage so the change can be shown.
    /// </summary>
    int oldRank;
    int oldRate;
    /// <summary>
    /// While true and the game is on, NetworkUpdate ends the game as a resignation. It passes 1
    /// when this player is sente and 0 otherwise.
    /// </summary>
    public bool netResign = false;
    /// <summary>
    /// Set when GameEndNextButton reaches the final online result panel. A disconnect action queued
    /// after the game ended waits for it.
    /// </summary>
    bool onlineAllEffectEnd;
    [UnityEngine.SerializeField] GameObject greetingButtonParent;
    [UnityEngine.SerializeField] GameObject greetingButtonParentResult;
    [UnityEngine.SerializeField] GameObject greetingOpenButton = null;
    [UnityEngine.SerializeField] Text userGreetingText = null;
    [UnityEngine.SerializeField] Text enemyGreetingText = null;
    [UnityEngine.SerializeField] Text enemyGreetingGameText = null;
    /// <summary>
    /// -1 means no greeting is pending. Any other value is an index into greetingStringArray that
    /// GreetingCheck shows once and then resets to -1.
    /// </summary>
    [HideInInspector] public int enemyGreetingNumber = -1;
    /// <summary>
    /// Result-panel step counter: 0 before the rank page, 1 while it is shown, 2 or more when done.
    /// onlineEffectTimer advances it every 4 seconds.
    /// </summary>
    int onlineEffectCount;
    float onlineEffectTimer;
    /// <summary>
    /// Parsed from the tenth field of the opponent's profile string and reported with every game
    /// record.
    /// </summary>
    int _enemyplatform;
    /// <summary>
    /// Used with char.Parse when splitting, so it must stay exactly one character.
    /// </summary>
    string OnlineSplitChar = "@";
    /// <summary>
    /// NetworkInitialize fills this with three localized strings. Both players index it by the
    /// greeting number they send, so valid numbers are 0 to 2.
    /// </summary>
    string[] greetingStringArray = new string[] { };
    int greetingCount = 0;

    /// <summary>
    /// beforeTimeOutTimer is how many seconds to wait for the opponent before the win is awarded:
    /// 10 by default, 15 when ServerSave.OnlineMatchingRevUse is 1. beforeTimeOutEnd stops it
    /// firing twice.
    /// </summary>
    bool beforeTimeOutEnd = false;
    float beforeTimeOutTimer = 10f;
    [UnityEngine.SerializeField] GameObject senteEffect;
    [UnityEngine.SerializeField] OnlineVsProfile enemyMypage;
    [UnityEngine.SerializeField] EnemyPopUp enemyPopUp;
    [UnityEngine.SerializeField] Animator onlineRetryButtonAnimator;

    [UnityEngine.SerializeField] UserEventGameJudge userEventGameJudge;
    /// <summary>
    /// Copy of the result NetworkResult was started with, read by GameEndDenshoFalse to decide the
    /// refund.
    /// </summary>
    int netResult;
    [UnityEngine.SerializeField] GameObject onlineTagButton;
    /// <summary>
    /// True when this game's entry was paid from Diamond. A disconnect win then returns the Diamond
    /// price instead of one daily play.
    /// </summary>
    bool onlineKobanUse = false;

    /// <summary>
    /// Turn deadline in Time.realtimeSinceStartup seconds. GetRestTime subtracts the current time
    /// from it.
    /// </summary>
    float netPlayFinishTime = 0f;
    /// <summary>
    /// Full length of the current turn. It is the denominator of the timer gauge, so the gauge
    /// reads 1 at the start of a turn.
    /// </summary>
    float limitTimeHandi = 30f;

    /// <summary>
    /// -1 means no extension is pending. Otherwise UpdateNetTime adds this many seconds to the
    /// deadline once and resets it.
    /// </summary>
    [HideInInspector] public int enemyIncreaseTime = -1;
    /// <summary>
    /// Makes UpdateNetTime call InitNetTime and show the timer gauge only once, on the first frame
    /// after both ranks are known.
    /// </summary>
    bool initNetworkTime;
    [UnityEngine.SerializeField] Image networkTimerGaugeImage = null;
    [UnityEngine.SerializeField] Sprite[] networkTimerGaugeSprite = null;
    [UnityEngine.SerializeField] Image networkTimerOpponentThinkingImage = null;

    /// <summary>
    /// While true, UpdateNetTime returns before the timeout checks and gauge update. InitNetTime
    /// clears it.
    /// </summary>
    public bool timerAnimating = false;
    /// <summary>
    /// False until the versus profile panel closes. GreetingCheck and the timer wait for it.
    /// </summary>
    bool startAnimationEnd = false;
    [UnityEngine.SerializeField] GameObject enemyIncreaseButton = null;
    [UnityEngine.SerializeField] Text timeCountText = null;
    /// <summary>
    /// Makes NetworkResult run only once per game. It also stops pre-start timeouts and the
    /// countdown text after the result.
    /// </summary>
    bool resultEnd = false;
    [UnityEngine.SerializeField] GameObject onlineHintButton;
    [UnityEngine.SerializeField] GameObject autoOnlineHintButton;
    bool autoOnlineHint = false;
    /// <summary>
    /// Reset by InitNetTime each turn, so auto hint asks for at most one move per turn.
    /// </summary>
    bool autoOnlineHintTurnEnd = false;
    [UnityEngine.SerializeField] Text autoOnlineHintText;
    #endregion
    #region Density
    bool denshoUsing = false;
    /// <summary>
    /// Turns of densho left, set to 5 on use and decremented by DenshoTurnEndCheck.
    /// GameEndDenshoFalse compares it to 5 to see whether nothing was consumed.
    /// </summary>
    int denshoRestCount = 0;
    /// <summary>
    /// Uses in this game. It is sent with the kifu, and a refund is only possible when it is at
    /// least 1.
    /// </summary>
    int denshoUseCount = 0;
    /// <summary>
    /// nowDenshoTe is the suggested move currently marked. SelectNode compares its origin with the
    /// selected square and shows the promotion hint from nowPromoteTe.
    /// </summary>
    GameProgram.Te nowDenshoTe;
    bool nowPromoteTe;
    /// <summary>
    /// The densho dialog refuses to open, and its not-use button is shown, when fewer than this
    /// many seconds remain in the turn.
    /// </summary>
    const float DenshoTimeLimit = 5f;
    /// <summary>
    /// Bound on nowSituation beyond which densho may not be used. The sign that applies depends on
    /// whether this player is sente.
    /// </summary>
    const int DenshoSituationLimit = 6000;
    Coroutine denshoSeCoroutine;
    Coroutine showDenshoCoroutine;


    [HeaderAttribute("----- 電将 -----")]
    [UnityEngine.SerializeField] DenshoShopManager denshoShopManager;
    [UnityEngine.SerializeField] GameObject denshoUseDialog;

    [UnityEngine.SerializeField] Text denshoButtonHaveNumText;
    [UnityEngine.SerializeField] Text denshoButtonRestNumText;
    [UnityEngine.SerializeField] GameObject denshoButtonGuard;
    [UnityEngine.SerializeField] GameObject denshoDialogNotUseButton;
    [UnityEngine.SerializeField] Text denshoMessageText;
    [UnityEngine.SerializeField] DenshoEffect denshoEffect;
    [UnityEngine.SerializeField] DenUseingBG denUseingBG;
    [UnityEngine.SerializeField] GameObject promoteDialog;
    [UnityEngine.SerializeField] GameObject promoteDialogYesEf;
    [UnityEngine.SerializeField] GameObject promoteDialogNoEf;
    [UnityEngine.SerializeField] GameObject denshoOffEffect;
    [UnityEngine.SerializeField] DenshoRotation denshoRotation;

    //使用中は渦から影響を受けない。
    [UnityEngine.SerializeField] GameObject headDensho;
    /// <summary>
    /// DenshoButtonCheck sets dirLight to dirLightColor[0] when any of these filters is active and
    /// to dirLightColor[1] otherwise.
    /// </summary>
    [UnityEngine.SerializeField] GameObject[] backFilter;
    [UnityEngine.SerializeField] Light dirLight;
    [UnityEngine.SerializeField] Color[] dirLightColor;
    [UnityEngine.SerializeField] GameObject denshoImage;
    #endregion

    /// <summary>
    /// tagPlatform, tagPlayId and tagPlayOrder are filled by NetworkResult so OnlineTagButton can
    /// fetch this game's stored record.
    /// </summary>
    int tagPlatform;
    string tagPlayId = string.Empty;
    int tagPlayOrder;


    /// <summary>
    /// Unity start-up for the scene. Network mode is settled before base.Start and before Instance
    /// is assigned.
    /// </summary>
    protected override void Start()
    {
        InitNetPlay();

        base.Start();

        Instance = this;
        AI_SetUp();
        SituationGaugeActiveSet();
        TeBufUpdate();
        // Only starts the first turn here when the first player is human. A CPU first move is left
        // to the base controller.
        if (playerTypes[0] == PlayerType.Player)
        {
            NextTurnStart();
        }
        // While the daily video matta quota is above zero, the available matta count is taken from
        // the per-game server value.
        if (ServerSave.ServerVideoMattaOneDay > 0)
        {
            mattaNum = ServerSave.ServerVideoMattaOneGame;
        }
        MattaTextSet();
        resultGuard.gameObject.SetActive(false);

        // Debug skip mode removes the pause between turns.
        if (GameController.DebugMode && SkipMode)
        {
            turnInterbalTime = 0.0f;
        }

        GoogleAnalyticsLogScreen();
    }

    /// <summary>
    /// Runs the base frame logic first, then the turn label and the network update.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        if (turnText)
        {
            // The Chinese font has to be applied to the Text before its string is set.
            if(Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
            {
                FontManager.Incetanse.ChinieseSet(ref turnText);
            }
            // The label is the localized word for turn, a colon and the number of moves played,
            // for example "label:12" after twelve moves.
            turnText.text = turnString[(int)Language.NowLanguage] + ":" + log.Count;
        }
        UpdateNetPlay();
    }

    /// <summary>
    /// Opens a matta (take-back) dialog only when a take-back makes sense. It gives up while a move
    /// or hint is animating, on the opponent's turn, on an empty log, and when the CPU moved first
    /// and only its opening move exists.
    /// </summary>
    public void MattaDialogJudge()
    {
        if (playerTypes[0] != PlayerType.Player && log.Count == 1) return;

        if (animating || mattaCyecling || hintDemonStrationing) return;

        if (playerTypes[gameProgram.gameSengo] != PlayerType.Player) return;

        //対局開始時は待ったできない。
        if (log.Count == 0) return;

        // A stored key takes the direct dialog; with none, the ad dialog is offered instead.
        if (SaveData.HitHaveKey > 0) mattaHaveDialog.gameObject.SetActive(true);
        else hintAdMobDialog.gameObject.SetActive(true);

    }

    /// <summary>
    /// Spends one HitHaveKey when there is one. Matta runs even when the count is already zero.
    /// </summary>
    public void MattaHaveUse()
    {
        if (SaveData.HitHaveKey > 0)
        {
            SaveData.HitHaveKey--;
        }
        Matta();
        mattaHaveDialog.gameObject.SetActive(false);
    }

    #region 対局終了
    /// <summary>
    /// Public entry used by NetworkUpdate and other callers; it forwards to the protected override.
    /// </summary>
    public void GameEndOnline(int result, bool resignation, bool sennchite = false)
    {
        GameEnd(result, resignation, sennchite);
    }

    /// <summary>
    /// 局面と、勝敗を渡すとゲーム終了の処理をします。
    /// </summary>
    /// <param name="result"></param>
    protected override int GameEnd(int result, bool resignation, bool sennchite = false)
    {
        // Returns -1 at once if the game already ended. This matters because per-frame flags such
        // as netResign and netDisconnect call in again every frame.
        if (gameEnd) return -1;
        // Clears this side's retry signal and the saved pause record before the base class decides
        // the outcome.
        NetworkPlayer.SetRetry(false);
        GamePauseDelete();

        // base.GameEnd returns -1 when the position is not finished. Anything else is taken as the
        // result here and in NetworkResult, where 0 counts as this player's win.
        int win = base.GameEnd(result, resignation, sennchite);
        // 感想戦が保存される最大手数を超えたら非表示
        if (win == -1 && !sennchite || this.log.Count > KansouGameController.kansouMaxTurn)
        {
            kansouButton.gameObject.SetActive(false);
        }

        // ゲーム終了ではなかったら、何もしない。
        if (win == -1) return -1;

        // 思考時間計測
        TimeSpan ts = DateTime.Now - gameStartTime;
        // Whole seconds since gameStartTime. A negative value (clock moved back) or one above
        // 99999, about 27.7 hours, is logged and replaced with 0.
        int time = (int)ts.TotalSeconds;
        if (time < 0)
        {
            Debug.Log(time);
            time = 0;
        }
        if (time > 99999)
        {
            Debug.Log(time);
            time = 0;
        }

        // ゲーム結果の保存
        string kifuString = TaikyokuLogManager.KifuToString(this.log.ToArray());

        // 勝敗状況を取得
        int resultWhy = 0;
        if (resignation) resultWhy = 1;
        if (sennchite) resultWhy = 2;

        // CPUレベルを記録
        int cpu = TaikyokuSetUpManager.cpuLevel;
        if (playerTypes[0] == PlayerType.Player && playerTypes[1] == PlayerType.Player)
        {
            cpu = -1;
        }


        // order is -1 when both sides are human. Otherwise it is the PlayerType of the non-human
        // side as an int, and result1 is 0 when the human moves first and 1 when second.
        int order = 0;
        int result1 = 0;
        if (playerTypes[0] == PlayerType.Player && playerTypes[1] == PlayerType.Player)
        {
            // AI対戦以外は−１
            order = -1;
        }
        else if (playerTypes[0] == PlayerType.Player)
        {
            result1 = 0;
            order = (int)this.playerTypes[1];
        }
        else
        {
            result1 = 1;
            order = (int)this.playerTypes[0];
        }
        // Snapshot of the finished game that KansousenMode hands to the review scene.
        kansouKifuData = new KifuData(0, log, order, win, -1, time, this.log.Count, result1, -1, -1, string.Empty, DateTime.Now.ToString(), string.Empty, 0);

        // gameEnd is set only here, after base.GameEnd, so the early return above sees it on later
        // calls.
        this.gameEnd = true;
        this.UnderButtonReposi();
        resultGuard.gameObject.SetActive(true);
        if (resultTimerGuard != null) resultTimerGuard.gameObject.SetActive(true);
        this.hintText.gameObject.SetActive(false);
        if (netPlay)
        {
            StartCoroutine(NetworkResult(win));
        }
        else
        {
            endText2.text = this.endText.text;

            //オフラインステルスのレベル上下
            if (win == 0)
            {
                SaveData.OnlineWaintingLevel++;
                if (SaveData.OnlineWaintingLevel >= ShogiSingleton.CpuLevelMax - 1)
                {
                    SaveData.OnlineWaintingLevel = ShogiSingleton.CpuLevelMax - 1;
                }
            }
            else
            {
                SaveData.OnlineWaintingLevel--;
                if (SaveData.OnlineWaintingLevel <= 1)
                {
                    SaveData.OnlineWaintingLevel = 1;
                }
            }

        }

        // The offline result panel is shown only in waiting mode.
        resultOffline.gameObject.SetActive(netWaiting);

        endDialog.gameObject.SetActive(false);
        // The pre-result panel is shown only online; GameEndNextButton hides it when the first
        // step runs.
        gameEndBeforeDialog.gameObject.SetActive(netPlay);

        return win;

    }

    /// <summary>
    /// Moves to the review scene with the finished game and a copy of situationLog trimmed to the
    /// moves played. log.Count must not exceed situationLog.Length for the copy loop.
    /// </summary>
    public void KansousenMode()
    {
        if (this.gameEnd && this.log != null && this.log.Count > 0)
        {
            KansouGameController.kifuData = this.kansouKifuData;
            KansouGameController.kifuStartTurn = 0;
            int[] array = new int[situationLog.Length];

            for (int i = 0; i < this.log.Count; i++)
            {
                array[i] = situationLog[i];
            }

            // The slot after the last move repeats the last value. For example, with 3 moves and a
            // longer array, array[3] takes array[2].
            if (this.log.Count < array.Length && this.log.Count != 0) array[this.log.Count] = array[this.log.Count - 1];

            KansouGameController.gameSituationLog = array;
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.KansouGame.ToString());
        }
    }

    #region 対局後のサーバーへのデータ送信処理
    private void ResultDataSend(int result, int time, int unique)
    {
        //プレイヤー対戦の時にCPUレベルを-1にして保存する
        int cpuLevel = TaikyokuSetUpManager.cpuLevel;
        if (playerTypes[0] == PlayerType.Player && playerTypes[1] == PlayerType.Player)
        {
            cpuLevel = -1;
        }
    }
    #endregion

    #endregion

    /// <summary>
    /// もう一局ボタン。ゲームシーンに戻ります。
    /// </summary>
    public void Retry()
    {
        // Loads the normal game scene.
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.NormalGame.ToString());
    }

    void StartSetHint()
    {
    }

    public void HintButtonActiveChenge()
    {
        if (!ShogiSingleton.instance.gameSetting.tacticsGameSetting.alwaysHint)
        {
        }
    }

	void HintPrintWrite()
	{
	}

    public void HintInput()
    {
    }


    /// <summary>
    /// Shows a suggested move by playing it on the board and then taking it back, with optional
    /// animation both ways. hintDemonStrationing blocks matta while this runs.
    /// </summary>
    IEnumerator HintDemonStration(GameProgram.Te te, Action finish)
    {
        hintDemonStrationing = true;
        // The captured piece is kept on te so kyokumen.Back can restore it later.
        te.capure = gameProgram.kyokumen.Move(gameProgram.gameSengo, te);
        // Animation runs only when moveAnimation is on and _from.dan is non-zero. Otherwise the
        // side flips and the board is redrawn at once.
        if (moveAnimation && te._from.dan != 0)
        {
            Transform fromPosi = panelNodeArray[te._from.dan][te._from.suji].transform;
            Transform toPosi = panelNodeArray[te._to.dan][te._to.suji].transform;
            Coroutine a = StartCoroutine(MoveAnimation(te, fromPosi, toPosi, fromPosi, (withEffectTe) =>
            {
                // The side to move flips inside the animation callback, so the redraw happens
                // after the piece arrives.
                gameProgram.gameSengo = (gameProgram.gameSengo == 0) ? 1 : 0;
                BoardRewrite();

            }));
            yield return a;
        }
        else
        {
            gameProgram.gameSengo = (gameProgram.gameSengo == 0) ? 1 : 0;
            BoardRewrite();
        }

        yield return new WaitForSeconds(turnInterbalTime);

        // Flips back to the side that made the move before Back, so the board is restored for the
        // same side that moved.
        gameProgram.gameSengo = (gameProgram.gameSengo == 0) ? 1 : 0;
        gameProgram.kyokumen.Back(gameProgram.gameSengo, te);

        if (moveAnimation && te._from.dan != 0)
        {
            Transform fromPosi = panelNodeArray[te._from.dan][te._from.suji].transform;
            Transform toPosi = panelNodeArray[te._to.dan][te._to.suji].transform;
            // Clears the move-target marks left on both squares by the demonstration.
            panelNodeArray[te._from.dan][te._from.suji].goAble = false;
            Coroutine a = StartCoroutine(MoveAnimation(te, toPosi, fromPosi, toPosi, null));
            yield return a;
        }

        panelNodeArray[te._to.dan][te._to.suji].goAble = false;
        BoardRewrite();
        yield return new WaitForSeconds(turnInterbalTime);
        if (finish != null) finish();
        hintDemonStrationing = false;
    }

    /// <summary>
    /// リトライ。
    /// つんだけどね。
    /// </summary>
    public void RetryButton()
    {
        // Reloads the current scene. InitNetPlay runs again, so a rematch starts from a fresh
        // handshake.
        SceneChanger.SceneChangeStart(Application.loadedLevelName);
    }

    public void SettingButton()
    {
        // Drops the network session before the interstitial ad, then goes to the title scene when
        // the ad finishes.
        ResultDisconnectButton();
        AdInterstitial.Instance.Show(() =>
        {
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
        });
    }

    /// <summary>
    /// アプリレート確認用
    /// </summary>
    /// <returns>アラートを開いたか</returns>
    private bool RateCheck(int result)
    {
        // Each call counts one more game toward both rate counters. The first dialog appears once
        // AppRateCount reaches ServerSave.RateDialogShowCount and AppRateFlg is 0; otherwise the
        // second dialog runs while FirstAppRateFlg is 0.
        if (rateFlg) return false;
        ++SaveData.AppRateCount;
        ++SaveData.SecondAppRateCount;

        if (SaveData.AppRateFlg == 0 && SaveData.AppRateCount >= ServerSave.RateDialogShowCount)
        {
            rateDialog.SetActive(true);
            return true; // レートアラートを出したらセカンドアラートは出さない
        }
        else if (SaveData.FirstAppRateFlg == 0)
        {
            secondRateDialog.Initialize(result);
        }
        return false;
    }

    /// <summary>
    /// アプリレート肯定
    /// </summary>
    public void RatePositive()
    {
        // Sets both flags so neither rating dialog opens again. It saves them, then sets
        // RateSelectFlg and opens the store page.
        SaveData.AppRateFlg = 1;
        SaveData.FirstAppRateFlg = 1;
        PlayerPrefs.Save();
        rateDialog.SetActive(false);
        RateSelectFlg = true;
        Application.OpenURL("market://details?id=com.obveza.shogi");
    }

    /// <summary>
    /// アプリレート否定
    /// </summary>
    public void RateNegative()
    {
        // Only AppRateFlg is set, so the second dialog can still appear later.
        SaveData.AppRateFlg = 1;
        PlayerPrefs.Save();
        rateDialog.SetActive(false);
    }

    /// <summary>
    /// アプリレート中立
    /// </summary>
    public void RateNeutral()
    {
        // Resets the count, so the first dialog comes back after another RateDialogShowCount
        // games.
        SaveData.AppRateCount = 0;
        PlayerPrefs.Save();
        rateDialog.SetActive(false);
    }
    #region ゲームポーズ
    /// <summary>
    /// Saves the opponent's rank and rate as "rank_rate" in SaveData.GamePauseOnline when the app
    /// is paused or quit mid-game. It skips friend mode, finished games and games that have not
    /// started.
    /// </summary>
    public void GamePauseSet()
    {
        if (NetworkManagerCustom.FriendMode) return;
        if (gameEnd) return;
        if (!networkGameStarted) return;

        if (netPlay && !gameEnd && NetworkManagerCustom.OnlineEnemyData != null)
        {
            SaveData.GamePauseOnline = string.Empty;
            SaveData.GamePauseOnline = NetworkManagerCustom.OnlineEnemyData.rank + "_" + NetworkManagerCustom.OnlineEnemyData.rate;
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Clears both the online and offline pause records and writes PlayerPrefs at once.
    /// </summary>
    void GamePauseDelete()
    {
        SaveData.GamePauseOnline = string.Empty;
        SaveData.GamePause = string.Empty;
        PlayerPrefs.Save();
    }

    private void GoogleAnalyticsLogScreen()
    {
        string screenName = "OnlineGame";
        // Logs the waiting scene under its own screen name so the two modes are counted apart.
        if (NetworkManagerCustom.IsWaiting) screenName = "OnlineWating";
        GoogleAnalytics.LogScreen(screenName);
    }

    /// <summary>
    /// Pausing saves the in-game record. Resuming deletes it, and if a reward video was playing,
    /// grants its matta.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            GamePauseSet();
        }
        else
        {
            //対局再開
            GamePauseDelete();
            if (VideoFlg)
            {
                GetItem();
                VideoFlg = false;
            }
        }
    }

    private void OnApplicationQuit()
    {
        GamePauseSet();
    }
    #endregion

    public void VideoShow()
    {
    }

    /// <summary>
    /// Reward for a watched video: uses one matta, takes the move back and lowers the daily video
    /// quota while it is above zero.
    /// </summary>
    public void GetItem()
    {
        if (mattaNum > 0) mattaNum--;

        Matta();

        // 動画の限界数を-1
        if (ServerSave.ServerVideoMattaOneDay > 0) --ServerSave.ServerVideoMattaOneDay;
    }

    /// <summary>インセンティブ動画表示時のデリゲートで呼ばれる。</summary>
    void VideoIncentive()
    {
        VideoFlg = true;
    }

    /// <summary>
    /// デバッグ用ボタン。
    /// 先手勝ち
    /// </summary>
    public void DebugWinButton()
    {
        // Debug: ends the game as a win for sente. It passes 1 when gameSengo is even and 0
        // otherwise, not as a resignation.
        this.GameEnd(gameProgram.gameSengo % 2 == 0 ? 1 : 0, false);
    }

    /// <summary>
    /// デバッグ用ボタン。
    /// 先手負け
    /// </summary>
    public void DebugLoseButton()
    {
        // Debug: passes the current side to move as the result.
        GameEnd(gameProgram.gameSengo, false);
    }

    /// <summary>
    /// CPUの思考レベルを上げる。
    /// レベルの上限は１０
    /// </summary>
    public void DebugAILevelChangeButton()
    {
        // Debug: toggles the second player between human and CPULevel2. The first player is reset
        // from the game settings each time.
        PlayerType[] temp = new PlayerType[2];
        temp[0] = ShogiSingleton.instance.gameSetting.firstPlayer;
        temp[1] = ShogiSingleton.instance.gameSetting.laterPlayer;
        PlayerType type = ShogiSingleton.instance.gameSetting.laterPlayer;
        bool flag = false;
        if (this.playerTypes[1] == PlayerType.Player)
        {
            type = (PlayerType)GameMoveController.CPULevel2;
            flag = true;
        }
        else
        {
            type = PlayerType.Player;
        }
        playerTypes = new PlayerType[] { temp[0], type };
    }

    /// <summary>
    /// デバッグ用ボタン。
    /// CPUの思考速度を上げる。
    /// SkipModeのフラグを操作。
    /// </summary>
    public void DebugSpeedChangeButton()
    {
        // Reads SkipMode before flipping it, so turning skip on sets the interval to 0 and turning
        // it off restores 0.5 seconds.
        if (SkipMode)
        {
            turnInterbalTime = 0.5f;
        }
        else
        {
            turnInterbalTime = 0f;
        }
        SkipMode = !SkipMode;
    }

    public void DebugKifuSend()
    {
        // 棋譜をText形式にしてやる
        string kifuString = TaikyokuLogManager.KifuToString(this.log.ToArray());
        // CPUレベルを記録
        int cpuLevel = TaikyokuSetUpManager.cpuLevel;
        //プレイヤー対戦の時にCPUレベルを-1にして保存する
        if (playerTypes[0] == PlayerType.Player && playerTypes[1] == PlayerType.Player)
        {
            cpuLevel = -1;
        }

    }
    #region ネット対戦の初期セットアップ

    void InitNetPlay()
    {
        netPlay = NetworkManagerCustom.IsMatching;
        netWaiting = NetworkManagerCustom.IsWaiting;

        if (netWaiting) NetworkWaitInitialize();
        if (netPlay) NetworkInitialize();

        headerOffGameObject.gameObject.SetActive(netWaiting);
        onlineVsProfileHeaderEnemy.gameObject.SetActive(netPlay);
        onlineTouryouButton.gameObject.SetActive(netPlay);
        DenshoInit();
        OnlineHintInitialize();

        // ネットワークのデータをnullにしておく
        NetworkManagerCustom.Instance.BeforeDisconnectOff();

        // あかんて　なんでやねんぼけ
        if (!netWaiting && !netPlay)
        {
            Debug.Log("<color=yellow>!!! !netWaiting && !netPlay</color>");
            // With neither mode set the scene cannot run, so it goes straight back to the title
            // scene.
            Application.LoadLevel(ShogiSingleton.SceneName.Title.ToString());
        }
    }

    /// <summary>
    /// Per-frame network work. Mode updates run first, then the deferred disconnect action, the
    /// daily-limit countdown and the densho button state.
    /// </summary>
    void UpdateNetPlay()
    {
        if (netWaiting) NetworkWaitUpdate();
        if (netPlay)
        {
            NetworkUpdate();
            NetworkGameEndUpdate();
        }


        if (disconnectAction != null)
        {
            // A disconnect that comes in after the game ended waits until the result panels
            // finish, so its dialogs do not cover them.
            if (!gameEnd || onlineAllEffectEnd)
            {
                disconnectAction();
                disconnectAction = null;
            }
        }

        if (netPlay && gameEnd)
        {
            // When no plays are left, this shows the time until local midnight. For example, at
            // 21:15:30 it reads 02:44:30.
            if (SaveData.OnlineBattleLimitRest <= 0 && !OnlineUnlimitedManager.OnlineUnlimitedNow)
            {
                DateTime timeNow = DateTime.Now;
                DateTime dayEnd = timeNow.Date + new TimeSpan(1, 0, 0, 0);
                TimeSpan restTime = dayEnd - timeNow;
                float restTimeSeconds = (float)restTime.TotalSeconds;
                onlineBattleTimeDialogText.text = restTime.Hours.ToString("00") + ":" + restTime.Minutes.ToString("00") + ":" + restTime.Seconds.ToString("00");
            }
            else
            {
                onlineBattleTimeDialogText.text = string.Empty;
            }
        }

        DenshoButtonCheck();
    }

    public void ResultDisconnectButton()
    {
        if (NetworkManagerCustom.Instance != null)
        {
            NetworkManagerCustom.Instance.Disconnect();
        }
    }

    /// <summary>
    /// Rematch with the same opponent. The limit check skips friend mode and runs only when no
    /// Diamond payment was just made. SetReady(false) and SetRetry(true) signal the peer;
    /// NetworkGameEndUpdate reloads the scene once both sides want a retry.
    /// </summary>
    public void NetworkRetry()
    {
        kobanOnlineRetry = true;

        if (!kobanOnlineUsed && !SaveData.IsVip && !NetworkManagerCustom.FriendMode && SaveData.OnlineBattleLimitRest <= 0 && !OnlineUnlimitedManager.OnlineUnlimitedNow)
        {
            onlineLimitDialog.gameObject.SetActive(true);
            return;
        }
        kobanOnlineUsed = false;

        NetworkPlayer.SetReady(false);
        NetworkPlayer.SetRetry(true);
        networkRetryDialog.gameObject.SetActive(true);
    }

    /// <summary>
    /// Looks for a new opponent. Unlike NetworkRetry, friend mode is not exempt from the limit
    /// check. It then clears friend state, disconnects and starts a fresh internet match.
    /// </summary>
    public void NetworkRetryAnother()
    {
        kobanOnlineRetry = false;
        if (!kobanOnlineUsed && !SaveData.IsVip && SaveData.OnlineBattleLimitRest <= 0 && !OnlineUnlimitedManager.OnlineUnlimitedNow)
        {
            onlineLimitDialog.gameObject.SetActive(true);
            return;
        }
        kobanOnlineUsed = false;

        NetworkManagerCustom.FriendReset();
        NetworkManagerCustom.Instance.Disconnect();
        NetworkManagerCustom.Instance.FindInternetMatch();
    }

    /// <summary>
    /// Called after paying from the limit dialog. It sets the bypass flag and resumes whichever
    /// retry path opened the dialog.
    /// </summary>
    public void NetworkRetryOnlineKobanUse()
    {
        kobanOnlineUsed = true;

        if(kobanOnlineRetry)
        {
            NetworkRetry();
        }
        else
        {
            NetworkRetryAnother();
        }

        onlineLimitDialog.gameObject.SetActive(false);
    }

    /// <summary>
    /// Handles a lost connection; win is true when the opponent dropped. Before the game ends, a
    /// win refunds what this game cost: the Diamond price, or one daily play capped at
    /// OnlineBattleLimitMax.
    /// </summary>
    public void NetworkDisconnect(bool win)
    {
        if (win)
        {
            if (!gameEnd && networkGameStarted)
            {
                if(onlineKobanUse)
                {
                    SaveData.Diamond += ServerSave.KobanUseOnlinePrice;
                }
                else
                {
                    ++SaveData.OnlineBattleLimitRest;
                    if (SaveData.OnlineBattleLimitRest > SaveData.OnlineBattleLimitMax) SaveData.OnlineBattleLimitRest = SaveData.OnlineBattleLimitMax;
                }
            }
            networkDisconnectText1.gameObject.SetActive(true);
            if (!gameEnd) networkDisconnectText1Win.gameObject.SetActive(true);
        }
        else
        {
            networkDisconnectText2.gameObject.SetActive(true);
            if (!gameEnd)
            {
                myDisconnect = true;
            }
        }
        // The UI and result work is deferred to UpdateNetPlay so it can wait for the result panels
        // when the game is already over.
        disconnectAction = delegate () {
            if (netPlay)
            {
                if (!gameEnd)
                {
                    networkDisconnectDialog.gameObject.SetActive(true);
                }
                else
                {
                    // After the game, the disconnect is handled only once. It shows the leaving
                    // popup and removes the greeting, retry and dialog controls.
                    if (resultDisconnect == false)
                    {
                        enemyPopUp.Initialize(true);
                        greetingButtonParentResult.gameObject.SetActive(false);
                        onlineRetryButtonAnimator.gameObject.SetActive(false);
                        networkDisconnectDialog.gameObject.SetActive(false);
                        networkRetryDialog.gameObject.SetActive(false);
                        resultDisconnect = true;
                    }
                }
                // Mid-game, the upgrade effect starts before NetworkResult. It therefore captures
                // rank and rate before the rating change, and the result is 0 for a win and 1 for
                // a loss.
                if (!gameEnd)
                {
                    disconnected = true;
                    StartCoroutine(DisconnectForceUpGradeEffect());
                    if (win)
                    {
                        enemyDisconnect = true;
                        StartCoroutine(NetworkResult(0));
                        gameEnd = true;
                    }
                    else
                    {
                        StartCoroutine(NetworkResult(1));
                        gameEnd = false;
                    }
                }
            }
            else
            {
                networkDisconnectDialog.gameObject.SetActive(true);
            }

        };
        // The pause dialog is closed so it cannot hide the disconnect notice.
        pauseAnimationDialog.Close();
    }

    /// <summary>
    /// Leaves the match and opens the MyPage scene with the VIP offer flagged.
    /// </summary>
    public void NetworkMyPageVipButton()
    {
        if (NetworkManagerCustom.Instance != null)
        {
            NetworkManagerCustom.Instance.Disconnect();
        }
        MyPageManager.VipSolicitation = true;
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.MyPage.ToString());
    }

    /// <summary>
    /// Opens the waiting dialog and restarts the matching-time count.
    /// </summary>
    private void NetworkWaitInitialize()
    {
        if (!netWaiting) return;
        networkWaitDialog.gameObject.SetActive(true);
        WaitingTime = 0f;
    }

    private void NetworkWaitUpdate()
    {
        if (!netWaiting) return;
        if (networkReady)
        {
            networkReady = false;
            networkSuccessDialog.gameObject.SetActive(true);
        }
        WaitingTime += Time.deltaTime;
    }
    #endregion
    #region ネット対局初期化
    public bool NetworkGameStarted
    {
        get { return networkGameStarted; }
    }

    /// <summary>
    /// Announces readiness and sends this player's name and profile to the peer. NetworkUpdate
    /// waits for the peer's matching data.
    /// </summary>
    private void NetworkInitialize()
    {
        if (!netPlay) return;
        if (ServerSave.OnlineMatchingRevUse == 1)
        {
            beforeTimeOutTimer = 15f;
        }

        networkReadyFilter.gameObject.SetActive(true);
        NetworkPlayer.SetReady(true);
        greetingStringArray = new string[] { Localization.GetText("309"), Localization.GetText("310"), Localization.GetText("311") };
        NetworkPlayer.SetUserName(SaveData.UserName);
        int c_mode = 0;
        // Ten fields joined by OnlineSplitChar in a fixed order. The receiver requires exactly ten
        // parts and reads the last one, c_mode, as the sender's platform.
        string otherData = SaveData.OnlineRate + OnlineSplitChar
            + SaveData.OnlineCountAll + OnlineSplitChar
            + SaveData.OnlineCountWin + OnlineSplitChar
            + SaveData.OnlineWinConsective + OnlineSplitChar
            + SaveData.OnlineTactics + OnlineSplitChar
            + SaveData.OnlineBattleLog + OnlineSplitChar
            + SaveData.OnlineIcon + OnlineSplitChar
            + NetworkManagerCustom.GetAllGenerateId() + OnlineSplitChar
            + NetworkManagerCustom.FinalRoomName + OnlineSplitChar +
            c_mode;

        NetworkPlayer.SetOtherData(otherData);
        if (GameController.DebugMode)
        {
            // The opponent time-extension test button is shown only in debug mode.
            enemyIncreaseButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Per-frame online logic. It handles the result-panel timer after the game, then the one-time
    /// handshake, then resignation, disconnect, timer, greeting and auto-hint checks.
    /// </summary>
    private void NetworkUpdate()
    {
        if (!netPlay) return;
        GreetingCheck();
        // After the game, the result panels advance every 4 seconds unless a disconnect stopped
        // them.
        if (gameEnd && !disconnected)
        {
            onlineEffectTimer -= Time.deltaTime;
            if (onlineEffectTimer < 0f)
            {
                GameEndNextButton();
            }
        }
        if (gameEnd) return;

        // Until the peer reports ready, the pre-start timeout counts down; no game logic runs.
        if (!NetworkManagerCustom.GetReady())
        {
            BeforeTimeOut();
            return;
        }
        // The handshake waits until both the opponent's name and the profile string have arrived.
        if (string.IsNullOrEmpty(NetworkManagerCustom.GetEnemyUserName())) return;
        if (string.IsNullOrEmpty(NetworkManagerCustom.GetOtherData())) return;


        if (!networkGameStarted)
        {
            networkReadyFilter.gameObject.SetActive(false);

            if (NetworkManagerCustom.Instance.isSente) enemyEnd = true;
            else myEnd = true;

            string enemyDataO_O = null;
            string enemyDataRoom_ID = null;

            NetworkManagerCustom.OnlineEnemyData.name = NetworkManagerCustom.GetEnemyUserName();
            string[] otherData = NetworkManagerCustom.GetOtherData().Split(char.Parse(OnlineSplitChar));
            // A profile string that does not split into ten parts is reported with code 4. The
            // opponent data then keeps whatever values it already had.
            if (otherData.Length == 10)
            {
                int.TryParse(otherData[0], out NetworkManagerCustom.OnlineEnemyData.rate);
                NetworkManagerCustom.OnlineEnemyData.rank = MyPageData.RateToRankIndex(NetworkManagerCustom.OnlineEnemyData.rate);
                int.TryParse(otherData[1], out NetworkManagerCustom.OnlineEnemyData.count_all);
                int.TryParse(otherData[2], out NetworkManagerCustom.OnlineEnemyData.count_win);
                int.TryParse(otherData[3], out NetworkManagerCustom.OnlineEnemyData.win_consective);
                int.TryParse(otherData[4], out NetworkManagerCustom.OnlineEnemyData.tactics);
                NetworkManagerCustom.OnlineEnemyData.log_battle = otherData[5];
                NetworkManagerCustom.OnlineEnemyData.icon = otherData[6];
                enemyDataO_O = otherData[7];
                enemyDataRoom_ID = otherData[8];
                int.TryParse(otherData[9], out _enemyplatform);
            }
            else
            {
                DoubleErrorSend2("初期化の情報送受信がおかしい", 4);
            }

            NetworkManagerCustom.OnlineEnemyData.generate_id = NetworkManagerCustom.GetEnemyGenerateId();

            try
            {
                // When IsOnlineMove is on, the opponent's two generate ids joined by '!' must
                // match this side's pair. For example, "a!b" against "b!a" gives two matches and
                // passes; an empty part never matches.
                if (IsOnlineMove)
                {
                    if (!string.IsNullOrEmpty(enemyDataO_O))
                    {
                        string[] enemyGenelates = enemyDataO_O.Split(char.Parse("!"));
                        if (enemyGenelates.Length == 2)
                        {
                            string[] allGenerateIds = NetworkManagerCustom.GetAllGenerateId().Split(char.Parse("!"));
                            if (allGenerateIds.Length == 2)
                            {
                                int generateEqual = 0;
                                for (int i = 0; i < enemyGenelates.Length; i++)
                                {
                                    for (int j = 0; j < allGenerateIds.Length; j++)
                                    {
                                        if (string.IsNullOrEmpty(enemyGenelates[i]) || string.IsNullOrEmpty(allGenerateIds[j])) continue;
                                        if (enemyGenelates[i] == allGenerateIds[j])
                                        {
                                            generateEqual++;
                                        }
                                    }
                                }
                                // Exactly two matches are required. A pair with a repeated id such
                                // as "a!a" against "a!a" counts four and is rejected.
                                if (generateEqual == 2)
                                {
                                    Debug.Log("正常:GenerateID");
                                }
                                else
                                {
                                    EnemyGenerateIdDifferent("GenerateIDが違う 1");
                                    return;
                                }
                            }
                            else
                            {
                                EnemyGenerateIdDifferent("GenerateIDが違う 2");
                                return;
                            }
                        }
                        else
                        {
                            EnemyGenerateIdDifferent("GenerateIDが違う 3");
                            return;
                        }
                    }
                    else
                    {
                        EnemyGenerateIdDifferent("GenerateIDが違う 4");
                        return;
                    }
                }
            }
            catch
            {
                EnemyGenerateIdDifferent("GenerateIDが違う 5");
                return;
            }
            try
            {
                if (IsOnlineMove)
                {
                    // The room id the opponent sent must equal this side's FinalRoomName,
                    // otherwise the match is ended.
                    if (enemyDataRoom_ID != NetworkManagerCustom.FinalRoomName)
                    {
                        EnemyRoomIdDifferent("RoomIDが違う 1");
                        return;
                    }
                    else
                    {
                        Debug.Log("正常:RoomID");
                    }
                }
            }
            catch
            {
                EnemyRoomIdDifferent("RoomIDが違う 2");
                return;
            }

            // From here the game counts as started. Later disconnects refund the cost and the
            // pause record can be saved.
            networkGameStarted = true;

            OnlineDto onlineDtoUser = new OnlineDto();
            onlineDtoUser.UserInit();
            onlineVsProfileUser.Initialize(onlineDtoUser, -1, true);
            onlineVsProfileEnemy.Initialize(NetworkManagerCustom.OnlineEnemyData, -1, true);
            onlineVsProfileHeaderEnemy.Initialize(NetworkManagerCustom.OnlineEnemyData, -1, false);
            onlineVsProfileEnemy.transform.parent.gameObject.SetActive(true);

            // The entry is paid once, here. A pending Diamond payment takes the price (floored at
            // 0) and one daily Diamond use. Otherwise one daily play is used, except in unlimited
            // or friend mode, floored at 0.
            if (OnlineLimitDialog.OnlineLimitKobanUseFlg)
            {
                OnlineLimitDialog.OnlineLimitKobanUseFlg = false;
                SaveData.Diamond -= ServerSave.KobanUseOnlinePrice;
                if (SaveData.Diamond < 0)
                {
                    SaveData.Diamond = 0;
                }
                --ServerSave.KobanUseOnlineDayRest;
                onlineKobanUse = true;
                Debug.Log("オンラインで小判を使用");
            }
            else
            {
                if (!OnlineUnlimitedManager.OnlineUnlimitedNow && !NetworkManagerCustom.FriendMode)
                {
                    --SaveData.OnlineBattleLimitRest;
                }
                if(SaveData.OnlineBattleLimitRest < 0)
                {
                    SaveData.OnlineBattleLimitRest = 0;
                }
            }

            // Clears any retry signal left from the previous game in this room.
            NetworkPlayer.SetRetry(false);
        }

        if (netResign)
        {
            // A resignation that comes with less than a second left is recorded as a timeout.
            if (GetRestTime() < 1f)
            {
                onlineTimeOutResult = true;
            }
            Instance.GameEndOnline(NetworkManagerCustom.Instance.isSente ? 1 : 0, true);
        }

        if (netDisconnect != -1)
        {
            Instance.GameEndOnline(netDisconnect, true);
        }

        UpdateNetTime();
        // The greeting buttons disappear once the first move has been played.
        if (netWorkFirstMoved) greetingButtonParent.gameObject.SetActive(false);

        AutoOnlineHintCheck();
    }

    /// <summary>
    /// After the game, shows the opponent's rematch request. If this side's retry dialog is open
    /// and both sides asked for a retry, it reloads the scene.
    /// </summary>
    private void NetworkGameEndUpdate()
    {
        if (!netPlay) return;
        if (!gameEnd) return;
        if (NetworkManagerCustom.GetEnemyRetry() && !enemyPopUp.gameObject.activeSelf)
        {
            onlineRetryButtonAnimator.enabled = true;
            enemyPopUp.Initialize(false);
        }
        // A pending disconnect result blocks the reload, so a broken session is not restarted.
        if (!netPlay || !networkRetryDialog.activeSelf || netDisconnect != -1) return;
        if (NetworkManagerCustom.GetRetry())
        {
            RetryButton();
        }
    }

    /// <summary>
    /// One-time end-of-game work for online play: stats, rating, result images and server records,
    /// then the disconnect penalty and event checks. result is 0 for this player's win, 1 for a
    /// loss and 2 for a draw.
    /// </summary>
    private IEnumerator NetworkResult(int result)
    {
        if (resultEnd) yield break;
        resultEnd = true;
        netResult = result;
        // The per-game counters go up first, so every record sent below shares the same play id,
        // HostGenerateId_EnemyPlayCount_PlayIdCount.
        ++SaveData.OnlinePlayIdCount;
        ++NetworkManagerCustom.PlayIdCount;
        // A failure in densho cleanup or ranking is only logged, so the rest of the result still
        // runs.
        try
        {
            GameEndDenshoFalse();
            if (!NetworkManagerCustom.FriendMode)
            {
                //ランキング点数
                RankingManager.RankingScorePlusCheck(result == 0);
            }
            ServerSave.OnlineMatchingRateSelectLastUserId = NetworkManagerCustom.OnlineEnemyData.generate_id;
        }
        catch
        {
            Debug.LogError("エラー終了");
        }
        if (promoteDialog != null) promoteDialog.gameObject.SetActive(false);
        if (touryouDialog != null) touryouDialog.gameObject.SetActive(false);

        NetworkManagerCustom.PrevRoomName = NetworkManagerCustom.FinalRoomName;
        senteEffect.gameObject.SetActive(false);
        enemyMypage.gameObject.SetActive(false);
        timeCountText.gameObject.SetActive(false);
        GamePauseDelete();
        // The first result panel advances automatically after 4 seconds.
        onlineEffectTimer = 4f;

        networkTimerOpponentThinkingImage.gameObject.SetActive(false);

        greetingButtonParent.gameObject.SetActive(false);
        if (resultDisconnect == false) greetingButtonParentResult.gameObject.SetActive(true);
        pauseAnimationDialog.Close();

        //勝敗と同時に演出できるようにうつした
        int oldEnemyRank = NetworkManagerCustom.OnlineEnemyData.rank;

        if (!NetworkManagerCustom.FriendMode)
        {
            oldRank = SaveData.OnlineRank;
            oldRate = SaveData.OnlineRate;

            // A game this side disconnected from is stored as 3 in its own battle log instead of
            // the plain result.
            int result2 = result;
            if (myDisconnect)
            {
                result2 = 3;
            }

            //オンライン対局履歴を保存
            SaveData.OnlineBattleLog = NetworkManagerCustom.OnlineEnemyData.rank + "_" + result2;

            // Prepends this game to the opponent's log from their side: this side's win becomes 1,
            // a draw stays 2, and anything else becomes 0.
            NetworkManagerCustom.OnlineEnemyData.log_battle = SaveData.OnlineRank + "_" + (result2 == 2 ? 2 : result2 == 0 ? 1 : 0) + "," + NetworkManagerCustom.OnlineEnemyData.log_battle;

            // Rebuilds the log with its last element blanked and a comma after each element. For
            // example, "5_1,3_0,7_2" becomes "5_1,3_0,,", dropping the oldest entry.
            string[] muryouLog = NetworkManagerCustom.OnlineEnemyData.log_battle.Split(char.Parse(","));
            string reStringLog = string.Empty;
            for (int i = 0; i < muryouLog.Length; i++)
            {
                if (i == muryouLog.Length - 1)
                {
                    //一番最後の要素は無条件でnull;
                    muryouLog[i] = string.Empty;
                }
                reStringLog = reStringLog + muryouLog[i] + ",";
            }

            NetworkManagerCustom.OnlineEnemyData.log_battle = reStringLog;

            //レートの勝負後の増減

            float rateResult = 0f;
            float rate1;//発生させるレート範囲内で発生する細か差
            float rate2;//発生させるレート範囲内で発生する細か差
            float ochi;
            float age;
            // age and ochi always sum to 32 and differ by 0.08 times the rate gap. At 1500 against
            // 1600, age is 20 and ochi 12; rate1 is the larger, rate2 the smaller, both clamped to
            // 1–31.
            age = 16 + (NetworkManagerCustom.OnlineEnemyData.rate - SaveData.OnlineRate) * 0.04f;
            ochi = 16 + (SaveData.OnlineRate - NetworkManagerCustom.OnlineEnemyData.rate) * 0.04f;
            if (age >= ochi)
            {
                rate1 = age;
                rate2 = ochi;
            }
            else
            {
                rate1 = ochi;
                rate2 = age;
            }
            if (rate1 <= 1f) rate1 = 1f;
            if (rate1 >= 31f) rate1 = 31f;
            if (rate2 <= 1f) rate2 = 1f;
            if (rate2 >= 31f) rate2 = 31f;

            // A win over a lower- or equal-rated opponent gains the smaller step and an upset
            // gains the larger. A loss to a lower- or equal-rated opponent costs the larger step.
            // So at 1500 against 1600, a win gives +20 and a loss -12.
            if (result == 0)
            {
                if (SaveData.OnlineRate >= NetworkManagerCustom.OnlineEnemyData.rate)
                {
                    rateResult = rate2;
                }
                else
                {
                    rateResult = rate1;
                }
            }
            else if (result == 1)
            {
                if (SaveData.OnlineRate >= NetworkManagerCustom.OnlineEnemyData.rate)
                {
                    rateResult = rate1 * -1f;
                }
                else
                {
                    rateResult = rate2 * -1f;
                }
            }
            else
            {
                rateResult = 0f;
            }


            // Within the first RateAdjustmentNumFirst games, a win adds RateAdjustmentPoint for
            // the game count. Up to RateAdjustmentNumSecond games it adds it only if the
            // opponent's rate is at least that many points above this player's.
            int adjustRate = 0;
            if (result == 0 && SaveData.OnlineCountAll <= OnlineMaster.RateAdjustmentNumSecond)
            {
                if (SaveData.OnlineCountAll <= OnlineMaster.RateAdjustmentNumFirst)
                {
                    adjustRate = rateResult > 0f ? OnlineMaster.RateAdjustmentPoint(SaveData.OnlineCountAll) : -OnlineMaster.RateAdjustmentPoint(SaveData.OnlineCountAll);
                    if (rateResult < 0f)
                    {
                        adjustRate = adjustRate * -1;
                    }
                }
                else
                {
                    adjustRate = NetworkManagerCustom.OnlineEnemyData.rate >= SaveData.OnlineRate + OnlineMaster.RateAdjustmentPoint(SaveData.OnlineCountAll) ? rateResult > 0f ? OnlineMaster.RateAdjustmentPoint(SaveData.OnlineCountAll) : -OnlineMaster.RateAdjustmentPoint(SaveData.OnlineCountAll) : 0;
                    if (rateResult < 0f)
                    {
                        adjustRate = adjustRate * -1;
                    }

                }
            }

            // The float step is truncated by the int cast, so 12.4 gives 12. The result is clamped
            // to 0..MaxRate and the best rate updated.
            SaveData.OnlineRate = SaveData.OnlineRate + (int)rateResult + adjustRate;
            if (SaveData.OnlineRate < 0) SaveData.OnlineRate = 0;
            if (SaveData.OnlineRate >= OnlineMaster.MaxRate) SaveData.OnlineRate = OnlineMaster.MaxRate;
            if (SaveData.OnlineBestRate < SaveData.OnlineRate) SaveData.OnlineBestRate = SaveData.OnlineRate;

            oldEnemyRank = NetworkManagerCustom.OnlineEnemyData.rank;

            int adjustRate2 = 0;

            // When this side loses to an opponent still within their first games, the same bonus
            // is worked out from the opponent's count. The later-tier test compares against this
            // player's already updated rate.
            if (result == 1 && NetworkManagerCustom.OnlineEnemyData.count_all <= OnlineMaster.RateAdjustmentNumSecond)
            {
                if (NetworkManagerCustom.OnlineEnemyData.count_all <= OnlineMaster.RateAdjustmentNumFirst)
                {
                    adjustRate2 = rateResult > 0f ? OnlineMaster.RateAdjustmentPoint(NetworkManagerCustom.OnlineEnemyData.count_all) : -OnlineMaster.RateAdjustmentPoint(NetworkManagerCustom.OnlineEnemyData.count_all);
                    if (rateResult < 0f)
                    {
                        adjustRate2 = adjustRate2;
                    }
                }
                else
                {
                    adjustRate2 = SaveData.OnlineRate >= NetworkManagerCustom.OnlineEnemyData.rate + OnlineMaster.RateAdjustmentPoint(NetworkManagerCustom.OnlineEnemyData.count_all) ? rateResult > 0f ? OnlineMaster.RateAdjustmentPoint(NetworkManagerCustom.OnlineEnemyData.count_all) : -OnlineMaster.RateAdjustmentPoint(NetworkManagerCustom.OnlineEnemyData.count_all) : 0;
                    if (rateResult < 0f)
                    {
                        adjustRate2 = adjustRate2;
                    }
                }

            }

            // The opponent moves by the same truncated step in the other direction. A negative
            // adjustRate2 adds the bonus to them, and the result is clamped to 0..MaxRate.
            NetworkManagerCustom.OnlineEnemyData.rate = NetworkManagerCustom.OnlineEnemyData.rate - (int)rateResult - adjustRate2;
            if (NetworkManagerCustom.OnlineEnemyData.rate < 0) NetworkManagerCustom.OnlineEnemyData.rate = 0;
            if (NetworkManagerCustom.OnlineEnemyData.rate >= OnlineMaster.MaxRate) NetworkManagerCustom.OnlineEnemyData.rate = OnlineMaster.MaxRate;

            // Both ranks are re-derived from the new rates so the result panel shows promotions.
            OnlineMaster.Rank rank1 = MyPageData.NowRankGet();
            SaveData.OnlineRank = rank1.index;

            NetworkManagerCustom.OnlineEnemyData.rank = MyPageData.RateToRankIndex(NetworkManagerCustom.OnlineEnemyData.rate);

            SaveData.OnlineCountAll++;
            NetworkManagerCustom.OnlineEnemyData.count_all++;

            // A win extends this player's streak and ends the opponent's. A loss does the reverse,
            // and a draw ends both.
            if (result == 0)
            {

                ++SaveData.OnlineCountWin;
                ++SaveData.OnlineWinConsective;
                if (SaveData.OnlineBestWinConsective < SaveData.OnlineWinConsective) SaveData.OnlineBestWinConsective = SaveData.OnlineWinConsective;

                NetworkManagerCustom.OnlineEnemyData.win_consective = 0;
            }
            else if (result == 1)
            {
                SaveData.OnlineWinConsective = 0;
                SaveData.OnlineWinConsectiveTotleTe = 0;
                ++NetworkManagerCustom.OnlineEnemyData.count_win;

                ++NetworkManagerCustom.OnlineEnemyData.win_consective;
            }
            else
            {
                SaveData.OnlineWinConsective = 0;
                SaveData.OnlineWinConsectiveTotleTe = 0;
                NetworkManagerCustom.OnlineEnemyData.win_consective = 0;
            }

            //データの記録。
            SaveData.OnlineTotleCount++;
            SaveData.OnlineTotleTe += log.Count;
            SaveData.OnlineWinConsectiveTotleTe += log.Count;
            // maxOuteCountRecode is indexed by side, so index 0 belongs to this player when sente
            // and index 1 when gote.
            if (NetworkManagerCustom.Instance.isSente)
            {
                SaveData.OnlineTotleOute += maxOuteCountRecode[0];
                SaveData.OnlineTotleEnemyOute += maxOuteCountRecode[1];
            }
            else
            {
                SaveData.OnlineTotleOute += maxOuteCountRecode[1];
                SaveData.OnlineTotleEnemyOute += maxOuteCountRecode[0];
            }
            // 陣形録――勝った対局で出た陣形の勝ち数を増やす
            if (result == 0)
            {
                // senkeiSendData holds comma-separated "id_x" entries with a trailing comma; the
                // final empty part is skipped and ids are stored in reverse. For example,
                // "12_3,205_7," gives [205,12], and each id's saved win count rises by one.
                string[] stringAllLog = senkeiSendData.Split(',');
                if (stringAllLog.Length - 1 >= 1)
                {
                    int[] allLog = new int[stringAllLog.Length - 1];
                    for (int i = stringAllLog.Length - 1 - 1; i >= 0; i--)
                    {
                        if (string.IsNullOrEmpty(stringAllLog[i])) continue;

                        string[] subArray = stringAllLog[i].Split('_');
                        allLog[(stringAllLog.Length - 1) - 1 - i] = int.Parse(subArray[0]);
                    }

                    for (int i = 0; i < allLog.Length; i++)
                    {
                        SaveData.SenkeiWinCountSaveRecord(allLog[i], SaveData.SenkeiWinCountLoad(allLog[i]) + 1);
                        Debug.Log("SenkeiWinCount ID : " + allLog[i] + "Count : " + SaveData.SenkeiWinCountLoad(allLog[i]));
                    }
                }
            }

            //相手プレイ回数を増やす
            NetworkManagerCustom.EnemyPlayCount++;
        }



        // The result profiles are filled after the update. The enemy panel also gets the rank from
        // before the game to show its change.
        OnlineDto onlineDtoUser = new OnlineDto();
        onlineDtoUser.UserInit();
        resultProfileUser.Initialize(onlineDtoUser, -1);
        resultProfileEnemy.Initialize(NetworkManagerCustom.OnlineEnemyData, oldEnemyRank, false, true);

        if (Language.NowLanguage == Language.LANGUAGE.English)
        {
            this.resultSprite = enresultSprite;
        }
        else if (Language.NowLanguage == Language.LANGUAGE.Chinese)
        {
            this.resultSprite = cnresultSprite;
        }

        // result 0 gives the user sprite 0 and the enemy sprite 1, other results the opposite. A
        // draw (2) replaces all three with sprite 3 when maxTurnFlg is set and sprite 2 otherwise.
        resultMainImageUser.sprite = resultSprite[result == 0 ? 0 : 1];
        resultMainImageEnemy.sprite = resultSprite[result == 0 ? 1 : 0];
        resultMainImageBefore.sprite = resultSprite[result == 0 ? 0 : 1];
        if (result == 2)
        {
            if (maxTurnFlg)
            {
                resultMainImageUser.sprite = resultSprite[3];
                resultMainImageEnemy.sprite = resultSprite[3];
                resultMainImageBefore.sprite = resultSprite[3];
            }
            else
            {
                resultMainImageUser.sprite = resultSprite[2];
                resultMainImageEnemy.sprite = resultSprite[2];
                resultMainImageBefore.sprite = resultSprite[2];

            }

        }

        Online.UpdateAll();

        // Game length in seconds, clamped with the same 0 and 99999 rule as GameEnd.
        TimeSpan ts = DateTime.Now - gameStartTime;
        int time = (int)ts.TotalSeconds;
        if (time < 0)
        {
            Debug.Log(time);
            time = 0;
        }
        if (time > 99999)
        {
            Debug.Log(time);
            time = 0;
        }

        // This side reports platform 0. The opponent's platform comes from the profile string.
        int _platform = 0;

        // Sends the match summary. It uses this player's rank and rate after the update and
        // includes matching seconds and greeting count.
        OnlinePlay.SendOnlinePlay
                         (
                        NetworkManagerCustom.FinalRoomName,//room_id
                        NetworkManagerCustom.HostGenerateId + "_" + NetworkManagerCustom.EnemyPlayCount + "_" + NetworkManagerCustom.PlayIdCount,//play_id
                        SaveData.GenerateId,//generate_id1(先手)
                        NetworkManagerCustom.OnlineEnemyData.generate_id,//generate_id2(後手)
                        SaveData.OnlineRank,//rank1
                        NetworkManagerCustom.OnlineEnemyData.rank,//rank2
                        SaveData.OnlineRate,//rate1
                        NetworkManagerCustom.OnlineEnemyData.rate,//rate2
                        result,//決着
                        log.Count,//手数(log.count)
                        time,//対局時間(time)
                        (int)WaitingTime, //マッチング秒数
                        greetingCount, //あいさつ回数
                        _enemyplatform
                         );
        WaitingTime = 0;

        // Order is 0 when this player is sente, 1 otherwise, and the full kifu and densho use
        // count go with it.
        OnlineKifu.SendOnlineKifu(
            NetworkManagerCustom.FinalRoomName,
            NetworkManagerCustom.HostGenerateId + "_" + NetworkManagerCustom.EnemyPlayCount + "_" + NetworkManagerCustom.PlayIdCount,
            SaveData.GenerateId,
            NetworkManagerCustom.OnlineEnemyData.generate_id,
            NetworkManagerCustom.Instance.isSente ? 0 : 1,
            kifu: TaikyokuLogManager.KifuToString(log.ToArray()),
            rank: SaveData.OnlineRank,
            rank_enemy: NetworkManagerCustom.OnlineEnemyData.rank,
            rate: SaveData.OnlineRate,
            rate_enemy: NetworkManagerCustom.OnlineEnemyData.rate,
            result: result,
            play_count: log.Count,
            play_time: time,
            other2: _enemyplatform,
            senkei_list: senkeiSendData,
            densho_count: denshoUseCount
            );
        //陣形の送信処理

        char splitBig = '_';
        char splitSmall = ',';
        string[] senkeiData = senkeiSendData.Split(splitSmall);
        if (senkeiData.Length - 1 >= 1)
        {
            int[] senkeiArray = new int[senkeiData.Length - 1];
            // Same parsing as above, giving ids in reverse of their order in the string.
            for (int i = senkeiData.Length - 1 - 1; i >= 0; i--)
            {
                if (string.IsNullOrEmpty(senkeiData[i])) continue;

                string[] subArray = senkeiData[i].Split(splitBig);
                senkeiArray[(senkeiData.Length - 1) - 1 - i] = int.Parse(subArray[0]);
            }
            int blackIkaID1 = 0;
            int blackIkaID2 = 0;
            int blackIkaID3 = 0;
            int whiteIkaID1 = 0;
            int whiteIkaID2 = 0;
            int whiteIkaID3 = 0;
            // Walks the array back to string order and puts the first three ids below 200 in the
            // black slots and the rest in the white slots. For example, "12_3,205_7,30_9," fills
            // black 12, white 205, black 30.
            for (int i = (senkeiArray.Length - 1); i >= 0; i--)
            {
                if (senkeiArray[i] < 200)
                {
                    if (blackIkaID1 == 0)
                    {
                        blackIkaID1 = senkeiArray[i];
                    }
                    else
                    {
                        if (blackIkaID2 == 0)
                        {
                            blackIkaID2 = senkeiArray[i];
                        }
                        else
                        {
                            if (blackIkaID3 == 0)
                            {
                                blackIkaID3 = senkeiArray[i];
                            }
                        }
                    }
                }
                else
                {
                    if (whiteIkaID1 == 0)
                    {
                        whiteIkaID1 = senkeiArray[i];
                    }
                    else
                    {
                        if (whiteIkaID2 == 0)
                        {
                            whiteIkaID2 = senkeiArray[i];
                        }
                        else
                        {
                            if (whiteIkaID3 == 0)
                            {
                                whiteIkaID3 = senkeiArray[i];
                            }
                        }
                    }
                }
            }
            // 0 when both sides are isIbisha, 1 when exactly one is, 2 when neither.
            int blackNaotoku = -1;
            if (isIbisha && isIbisha_Enemy) blackNaotoku = 0;
            else if (isIbisha && !(isIbisha_Enemy)) blackNaotoku = 1;
            else if (!(isIbisha) && isIbisha_Enemy) blackNaotoku = 1;
            else if (!(isIbisha) && !(isIbisha_Enemy)) blackNaotoku = 2;

            // Sent only for games of 50 or more moves, and only from the sente side unless one of
            // the six slots holds id 43.
            if (log.Count >= 50)
            {
                if (NetworkManagerCustom.Instance.isSente || blackIkaID1 == 43 || blackIkaID2 == 43 || blackIkaID3 == 43 || whiteIkaID1 == 43 || whiteIkaID2 == 43 || whiteIkaID3 == 43)
                {
                    Senkei.SendSenkei(SaveData.GenerateId,
                                      NetworkManagerCustom.OnlineEnemyData.generate_id,
                                      SaveData.OnlineRate,
                                      NetworkManagerCustom.OnlineEnemyData.rate,
                                      NetworkManagerCustom.HostGenerateId + "_" + NetworkManagerCustom.EnemyPlayCount + "_" + NetworkManagerCustom.PlayIdCount,
                        result,
                        blackIkaID1,
                        blackIkaID2,
                        blackIkaID3,
                        whiteIkaID1,
                        whiteIkaID2,
                        whiteIkaID3,
                        isIbisha ? 0 : 1,
                        isIbisha_Enemy ? 0 : 1,
                        blackNaotoku);

                }
            }
        }

        //ここから陣形を３つのみ保存するようにするよ
        string senkeiAllSendData = string.Empty;
        // Third parse of the same data, joined without a trailing comma. "12_3,205_7," becomes
        // "205,12".
        if (senkeiData.Length - 1 >= 1)
        {
            int[] senkeiArray = new int[senkeiData.Length - 1];
            for (int i = senkeiData.Length - 1 - 1; i >= 0; i--)
            {
                if (string.IsNullOrEmpty(senkeiData[i])) continue;

                string[] subArray = senkeiData[i].Split(splitBig);
                senkeiArray[(senkeiData.Length - 1) - 1 - i] = int.Parse(subArray[0]);
            }

            for (int i = 0; i < senkeiArray.Length; i++)
            {
                if (i != 0) senkeiAllSendData += ",";
                senkeiAllSendData += senkeiArray[i];
            }

            int senkeiWinner = 0;
            // The opening data sent belongs to this player, so only a win marks it as the
            // winner's.
            if (result == 0) senkeiWinner = 1;//WIN: the openings sent are this player's own
            else senkeiWinner = 0;//LOSE or DRAW

            SenkeiRate.SendSenkeiRate(senkeiAllSendData, senkeiWinner);
        }

        //オンラインタグ
        tagPlayId = NetworkManagerCustom.HostGenerateId + "_" + NetworkManagerCustom.EnemyPlayCount + "_" + NetworkManagerCustom.PlayIdCount;
        tagPlatform = _platform;
        tagPlayOrder = NetworkManagerCustom.Instance.isSente ? 0 : 1;

        OnlineRecord.SendOnlineRecord(NetworkManagerCustom.HostGenerateId + "_" + NetworkManagerCustom.EnemyPlayCount + "_" + NetworkManagerCustom.PlayIdCount,//play_id
                                      SaveData.GenerateId,//generate_id(1p)
                                      NetworkManagerCustom.OnlineEnemyData.generate_id,//generate_id(2p)
                                      SaveData.UserName,//_name(1p)
                                      NetworkManagerCustom.OnlineEnemyData.name,//_name(2p)
                                      NetworkManagerCustom.Instance.isSente ? 0 : 1,//1or2
                                      TaikyokuLogManager.KifuToString(log.ToArray()),//kifu
                                      SaveData.OnlineRank,//_rank(1p)
                                      NetworkManagerCustom.OnlineEnemyData.rank,//_rank(2p)
                                      result,//結果
                                      log.Count,//_turn
                                      time,//time 
                                       senkeiAllSendData,
                                      NetworkManagerCustom.OnlineUserData.icon,
                                      NetworkManagerCustom.OnlineEnemyData.icon,
                                      _platform,
                                      _enemyplatform,
                                      success
                                      : (OnlineRecordJson recordJson) =>
                                      {
                                          // The tag button can only appear after the record has
                                          // been stored on the server.
                                          OnlineTagButtonCheck();
                                      });

        //ネット対戦　切断対策
        if (NetworkManagerCustom.FriendMode == false)
        {
            // A game this side dropped raises a warning, and at eight or more current disconnects
            // a penalty is applied first.
            if (myDisconnect)
            {
                if (SaveData.OnlineDisconnectCountNow >= 8)
                {
                    DisconnectWarning.PenaltySet();
                }
                disconnectWarning.DialogSet();
            }
            // Waits a second before judging the check-count events. Any exception there is
            // ignored, so the result flow is unaffected.
            yield return new WaitForSeconds(1.0f);
            try
            {
                if (onlineEnemyOuteCount != 0)
                {
                    userEventGameJudge.EventJudge(result == 0 ? true : false, 6, 1, onlineEnemyOuteCount);
                }
                if (onlineMyOuteCount != 0)
                {
                    userEventGameJudge.EventJudge(result == 0 ? true : false, 6, 2, onlineMyOuteCount);
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Moves through the result panels, either from the button or from NetworkUpdate's 4-second
    /// timer. Friend mode skips the rank page and goes straight to the final panel.
    /// </summary>
    public void GameEndNextButton()
    {
        // After the final panel, further calls do nothing.
        if (onlineEffectCount > 1) return;

        if (NetworkManagerCustom.FriendMode)
        {
            ++onlineEffectCount;
            resultMyPage.gameObject.SetActive(false);
            resultOnline.gameObject.SetActive(true);
            onlineAllEffectEnd = true;
            gameEndBeforeDialog.gameObject.SetActive(false);
            return;
        }


        // Step 0 shows the rank page with the pre-game rank and rate; step 1 swaps it for the
        // online result and marks the effects finished.
        if (onlineEffectCount == 0)
        {
            ++onlineEffectCount;
            gameEndBeforeDialog.gameObject.SetActive(false);
            resultMyPage.gameObject.SetActive(true);
            resultMyPage.Initialize(oldRank, oldRate);
        }
        else if (onlineEffectCount == 1)
        {
            ++onlineEffectCount;
            resultMyPage.gameObject.SetActive(false);
            resultOnline.gameObject.SetActive(true);
            onlineAllEffectEnd = true;
        }

        // Each step restarts the 4-second automatic advance.
        onlineEffectTimer = 4f;
    }

    /// <summary>
    /// Shows a greeting the opponent sent, in the game bubble during play or the result bubble
    /// after it. It also keeps the result greeting buttons hidden while resultDialogUp is 1.
    /// </summary>
    private void GreetingCheck()
    {
        if (!startAnimationEnd) { return; }

        if (enemyGreetingNumber != -1)
        {
            // An index outside the three known greetings is replaced with 0 during play and 1
            // after the game, so the lookup cannot go out of range.
            if (enemyGreetingNumber >= greetingStringArray.Length)
            {
                if (!gameEnd) enemyGreetingNumber = 0;
                else enemyGreetingNumber = 1;
            }

            if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
            {
                FontManager.Incetanse.ChinieseSet(ref enemyGreetingText);
                FontManager.Incetanse.ChinieseSet(ref enemyGreetingGameText);
            }

            if (gameEnd)
            {
                enemyGreetingText.text = greetingStringArray[enemyGreetingNumber];
                enemyGreetingText.transform.parent.parent.gameObject.SetActive(true);
            }
            else
            {
                enemyGreetingGameText.text = greetingStringArray[enemyGreetingNumber];
                enemyGreetingGameText.transform.parent.parent.gameObject.SetActive(true);
            }
            enemyGreetingNumber = -1;
        }

        if (gameEnd)
        {
            if (resultDialogUp == 1)
            {
                greetingButtonParentResult.gameObject.SetActive(false);
            }
            else
            {
                if (resultDisconnect == false) greetingButtonParentResult.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sends a greeting index to the peer and shows it locally. greetingNumber must be 0 to 2 and
    /// the buttons hide after one use.
    /// </summary>
    public void GreetingButton(int greetingNumber)
    {
        greetingCount++;
        NetworkPlayer.SetGreeting(greetingNumber);

        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref userGreetingText);
        }

        userGreetingText.text = greetingStringArray[greetingNumber];
        userGreetingText.transform.parent.parent.gameObject.SetActive(true);
        greetingButtonParent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Captures rank and rate when started. Because it starts before NetworkResult, these are the
    /// values from before the game, which the page shows after 1.5 seconds for 4 seconds.
    /// </summary>
    private IEnumerator DisconnectForceUpGradeEffect()
    {
        int oRank = SaveData.OnlineRank;
        int oRate = SaveData.OnlineRate;

        yield return new WaitForSeconds(1.5f);
        resultMyPageDiscconect.gameObject.SetActive(true);
        resultMyPageDiscconect.Initialize(oRank, oRate);

        yield return new WaitForSeconds(4f);
        resultMyPageDiscconect.gameObject.SetActive(false);
    }

    public void EnemyMypageOpenButton()
    {
        // Shows the opponent's profile, and only in online play.
        if (!netPlay) return;
        enemyMypage.Initialize(NetworkManagerCustom.OnlineEnemyData, -1);
        enemyMypage.gameObject.SetActive(true);
    }

    /// <summary>
    /// Counts down the pre-start wait in unscaled time, so it still runs if timeScale is zero. On
    /// expiry it tells the peer it lost, takes the win, removes the ready filter and stops.
    /// </summary>
    private void BeforeTimeOut()
    {
        if (!beforeTimeOutEnd && !resultEnd)
        {
            beforeTimeOutTimer -= Time.unscaledDeltaTime;
            if (beforeTimeOutTimer < 0f)
            {
                NetworkPlayer.SetEnemyForceResult(1);
                NetworkManagerCustom.Instance.DisconnectResult(true);
                networkReadyFilter.gameObject.SetActive(false);
                beforeTimeOutEnd = true;
                Debug.Log("開始前タイムアウト勝ち");
            }
        }

    }
    #endregion

    #region ネット中の考慮時間けんりょく
    /// <summary>
    /// Starts a turn timer. Think time for the finished turn is recorded first, then the gauge, the
    /// opponent-thinking mark and the deadline are set from GetRankRangeTime.
    /// </summary>
    public void InitNetTime()
    {
        ThinkTimeRecode();
        bool flag = (gameProgram.gameSengo == 0) == NetworkManagerCustom.Instance.isSente;
        networkTimerGaugeImage.sprite = flag ? networkTimerGaugeSprite[0] : networkTimerGaugeSprite[1];
        networkTimerOpponentThinkingImage.gameObject.SetActive(!flag);

        limitTimeHandi = GetRankRangeTime();
        // The opponent's turn gets 0.5 extra seconds. With a 30-second limit the deadline is
        // now+30 on this player's turn and now+30.5 otherwise.
        netPlayFinishTime = Time.realtimeSinceStartup + limitTimeHandi + (flag ? 0f : 0.5f);
        timerAnimating = false;
        senteEffect.gameObject.SetActive(false);
        autoOnlineHintTurnEnd = false;
    }

    /// <summary>
    /// Per-frame turn clock. It waits for the versus panel to close and for the opponent's rank,
    /// then checks for timeouts and updates the gauge and countdown.
    /// </summary>
    void UpdateNetTime()
    {

        //タイム処理を追記したよ！
        if (onlineVsProfileEnemy.transform.parent.gameObject.activeSelf) return;
        // The first frame after the versus panel sends this player's rank to the peer and opens
        // the greeting buttons.
        if (!startAnimationEnd)
        {
            NetworkPlayer.SetEnemyRank(SaveData.OnlineRank);
            startAnimationEnd = true;
            greetingButtonParent.gameObject.SetActive(true);
            greetingOpenButton.gameObject.SetActive(true);
        }
        // The rank exchange doubles as a liveness check: until it arrives, the pre-start timeout
        // runs.
        if (NetworkManagerCustom.GetEnemyRank() == -1)
        {
            BeforeTimeOut();
            return;
        }

        if (!resultEnd)
        {
            // The peer declared a forced result against this side, so the game ends as a loss.
            if (NetworkManagerCustom.GetEnemyForceResult() == 1)
            {
                NetworkManagerCustom.Instance.DisconnectResult(false);
            }
        }


        if (!initNetworkTime)
        {
            initNetworkTime = true;
            this.InitNetTime();
            networkTimerGaugeImage.transform.parent.gameObject.SetActive(netPlay);
            if (NetworkManagerCustom.Instance.isSente)
            {
                senteEffect.gameObject.SetActive(true);
            }
        }

        if (timerAnimating) return;

        float restTime = GetRestTime();

        // On this player's turn, reaching zero resigns at once. On the opponent's turn there is a
        // 0.8-second grace; then the game ends in this player's favour and the peer is told,
        // unless the network is paused, in which case it ends through DisconnectResult(false).
        if (restTime <= 0.0f)
        {
            if (IsNetworkMyTurn)
            {
                onlineTimeOutResult = true;
                Resignation();
            }
            else if (restTime <= -0.8f)
            {
                if (!NetworkManagerCustom.Instance.networkPauseFlg)
                {
                    onlineTimeOutResult = true;
                    this.GameEnd(NetworkManagerCustom.Instance.isSente ? 1 : 0, true);
                    NetworkPlayer.SetEnemyForceResult(1);
                }
                else
                {
                    onlineTimeOutResult = true;
                    NetworkManagerCustom.Instance.DisconnectResult(false);
                }
            }
        }

        // Gauge fill is remaining over full time, so 12 seconds left of 30 shows 0.4.
        networkTimerGaugeImage.fillAmount = restTime / limitTimeHandi;

        // An extension from the peer moves the deadline and resets the full time to what is now
        // left, so the gauge refills to 1.
        if (enemyIncreaseTime != -1)
        {
            netPlayFinishTime += enemyIncreaseTime;
            limitTimeHandi = GetRestTime();
            enemyIncreaseTime = -1;
        }

        if (!resultEnd)
        {
            if (restTime <= 5f)
            {
                // The countdown shows the next whole second: 4.2 seconds reads 5 and 0.3 reads 1.
                int timeCount = (int)restTime + 1;
                timeCountText.text = timeCount.ToString();
                timeCountText.gameObject.SetActive(true);
            }
            else
            {
                timeCountText.gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Rounds up, so any positive fraction still counts as one second.
    /// </summary>
    private int GetRestTimeInt()
    {
        return Mathf.CeilToInt(GetRestTime());
    }

    /// <summary>
    /// Goes negative after the deadline, which the grace check in UpdateNetTime relies on.
    /// </summary>
    public float GetRestTime()
    {
        return netPlayFinishTime - Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 自分の時間<相手の時間=相手増加　ってことでいいのかな
    /// 自分が相手より上なら減少分を増加するってことか
    /// </summary>
    /// <returns></returns>
    public float GetRankRangeTime()
    {
        // Turn length from the rank difference. The side with the higher rank index gets handi.up
        // on its turn and the other side handi.down; with equal ranks this player's turns use down
        // and the opponent's use up.
        float time = 30f;

        bool isMyTurn = (gameProgram.gameSengo == 0) == NetworkManagerCustom.Instance.isSente;

        // Refreshes the stored opponent rank from the peer's latest report before comparing.
        if (NetworkManagerCustom.GetEnemyRank() != -1)
        {
            NetworkManagerCustom.OnlineEnemyData.rank = NetworkManagerCustom.GetEnemyRank();
        }

        int userRank = SaveData.OnlineRank;
        int enemyRank = NetworkManagerCustom.OnlineEnemyData.rank;
        int rankRange = Mathf.Abs(userRank - enemyRank);
        OnlineMaster.HandicapTime handi = MyPageData.HandicapTimeGet(rankRange);
        if (isMyTurn)
        {
            if (userRank > enemyRank)
            {
                time = handi.up;
            }
            else
            {
                time = handi.down;
            }
        }
        else
        {
            if (userRank > enemyRank)
            {
                time = handi.down;
            }
            else
            {
                time = handi.up;
            }
        }

        return time;
    }

    /// <summary>
    /// Adds 30 seconds to this player's own deadline only, resets the gauge to full and tells the
    /// peer the amount.
    /// </summary>
    public void IncreaseTimeButton()
    {
        if (IsNetworkMyTurn)
        {
            int autiIncTime = 30;

            netPlayFinishTime += autiIncTime;
            limitTimeHandi = GetRestTime();
            NetworkPlayer.SetIncreaseTime(autiIncTime);
        }
    }
    #endregion

    #region オンラインヒント
    /// <summary>
    /// The manual and automatic online hint buttons exist only in online play.
    /// </summary>
    private void OnlineHintInitialize()
    {
        onlineHintButton.gameObject.SetActive(netPlay);
        autoOnlineHintButton.gameObject.SetActive(netPlay);
    }

    public void OnlineHintButton()
    {
        OnlineHint();
    }

    private void OnlineHint()
    {
        OnShowHintOnline(null);
    }

    public void AutoOnlineHintButton()
    {
        autoOnlineHint = !autoOnlineHint;
    }

    /// <summary>
    /// Updates the auto-hint label every frame. When auto hint is on, it asks for one hint per own
    /// turn, skips while the evaluation is running, and plays the returned move with Move.
    /// </summary>
    private void AutoOnlineHintCheck()
    {
        if (autoOnlineHintText)
        {
            autoOnlineHintText.text = (autoOnlineHint ? "オート棋神 ON" : "オート棋神 OFF");
        }

        if (!autoOnlineHint) return;

        if (IsNetworkMyTurn && !autoOnlineHintTurnEnd && !situationUsing)
        {
            Debug.Log("オンラインヒント思考開始:" + log.Count);
            autoOnlineHintTurnEnd = true;
            OnShowHintOnline((hintTe) =>
            {
                Move(hintTe);
            });
        }

    }
    #endregion

    #region 電将
    public bool DenshoUsing
    {
        get { return denshoUsing; }
    }

    private void DenshoInit()
    {
        headDensho.SetActive(netPlay);
        denshoRotation.gameObject.SetActive(netPlay);
    }

    /// <summary>
    /// Opens the densho dialog only if every check passes: no evaluation running, the move number
    /// reached, the position within the limit, enough time left, and this player's turn.
    /// </summary>
    public void DenshoDialogOpenButton()
    {
        if (situationUsing)
        {
            Debug.Log("形勢評価中");
            return;
        }

        // Moves are counted from 1. With DenshoEnableTurn 10, useTurn is 11, so at log.Count 9
        // (move 10) the message is shown instead.
        int useTurn = ServerSave.DenshoEnableTurn + 1;
        int nowMove = log.Count + 1;
        if (nowMove < useTurn)
        {
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                DenshoMessageSet("電将は" + useTurn + "手目から使用可能です");
            }
            else if (Language.NowLanguage == Language.LANGUAGE.Chinese)
            {
                DenshoMessageSet("電将可以从第" + useTurn + "步起使用。");
            }
            else
            {
                DenshoMessageSet("Densho can be used from the " + useTurn + " th move.");
            }
            return;
        }
        // Sente is refused when nowSituation is below -6000, gote when it is above 6000.
        if ((NetworkManagerCustom.Instance.isSente && nowSituation < -DenshoSituationLimit) ||
            (!NetworkManagerCustom.Instance.isSente && DenshoSituationLimit < nowSituation))
        {
            DenshoMessageSet(Localization.GetText("509"));
            return;
        }
        if (DenshoTimeLimit > GetRestTime())
        {
            DenshoMessageSet(Localization.GetText("510"));
            return;
        }

        if (IsNetworkMyTurn)
        {
            denshoUseDialog.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// With densho in stock it is used; with none the shop opens.
    /// </summary>
    public void DenshoUseButton()
    {
        if (SaveData.Densho > 0)
        {
            DenshoUseConfirm();
        }
        else
        {
            denshoShopManager.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Starts a five-turn densho. The first mark is shown after the start effect finishes, in
    /// StartEffectAnim.
    /// </summary>
    public void DenshoUseConfirm()
    {
        denshoUsing = true;
        denshoRestCount = 5;
        ++denshoUseCount;
        denshoUseDialog.gameObject.SetActive(false);

        if (SaveData.Densho > 0)
        {
            --SaveData.Densho;
        }
        StartCoroutine(StartEffectAnim());
        denshoRotation.On();

        // Online use is logged to the game history with the same play id as the result records.
        if (netPlay)
        {
            // 思考時間計測 -- ひどい挙動により、このタイミングで計測する。他の処理にかかった時間と思考時間を分ける必用が無い
            TimeSpan ts = DateTime.Now - gameStartTime;
            int time = (int)ts.TotalSeconds;
            if (time < 0)
            {
                Debug.Log(time);
                time = 0;
            }
            if (time > 99999)
            {
                Debug.Log(time);
                time = 0;
            }

            JALNEDOR.GameHistory.InsertDenshoUseHistory(
                NetworkManagerCustom.FinalRoomName,//room_id
                NetworkManagerCustom.HostGenerateId + "_" + NetworkManagerCustom.EnemyPlayCount + "_" + NetworkManagerCustom.PlayIdCount,//play_id
                SaveData. GenerateId,//generate_id1(先手)
                NetworkManagerCustom.OnlineEnemyData.generate_id,//generate_id2(後手) 
                1,
                1,
                SaveData.OnlineRank,
                SaveData.OnlineRate,
                log.Count,
                time
                );
        }

        // Any earlier sound coroutine is stopped, so the two effect sounds do not overlap.
        if (denshoSeCoroutine != null)
        {
            StopCoroutine(denshoSeCoroutine);
        }
        denshoSeCoroutine = StartCoroutine(DenshoSECoroutine());
    }

    /// <summary>
    /// Needs a hint AI for the side to move; without one no mark is shown.
    /// </summary>
    public void OnShowDensho()
    {
        int currentTurn = gameProgram.gameSengo;
        if (hintAI[currentTurn] == null)
        {
            Debug.Log("ヒントAIがいない");
            return;
        }
        showDenshoCoroutine = StartCoroutine(ShowDensho());
    }

    /// <summary>
    /// Asks the hint AI for the best move and marks it on the board, or passes it to hintAction. It
    /// gives up if the turn changes while thinking or the side to move is not human.
    /// </summary>
    IEnumerator ShowDensho()
    {
        while (situationUsing)
        {
            Debug.Log("形勢評価中なので待つ");
            yield return null;
        }
        int currentNumMoves = GetFullGameTurn();
        int currentTurn = gameProgram.gameSengo;
        if (playerTypes[currentTurn] != PlayerType.Player)
        {
            yield break;
        }

        // ターン開始時の思考のエンド待ち
        while (hintAI[currentNumMoves % 2].IsThinking())
        {
            if (GetFullGameTurn() != currentNumMoves)
            {
                yield break;
            }
            yield return null;
        }

        // 思考開始
        hintAI[currentTurn].Think(gameProgram.kyokumen);
        yield return null;

        // 思考終了待ち
        while ((hintAI[currentTurn]).IsThinking())
        {
            yield return null;
        }
        yield return null;

        // Thinking can outlast the turn, and a move for an old position must not be shown.
        if (GetFullGameTurn() != currentNumMoves)
        {
            print("ヒント思考中にターンをまたいだ");
            yield break;
        }

        GameProgram.Te te = (hintAI[currentTurn]).GetBestMove();

        // Move list buffer of 600 entries filled by MakeMoves before the suggested move is
        // printed.
        GameProgram.Te[] teArray = new GameProgram.Te[600];
        int teArrayNum = 0;
        gameProgram.kyokumen.MakeMoves(gameProgram.gameSengo, ref teArrayNum, ref teArray);
        string printString = te.Print(gameProgram.gameSengo == 0 ? 1 : 0, gameProgram.kyokumen, teArray, teArrayNum);

        // The move is printed as the engine gives it, then turned for gote's marks as in GameMoveController.
        bool reverse = false;
        // When gote is to move in a game with a CPU side, the move is reversed, and its squares
        // are reversed again for the marks.
        if (gameProgram.gameSengo == 1)
        {
            if (playerTypes[0] != PlayerType.Player || playerTypes[1] != PlayerType.Player)
            {
                te.Reverse();
                reverse = true;
            }
        }
        // A koma of 0 means the AI returned no move, so nothing is marked.
        if (te.koma == 0)
        {
            Debug.Log("受け無");
        }
        else
        {
            DenshoMarkReset();
            GameProgram.Pos posMy = te._from;
            GameProgram.Pos posEnemy = te._to;
            if (reverse)
            {
                posMy = KyokumenUtil.ReversePos(posMy);
                posEnemy = KyokumenUtil.ReversePos(posEnemy);
            }
            // With a hintAction waiting, the move goes to that callback instead of the densho
            // marks.
            if(hintAction == null)
            {
                te = DenshoCapureTeResearch(te);
                DenshoMarkSet(posMy, posEnemy, te);
                nowPromoteTe = te.promote;
                nowDenshoTe = te;
            }
        }

        if (hintAction != null)
        {
            hintAction(te);
            hintAction = null;
        }
    }

    /// <summary>
    /// At each turn start while densho is active, a new suggestion is requested.
    /// </summary>
    public void DenshoTurnStartCheck()
    {
        if (!netPlay) return;

        if (denshoUsing)
        {
            OnShowDensho();
        }
    }

    /// <summary>
    /// Each call while active clears the marks and uses one of the remaining turns. At zero, densho
    /// ends and its background and rotation close.
    /// </summary>
    public void DenshoTurnEndCheck()
    {
        if (!netPlay) return;

        if (denshoUsing)
        {
            DenshoMarkReset();
            if(denshoRestCount > 0)
            {
                --denshoRestCount;
            }

            if(denshoRestCount <= 0)
            {
                denshoUsing = false;
                denUseingBG.Close();
                denshoRotation.Off();
            }
        }
    }

    /// <summary>
    /// Per-frame densho UI. It shows turns left while active, or the stock with a guard off this
    /// player's turn, and hides everything while the off effect plays.
    /// </summary>
    private void DenshoButtonCheck()
    {
        if (!netPlay) return;

        if (denshoUsing)
        {
            denshoButtonHaveNumText.transform.parent.gameObject.SetActive(false);
            denshoButtonRestNumText.transform.parent.gameObject.SetActive(true);
            // The turns-left label ends in "moves" in English and 手 otherwise, for example "3手".
            denshoButtonRestNumText.text = denshoRestCount.ToString() + (Language.NowLanguage == Language.LANGUAGE.English ? "moves" : "手").ToString();
        }
        else
        {
            denshoButtonHaveNumText.transform.parent.gameObject.SetActive(true);
            denshoButtonRestNumText.transform.parent.gameObject.SetActive(false);
            denshoButtonHaveNumText.text = "x" + SaveData.Densho;
            denshoButtonGuard.gameObject.SetActive(!IsNetworkMyTurn);
        }

        if (DenshoTimeLimit > GetRestTime())
        {
            denshoDialogNotUseButton.gameObject.SetActive(true);
        }
        else
        {
            denshoDialogNotUseButton.gameObject.SetActive(false);
        }

        if (denshoOffEffect.activeSelf)
        {
            denshoButtonHaveNumText.transform.parent.gameObject.SetActive(false);
            denshoButtonRestNumText.transform.parent.gameObject.SetActive(false);
            denshoDialogNotUseButton.gameObject.SetActive(false);
            denshoButtonGuard.gameObject.SetActive(false);
        }

        // If any back filter is active, the light takes the first colour and the densho image
        // replaces the rotation object.
        bool backFilterFlg = false;
        foreach (GameObject obj in backFilter)
        {
            if (obj.activeSelf)
            {
                backFilterFlg = true;
                break;
            }
        }
        if (backFilterFlg)
        {
            dirLight.color = dirLightColor[0];
        }
        else
        {
            dirLight.color = dirLightColor[1];
        }
        denshoImage.SetActive(backFilterFlg);
        denshoRotation.gameObject.SetActive(!backFilterFlg);
    }

    /// <summary>
    /// Cleans up densho at game end and refunds one if this game's use was not consumed (five turns
    /// left), or if any turns were left when the opponent dropped or the game was lost. For
    /// example, a loss with 3 left is refunded.
    /// </summary>
    private void GameEndDenshoFalse()
    {
        if (denshoUseCount >= 1)
        {
            if (denshoRestCount >= 5 ||
                (enemyDisconnect && denshoRestCount >= 1) ||
                (netResult == 1 && denshoRestCount >= 1))
            {
                DenshoReturn();
            }
        }
        denshoShopManager.gameObject.SetActive(false);
        denshoUseDialog.gameObject.SetActive(false);
        denUseingBG.gameObject.SetActive(false);
    }

    /// <summary>
    /// Turning the parent off and on again restarts its activation, so a repeated message shows
    /// again.
    /// </summary>
    private void DenshoMessageSet(string message)
    {
        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref denshoMessageText);
        }

        denshoMessageText.text = message;
        denshoMessageText.transform.parent.gameObject.SetActive(false);
        denshoMessageText.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns one densho to stock and logs the return in the game history with the same play id.
    /// </summary>
    private void DenshoReturn()
    {
        int num = 1;
        SaveData.Densho += num;

        TimeSpan ts = DateTime.Now - gameStartTime;
        int time = (int)ts.TotalSeconds;
        if (time < 0)
        {
            Debug.Log(time);
            time = 0;
        }
        if (time > 99999)
        {
            Debug.Log(time);
            time = 0;
        }

        JALNEDOR.GameHistory.InsertDenshoUseHistory(
            NetworkManagerCustom.FinalRoomName,//room_id
            NetworkManagerCustom.HostGenerateId + "_" + NetworkManagerCustom.EnemyPlayCount + "_" + NetworkManagerCustom.PlayIdCount,//play_id
            SaveData.GenerateId,//generate_id1(先手)
            NetworkManagerCustom.OnlineEnemyData.generate_id,//generate_id2(後手) 
            2,
            num,
            SaveData.OnlineRank,
            SaveData.OnlineRate,
            log.Count,
            time
            );

        DenshoMessageSet(Localization.GetText("511"));
    }

    /// <summary>
    /// Plays the use animation on a clone of the effect template, waits one frame so the animator
    /// starts, then waits for the animation to end. It destroys the clone and shows the first mark
    /// and background.
    /// </summary>
    IEnumerator StartEffectAnim()
    {
        DenshoEffect instance = Instantiate(denshoEffect);
        instance.gameObject.transform.position = denshoEffect.gameObject.transform.position;
        instance.gameObject.transform.localScale = denshoEffect.gameObject.transform.localScale;
        string animHash = "Denshou_UseAnimation";
        int hashGet = Animator.StringToHash(animHash);
        instance.gameObject.SetActive(true);
        instance.animator.Play(hashGet);
        yield return null;
        yield return new WaitForAnimation(instance.animator, 0);
        Destroy(instance.gameObject);
        OnShowDensho();
        denUseingBG.gameObject.SetActive(true);
    }

    /// <summary>
    /// After the base selection, shows the promote or no-promote hint effect when the selected
    /// square is the origin of the marked densho move.
    /// </summary>
    public override void SelectNode(PanelNode p, bool onlineEnemySelect = false)
    {
        base.SelectNode(p, onlineEnemySelect);
        promoteDialogYesEf.SetActive(false);
        promoteDialogNoEf.SetActive(false);
        if (selectNode != null)
        {
            if (denshoUsing)
            {
                if (nowDenshoTe._from.dan == selectNode.dan && nowDenshoTe._from.suji == selectNode.suji)
                {
                    if (nowPromoteTe)
                    {
                        promoteDialogYesEf.SetActive(true);
                    }
                    else
                    {
                        promoteDialogNoEf.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays two sound effects one second apart, skipping each if no SoundManager exists.
    /// </summary>
    private IEnumerator DenshoSECoroutine()
    {
        yield return new WaitForSeconds(0.0f);
        if (SoundManager.instance)
        {
            SoundManager.instance.CallSE(4);
        }
        yield return new WaitForSeconds(1.0f);
        if (SoundManager.instance)
        {
            SoundManager.instance.CallSE(5);
        }
    }

    public void DebugDenshouOff()
    {
        denUseingBG.Close();
        denshoRotation.Off();
    }

    #endregion

    /// <summary>
    /// Adds this player's used seconds to the total when the side now to move is the opponent, only
    /// if time was left. For example, a 30-second limit with 18 left adds 12.
    /// </summary>
    void ThinkTimeRecode()
    {
        bool flag = gameProgram.gameSengo == 0 ? true : false;
        if (NetworkManagerCustom.Instance.isSente != flag)
        {//後手番
            float restTime = GetRestTime();
            if (restTime > 0f)
            {
                SaveData.OnlineTotleThinkTime += limitTimeHandi - GetRestTime();
            }
        }
    }
    #region it‚Ô‚è
    private static readonly char arraySplit = char.Parse("_");
    private static readonly char dataSplit = char.Parse(",");
    private static readonly string DateFormat = "yyyy/MM/dd HH:mm:ss";
    #endregion

    /// <summary>
    /// Reports the mismatch with code 3 and ends the match through DisconnectResult(true).
    /// </summary>
    void EnemyGenerateIdDifferent(string message)
    {
        DoubleErrorSend2(message, 3);
        NetworkManagerCustom.Instance.DisconnectResult(true);
    }

    /// <summary>
    /// Same handling as a generate-id mismatch, used for a room id that differs.
    /// </summary>
    void EnemyRoomIdDifferent(string message)
    {
        DoubleErrorSend2(message, 3);
        NetworkManagerCustom.Instance.DisconnectResult(true);
    }

    /// <summary>
    /// The tag button is offered only when the server enables it and the game lasted more than five
    /// moves.
    /// </summary>
    void OnlineTagButtonCheck()
    {
        if (!ServerSave.IsOnlineTagUse) return;
        if (log.Count <= 5) return;
        onlineTagButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Leaves the session and loads this game's saved record by tag fields, then opens it in the
    /// online review scene. An empty reply or a failure just hides the loading indicator.
    /// </summary>
    public void OnlineTagButton()
    {
        ResultDisconnectButton();
        MainManager.Instance.loadingObject.SetActive(true);
        OnlineRecord.GetOnlineRecordPlayIDOnlyList(
            play_id: tagPlayId,
            platform: tagPlatform,
            play_order: tagPlayOrder,
            success: (OnlineRecordJson json) =>
            {
                if (json.onlineRecordList == null || json.onlineRecordList.Count == 0)
                {
                    MainManager.Instance.loadingObject.SetActive(false);
                    return;
                }

                OnlineRecordDto data = json.onlineRecordList[0];
                OnlineKansouGameController.kifuData = new KifuData()
                {
                    kifu = TaikyokuLogManager.StringToKifu(data.kifu),
                    order = data.play_order,
                    level = data.rank_enemy,
                    result = data.result,
                    time = data.play_time,
                    unique = 0,
                    insertDataTtime = data.insert_datetime,
                    player1Name = data.name,
                    player2Name = data.name_enemy,
                    player1level = data.rank,
                    player2level = data.rank_enemy
                };
                OnlineKansouGameController.kifuStartTurn = 0;
                OnlineKansouGameController.OnlineRecordDto = data;
                if (OnlineKansouGameController.kifuData != null)
                {
                    // Drops the most recent entry from the opened-record history before switching
                    // scenes.
                    if (OnlineRecordManager.opendRireki != null && OnlineRecordManager.opendRireki.Count >= 1)
                    {
                        int removeI = OnlineRecordManager.opendRireki.Count - 1;
                        OnlineRecordManager.opendRireki.RemoveAt(removeI);
                    }
                    OnlineKansouGameController.TagReturnTitle = true;
                    SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.OnlineKansouGame.ToString());
                }
                MainManager.Instance.loadingObject.SetActive(false);
            },
            () =>
            {
                MainManager.Instance.loadingObject.SetActive(false);
            });
    }
}
