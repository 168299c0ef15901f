/*
 * Replays a stored shogi game record one move at a time on a private GameProgram, then lets the
 * user continue playing from the shown position against a CPU or a second player. In replay mode
 * NextTurn and BackTurn drive Move/MoveFinish and BackTurning/TurnBackFinish, which keep
 * kifuPlayTurn equal to kifuPlayLog.Count once each move completes. SkipToTurn repeats those steps
 * with animation and redraws switched off. KansouRestart copies the replay board, hands and side
 * to move into the base game program and sets playMode, after which the overrides defer to the
 * base controller. The static kifuData, kifuStartTurn and gameSituationLog carry the record across
 * scene reloads, and GameEnd joins replayed and newly played moves into one saved record; KifuData
 * holds a record's fields and KifuCheck replays a move list to find the first illegal move.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using JALNEDOR;
using Debug = UnityEngine.Debug;

/// <summary>
/// 棋譜再生コントローラー
/// </summary>
public class KansouGameController : GameMoveController
{
    /// <summary>
    /// kifuPlayContents holds the replay UI and restartContents the play UI; KansouRestart hides
    /// the first and shows the second when it switches to play mode.
    /// </summary>
    [Header("----- KifuPlay -----")]
    [SerializeField]
    GameObject kifuPlayContents;
    [SerializeField]
    GameObject restartContents;
    [SerializeField]
    GameObject kifuPlayEndDialog;
    [SerializeField]
    GameObject taikyokuStartButton;
    [SerializeField]
    GameObject taikyokuStartButtonFilter;
    [SerializeField]
    GameObject userKifuSaveButton;
    [SerializeField]
    GameObject userKifuSaveButtonFilter;
    /// <summary>
    /// Start attaches a long-press listener to each button in these arrays; back buttons call
    /// BackTurn and next buttons call NextTurn.
    /// </summary>
    [SerializeField]
    ButtonExtention[] backTurnButton;
    [SerializeField]
    ButtonExtention[] nextTurnButton;
    [SerializeField]
    Toggle animationToggle;
    [SerializeField]
    Text kifuPlayTurnText;
    [SerializeField]
    InputField skipTurnField;

    //データをここでもたせる
    public static KifuData kifuData;
    public static int id;

    //局面情報記憶用配列
    public static int[] gameSituationLog;

    /// <summary>
    /// Number of record moves currently applied to kifuPlayGameProgram; MoveFinish raises it and
    /// TurnBackFinish lowers it, so it stays between 0 and kifuData.kifu.Count.
    /// </summary>
    int kifuPlayTurn;
    /// <summary>
    /// Static so it survives a scene reload: ReturnKifuPlayMode stores the current turn here, Retry
    /// clears it, and Start skips to it when it is above 0.
    /// </summary>
    public static int kifuStartTurn;
    /// <summary>
    /// Assigned in Start; it refreshes the turn counter, evaluation text and graphs after a move,
    /// and returns at once while skipMode is set.
    /// </summary>
    System.Action turnEndAction;   //ターン終了時実行関数
    // 棋譜再生用のゲーム進行クラス、局面などを保持
    GameProgram kifuPlayGameProgram;
    /// <summary>
    /// Switching this object off and on again restarts its Animator from its default state;
    /// MoveFinish, BackTurnMoveFinishAction and SkipToTurn do this after each step.
    /// </summary>
    [SerializeField] private Animator underButtonAnimator;

    /// <summary>
    /// True only inside SkipToTurn. While it is set, MoveFinish and TurnBackFinish skip redraws and
    /// callbacks, and the BoardRewrite override does nothing; the move sound still plays on every
    /// step because it comes before the check.
    /// </summary>
    bool skipMode;
    //スキップモード（処理落ちモード）


    [Header("----- KansouGame -----")]
    int kansouCPU;
    //駒を動かせるようにするモード
    bool playMode;
    /// <summary>
    /// Becomes true on the first play-mode MoveFinish where the side to move is a Player;
    /// MattaGuardJudge raises the undo guard only while it is false.
    /// </summary>
    bool playerPlayed;
    public static readonly int kansouMaxTurn = 500;
    [SerializeField]
    //CPUレベル選択
    Dropdown cpuLevelDd;
    [SerializeField]
    ButtonCover battleTypeButtonCover;
    [SerializeField]
    Image cpuCover;
    /// <summary>
    /// 0 pairs the Player with the CPU level in kansouCPU, and any other value makes both sides
    /// Player (see PlayerTypeInitialize); cpuCover is shown only for 1.
    /// </summary>
    int battleType;

    //先後主導権の入れ替え
    bool sengoOffsetMode;
    [SerializeField]
    GameObject startEffect;

    [SerializeField]
    SituationGraphDialog situationGraphDialog;
    [SerializeField]
    Text ItemDpText;

    /// <summary>
    /// リザルトの後の広告
    /// </summary>
    private System.Action resultInterstitialAct;
    /// <summary>
    /// Set by GetItem from the reward-ad callback and consumed by the next Update, which runs
    /// VideoMatta there instead of inside the callback.
    /// </summary>
    private bool videoFlg;

    [SerializeField]
    GameObject hintAdMobDialog;

    static Action aeo;

    //再生した着手を保存
    protected List<GameProgram.Te> kifuPlayLog = new List<GameProgram.Te>();

    /// <summary>
    /// Exits to the setup scene when no record is loaded, because Initialize and everything after
    /// it read kifuData.
    /// </summary>
    protected override void Start()
    {
        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref ItemDpText);
        }
        //データがなかったらセットアップに戻す
        if (kifuData == null)
        {
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.KifuplaySetUp.ToString());
            return;
        }

        //対局初期化(自動的にgameProgram作られてる)
        Initialize();
        //再生系初期化
        InitializeKansouGameController();

        foreach (ButtonExtention bt in backTurnButton)
        {
            bt.onLongPress.AddListener(() =>
             {
                 BackTurn();
             });
        }
        foreach (ButtonExtention bt in nextTurnButton)
        {
            bt.onLongPress.AddListener(() =>
             {
                 NextTurn();
             });
        }

        // The counter text is written as applied/total; for example, it reads "12 / 80" after 12
        // of 80 moves.
        turnEndAction = () =>
        {
            if (skipMode)
            {
                return;
            }
            kifuPlayTurnText.text = kifuPlayTurn + " / " + kifuData.kifu.Count;
            SituationWrite();

            if (situationManager_oldVer)
            {
                situationManager_oldVer.SituationGraphWrite();
            }
            SituationGraphPrint();
	};

        // Restores the turn saved by ReturnKifuPlayMode after the scene reload; SkipToTurn gets
        // there with animation and intermediate redraws off.
        if (kifuStartTurn > 0)
        {
            SkipToTurn(kifuStartTurn);
        }
        //-----リザルトでまったで利用--------//
        if (ServerSave.ServerVideoMattaOneDay > 0)
        {
            //1日の待った回数
            mattaNum = ServerSave.ServerVideoMattaOneGame;
        }
        //ここで表示を一度動かしておく
        MattaTextSet();
        // Runs once at start while playerPlayed is still false, so the undo guard is raised
        // whenever the Player is on move and log holds at most two entries.
        MattaGuardJudge();
    }

    protected override void Update()
    {
        base.Update();
        if (turnText)   //摸索用テキスト表示
        {
            if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
            {
                FontManager.Incetanse.ChinieseSet(ref turnText);
            }
            // The counter shows log.Count once play mode is on and kifuPlayLog.Count during
            // replay, so it follows whichever program is active.
            turnText.text = turnString[(int)Language.NowLanguage] + @":" + (playMode ? log.Count.ToString() : kifuPlayLog.Count.ToString());
        }

        //--リザルトで利用--//
        //再生した後描写すると処理落ちするため、別で呼ぶ処理
        if (videoFlg)
        {
            VideoMatta();
            // Clearing the flag after VideoMatta means each reward triggers exactly one undo.
            videoFlg = false;
        }
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Initialize()
    {
        // A fresh GameProgram and empty logs are created on every call, so calling it again
        // restarts replay from the initial position.
        kifuPlayGameProgram = new GameProgram();
        handPanels = new List<PanelNode>();
        kifuPlayLog = new List<GameProgram.Te>();
        // order 0 puts the Player first, and the other seat gets kifuData.level cast to
        // PlayerType; for example, order 1 with level 2 gives { (PlayerType)2, Player }.
        if (kifuData.order == 0)
        {
            playerTypes = new PlayerType[2]{ PlayerType.Player, (PlayerType)kifuData.level };
        }
        else
        {
            playerTypes = new PlayerType[2]{ (PlayerType)kifuData.level, PlayerType.Player };
        }
        DisplaySetUp();
        CreateNode(kifuPlayGameProgram);
        TeWrite(kifuPlayGameProgram);

        // Replay starts at turn 0, with the counter showing "0 / N" for an N-move record.
        kifuPlayTurn = 0;
        kifuPlayTurnText.text = kifuPlayTurn + " / " + kifuData.kifu.Count;
    }

    public void Retry()
    {
        // Clearing kifuStartTurn before the reload makes the reloaded scene start replay from move
        // 0.
        kifuStartTurn = 0;
        Application.LoadLevel(ShogiSingleton.SceneName.KansouGame.ToString());
        SceneChanger.FadeOffFlg = true;
    }

    public void NormalTikyokuSetup()
    {
        AdInterstitial.Instance.Show(() =>
        {
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.NormalTikyokuSetup.ToString());
        });
    }

    /// <summary>
    /// 対局モードに戻る
    /// </summary>
    public void ReturnKifuPlayMode()
    {
        // Stores the current replay turn in the static field so that Start, after the reload,
        // skips straight back to this position.
        kifuStartTurn = kifuPlayTurn;
        Application.LoadLevel(ShogiSingleton.SceneName.KansouGame.ToString());
        SceneChanger.FadeOffFlg = true;
    }
    
    //--------棋譜再生(symbol)--------//
    //1step
    /// <summary>
    /// 棋譜再生を1ターン進める
    /// </summary>
    public void NextTurn()
    {
        if (playMode)
        {
            Debug.Log("対局中に棋譜再生はできません");
            return;
        }

        //アニメーション中は移動させない
        if (animating)
            return;
        // Does nothing once every record move has been applied.
        if (kifuPlayTurn < kifuData.kifu.Count)
        {
            // The check below fires only when the record marks the move as a promotion, the stored
            // piece already counts as promoted, and the origin square still holds an unpromoted
            // piece; te.koma is then lowered by 8 before Move applies it.
            GameProgram.Te te = kifuData.kifu[kifuPlayTurn];

            //プロモート処理
            if (te.promote && KyokumenUtil.IsPromoted(te.koma) && !KyokumenUtil.IsPromoted(kifuPlayGameProgram.kyokumen.Board[te._from.dan][te._from.suji]))
                te.koma = te.koma - 8;

            Move(te);
        }
    }

    /// <summary>
    /// 棋譜の着手を読み込む
    /// </summary>
    /// <param name="te">着手</param>
    protected override void Move(GameProgram.Te te)
    {
        if (playMode)
        {
            base.Move(te);
        }
        else
        {
            // In play mode the base controller handles the move. Otherwise the capture returned by
            // kyokumen.Move is stored in te.capure, so the te kept in kifuPlayLog carries it for
            // kyokumen.Back in BackTurning.
            te.capure = kifuPlayGameProgram.kyokumen.Move(kifuPlayGameProgram.gameSengo, te);

            //ログに着手を保存
            kifuPlayLog.Add(te);

            //アニメーション
            if (moveAnimation && te._from.dan != 0)
            {
                //始点座標
                Transform pFrom = panelNodeArray[te._from.dan][te._from.suji].transform;
                Transform pTo = panelNodeArray[te._to.dan][te._to.suji].transform;
                // Drops (from.dan 0) and moves made with animation off skip this coroutine and
                // call MoveFinish directly. Here, MoveFinish runs from the coroutine's callback,
                // so kifuPlayTurn changes only when the animation ends.
                StartCoroutine(MoveAnimation(te, pFrom, pTo, pFrom, (t) =>
                {
                    MoveFinish(t);
                }));
            }
            else
                MoveFinish(te);
        }
    }

    /// <summary>
    /// 棋譜着手終了後に呼ばれる
    /// </summary>
    /// <param name="te">着手</param>
    protected override void MoveFinish(GameProgram.Te te)
    {
        // In play mode, this records that the Player has moved, hands over to the base class, and
        // then rechecks the undo guard.
        if (playMode)
        {
            if (playerTypes[gameProgram.gameSengo] == PlayerType.Player && !playerPlayed)
            {
                playerPlayed = true;
            }
            base.MoveFinish(te);
            MattaGuardJudge();
        }
        else
        {
            if (SoundManager.instance)
            {
                //指したときの音
                SoundManager.instance.CallSE(1);
            }

            // In replay mode the side to move is toggled and the move counted even while skipping,
            // so SkipToTurn's loop can reach its target.
            kifuPlayGameProgram.gameSengo = (kifuPlayGameProgram.gameSengo == 0) ? 1 : 0;
            kifuPlayTurn++;

            if (!skipMode)
            {
                // Redraws, the evaluation bar, turnEndAction and the end-of-record check run only
                // outside skip mode; SkipToTurn does them once after its loop.
                underButtonAnimator.gameObject.SetActive(false);
                underButtonAnimator.gameObject.SetActive(true);
                KifuPlaySituationPrint();
                BoardRewrite(kifuPlayGameProgram);
                if (turnEndAction != null)
                    turnEndAction();
                NextTurnMoveFinishAction();
            }
        }
    }

    private void NextTurnMoveFinishAction()
    {
        //棋譜が終わってないかどうか
        if (kifuPlayTurn >= kifuData.kifu.Count)
        {
            // Shows the end dialog once kifuPlayTurn reaches the record length, for example after
            // move 80 of 80.
            KifuPlayEnd();
        }
    }

    //2step

    /// <summary>
    /// 棋譜再生を1ターン戻す
    /// </summary>
    public void BackTurn()
    {


        // In play mode the back button becomes an undo through Matta. In replay it steps back one
        // record move, unless an animation is running or nothing has been replayed.
        if (playMode)
        {
            Matta();
        }
        else
        {
            if (animating)
                return;

            //ログが存在しなかったら実行しない
            if (kifuPlayLog.Count <= 0) return;

            BackTurning();
        }
    }

    /// <summary>
    /// 着手戻し後処理
    /// </summary>
    private void BackTurnMoveFinishAction()
    {
        // Stepping back always leaves the final position, so the end dialog and start-button
        // filter shown by KifuPlayEnd are hidden again.
        kifuPlayEndDialog.gameObject.SetActive(false);
        taikyokuStartButtonFilter.gameObject.SetActive(false);
        underButtonAnimator.gameObject.SetActive(false);
        underButtonAnimator.gameObject.SetActive(true);
    }

    /// <summary>
    /// 対局モード時の待った
    /// </summary>
    public override void Matta()
    {
        if (playMode)
        {
            // With sengoOffsetMode, the first log entry is the last replayed move added by
            // KansouRestart, so undo is refused while log holds only that entry.
            if (sengoOffsetMode && log.Count <= 1)
            {
                return;
            }
            base.Matta();
        }
    }

    /// <summary>
    /// 1手戻る
    /// </summary>
    void BackTurning()
    {
        var te = kifuPlayLog[kifuPlayLog.Count - 1];
        // Toggling first restores the side value that Move was given for this move, which
        // kyokumen.Back receives. The entry stays in kifuPlayLog until TurnBackFinish removes it.
        kifuPlayGameProgram.gameSengo = (kifuPlayGameProgram.gameSengo == 0) ? 1 : 0;
        kifuPlayGameProgram.kyokumen.Back(kifuPlayGameProgram.gameSengo, te);

        //アニメーション
        if (moveAnimation && te._from.dan != 0)
        {
            //始点座標
            Transform pFrom = panelNodeArray[te._from.dan][te._from.suji].transform;
            Transform pTo = panelNodeArray[te._to.dan][te._to.suji].transform;
            // The animation runs from the destination back to the origin, and goAble on the origin
            // panel is cleared before it starts.
            panelNodeArray[te._from.dan][te._from.suji].goAble = false;
            StartCoroutine(MoveAnimation(te, pTo, pFrom, pTo, TurnBackFinish));
        }
        else
        {
            TurnBackFinish(te);
        }
    }

    /// <summary>
    /// 戻ったときの後始末
    /// </summary>
    private void TurnBackFinish(GameProgram.Te te)
    {
        // Counter and log shrink together, keeping kifuPlayTurn equal to kifuPlayLog.Count.
        // turnEndAction is called without a null check, so it expects Start to have set it.
        kifuPlayTurn--;

        kifuPlayLog.RemoveAt(kifuPlayLog.Count - 1);

        if (!skipMode)
        {
            BoardRewrite(kifuPlayGameProgram);
            turnEndAction();
            BackTurnMoveFinishAction();
            KifuPlaySituationPrint();
        }
    }

    /// <summary>
    /// 再生がおわったのでダイアログを表示
    /// </summary>
    public void KifuPlayEnd()
    {
        kifuPlayEndDialog.gameObject.SetActive(true);
        // KifuPlayEnd shows both the end dialog and the start-button filter;
        // BackTurnMoveFinishAction hides both again.
        taikyokuStartButtonFilter.gameObject.SetActive(true);
    }

    //3step

    /// <summary>
    /// 棋譜終了最終手までスキップ
    /// </summary>
    public void SkipToGameEndTurn()
    {
        SkipToTurn(kifuData.kifu.Count);
    }

    /// <summary>
    /// 棋譜開始1手目までスキップ
    /// </summary>
    public void SkipToGameStartTurn()
    {
        SkipToTurn(0);
    }

    public void SkipToTurn()
    {
        // Text that does not parse as an int is ignored. Parsed numbers out of range are clamped
        // by SkipToTurn(int); for example, "-3" goes to turn 0.
        string numStr = skipTurnField.text;
        int num = 0;
        if (int.TryParse(numStr, out num))
        {
            SkipToTurn(num);
        }
    }

    /// <summary>
    /// 棋譜再生を指定ターンに早送り
    /// </summary>
    /// <param name="targetTurn">指定ターン</param>
    public void SkipToTurn(int targetTurn)
    {
        if (playMode)
        {
            Debug.Log("対局中に棋譜再生はできません");
            return;
        }

        //アニメーション中は移動させない
        if (animating)
            return;

        //指定手数と今の手数が同じだったら処理しない
        if (kifuPlayTurn == targetTurn) return;

        // The equality check above runs before clamping, so a request past the end still reaches
        // the clamp and the final redraw.
        skipMode = true;

        //アニメーションを中断する
        bool animationCopy = moveAnimation;
        // With animation off, Move and BackTurning call MoveFinish and TurnBackFinish directly, so
        // kifuPlayTurn changes by exactly one on each loop pass. The saved value is restored after
        // the loop.
        moveAnimation = false;

        //指定ターンの最大最小を超えない
        targetTurn = Mathf.Clamp(targetTurn, 0, kifuData.kifu.Count);

        //戻り進み判定
        bool isGoNext = (kifuPlayTurn < targetTurn) ? true : false;
        // Example: in an 80-move record at turn 10, a target of 999 is clamped to 80 and NextTurn
        // runs 70 times; a target of -5 becomes 0 and BackTurn runs 10 times.
        while (kifuPlayTurn != targetTurn)
        {
            if (kifuPlayTurn < targetTurn)
            {
                NextTurn();
            }
            else
            {
                BackTurn();
            }
        }

        // Restores the user's animation setting and leaves skip mode before the single redraw
        // below.
        moveAnimation = animationCopy;
        skipMode = false;

        //盤面再描画
        BoardRewrite(kifuPlayGameProgram);

        //ボタン類を表示し直させる
        underButtonAnimator.gameObject.SetActive(false);
        underButtonAnimator.gameObject.SetActive(true);
        //ターン終了時実行関数
        //吹っ飛んだら表示とのズレが生まれるので初期化させる
        if (isGoNext)
        {
            // A forward jump may land on the last move and show the end dialog; a backward jump
            // hides it.
            NextTurnMoveFinishAction();
        }
        else
        {
            BackTurnMoveFinishAction();
        }
        KifuPlaySituationPrint();
        if (turnEndAction != null)
            turnEndAction();
    }

    /// <summary>
    /// 情勢バーを再描画
    /// </summary>
    void KifuPlaySituationPrint()
    {
        // gameSituationLog[i] holds the value shown after move i+1, so turn 3 reads index 2, and
        // turn 0 shows a neutral 0.
        if (kifuPlayTurn <= 0)
        {
            SituationGaugePrint(0);
        }
        else
        {
            SituationGaugePrint(gameSituationLog[kifuPlayTurn - 1]);
        }
    }

    public void AnimationActiveChenge()
    {
        // Copies the toggle state into moveAnimation, which decides whether Move and BackTurning
        // animate.
        moveAnimation = animationToggle.isOn;
    }

    public void DebugButtonChange()
    {
        debugParent.SetActive(!debugParent.activeSelf);
    }

    //--------対局モード(symbol)--------//

    public void InitializeKansouGameController()
    {
        //CPUのセットアップ
        CpuSetUp();

        //先手後手
        if (battleTypeButtonCover)
        {
            // Applies the stored battleType to the buttons; cpuCover is shown for two-player mode
            // (1).
            battleTypeButtonCover.Select(battleType);

            cpuCover.gameObject.SetActive(battleType == 1);
        }
    }

    public override void AI_Start()
    {
        // The base AI starts only after KansouRestart has set playMode, so no CPU moves are made
        // during replay.
        if (playMode)
        {

            base.AI_Start();
        }
    }

    void CpuSetUp()
    {
        if (cpuLevelDd)
        {
            // The options start at string index 1, so dropdown value v shows string v+1. For
            // example, level 2 selects the option built from index 3, and the caption below is set
            // from that same index.
            for (int i = 1; i < ShogiSingleton.playerStrings.Length; i++)
            {
                if (Language.NowLanguage == Language.LANGUAGE.Japanese)
                {
                    cpuLevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.playerStrings[i]));
                }
                else if (Language.NowLanguage == Language.LANGUAGE.English)
                {
                    cpuLevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.enplayerStrings[i]));
                }
                else if (Language.NowLanguage == Language.LANGUAGE.Chinese)
                {
                    cpuLevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.cnplayerStrings[i]));

                }
                else
                {
                    cpuLevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.playerStrings[i]));
                }
            }
            // The dropdown starts on the record's CPU level, so CPUlevelSet yields that level
            // unless the user picks another.
            cpuLevelDd.value = kifuData.level;
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                cpuLevelDd.captionText.text = ShogiSingleton.playerStrings[cpuLevelDd.value + 1];
            }
            else if (Language.NowLanguage == Language.LANGUAGE.English)
            {
                cpuLevelDd.captionText.text = ShogiSingleton.enplayerStrings[cpuLevelDd.value + 1];
            }
            else if (Language.NowLanguage == Language.LANGUAGE.Chinese)
            {
                // For Chinese, the caption Text is replaced through FontManager before its text is
                // written, when a FontManager instance exists.
                if (FontManager.Incetanse != null)
                {
                    cpuLevelDd.captionText = FontManager.Incetanse.ChinieseSetProp(cpuLevelDd.captionText);
                }
                cpuLevelDd.captionText.text = ShogiSingleton.cnplayerStrings[cpuLevelDd.value + 1];

            }
            else
            {
                cpuLevelDd.captionText.text = ShogiSingleton.playerStrings[cpuLevelDd.value + 1];
            }
        }
    }

    //変更したらここでCPUレベルを更新する
    public void CPUlevelSet()
    {
        // KansouRestart calls this before the base initialization, so PlayerTypeInitialize casts
        // the chosen value to PlayerType.
        kansouCPU = cpuLevelDd.value;
    }

    public void BattleTypeChenge(int index)
    {
        // Stores the mode for PlayerTypeInitialize and updates the selection display and CPU cover
        // in the same call.
        battleType = index;
        battleTypeButtonCover.Select(index);
        cpuCover.gameObject.SetActive(index == 1);
    }

    //----------以下ヘルパメソッド(symbol)----------//

    //tが参照型だとややこしくて仕方ないね。
    public static T[][] ArrayClone<T>(T[][] origin)
       where T : struct
    {
        // Builds new row arrays and copies element by element. The struct constraint makes each
        // copy a value, so the clone shares no row or element with origin; KansouRestart uses this
        // so that play mode edits a board and hand separate from the replay program.
        T[][] clone = new T[origin.Length][];
        for (int i = 0; i < origin.Length; i++)
        {
            clone[i] = new T[origin[i].Length];
            for (int j = 0; j < origin[i].Length; j++)
                clone[i][j] = origin[i][j];
        }
        return clone;
    }

    protected override void PlayerTypeInitialize()
    {
        // battleType 0 keeps the Player on the side given by kifuData.order and gives the other
        // side kansouCPU; any other value makes both sides Player.
        PlayerType first;
        PlayerType second;

        //CPUモードなら先後入れ替え
        if (battleType == 0)
        {
            if (kifuData.order == 0)
            {
                first = PlayerType.Player;
                second = (PlayerType)kansouCPU;
            }
            else
            {
                first = (PlayerType)kansouCPU;
                second = PlayerType.Player;
            }
        }
        else
        {
            first = PlayerType.Player;
            second = PlayerType.Player;
        }
        playerTypes = new PlayerType[2] { first, second };
    }

    /// <summary>
    /// GameControllerで使用する当たり判定用の配列を作る
    /// </summary>
    /// <returns>作った当たり判定用配列</returns>
    /// <param name="board">局面の盤面情報</param>
    public static short[] CreateSilverStarBoard(KOMAINF[][] board)
    {
        // Uses a flat 16-wide layout with index 16*dan+suji, so dan 3, suji 5 lands at 53. Only
        // dan and suji 1 to 9 are filled, every other slot stays 0, and board must have rows and
        // columns up to index 9.
        int size = 16;
        short[] hitBoard = new short[size * size];

        for (int dan = 9; dan >= 1; --dan)
        {
            for (int suji = 9; suji >= 1; --suji)
            {
                hitBoard[size * dan + suji] = (short)KyokumenUtil.ConvertKomaInf(board[dan][suji]);
            }
        }

        return hitBoard;
    }

    /// <summary>
    /// int型の配列をbyte型の配列に変換する
    /// </summary>
    /// <returns>作ったbyte配列</returns>
    /// <param name="array">変換整数配列</param>
    public static byte[] IntToByteArray(int[] array)
    {
        // Each int is cast without a check, keeping only its low 8 bits; 300 becomes 44 and -1
        // becomes 255.
        byte[] bytes = new byte[array.Length];
        for (int i = 0; i < array.Length; ++i)
        {
            bytes[i] = (byte)array[i];
        }
        return bytes;
    }

    public override void InsertKoma(PanelNode insertK, bool onlineEnemySelect = false)
    {
        // Drops and board taps are ignored during replay. Only play mode forwards them, and
        // InsertKoma always passes onlineEnemySelect as false.
        if (playMode)
        {
            base.InsertKoma(insertK, false);
        }
    }

    public override void SelectNode(PanelNode p, bool onlineEnemySelect = false)
    {
        if (playMode)
        {
            base.SelectNode(p, onlineEnemySelect);
        }
    }

    // 盤の描画と対局進行プログラムは同じプログラムのものを参照している
    // スキップ時にその動作を避けるためにある
    protected override void BoardRewrite(GameProgram program)
    {
        if (!skipMode)
        {
            base.BoardRewrite(program);
        }
    }

    //再度棋譜を再生する用に初期化する関数。
    public void KansouRestart()
    {
        //ノードの消去
        for (int i = 0; i < panelNodeArray.Length; ++i)
        {
            // Destroys every board and hand node built for replay, skipping null rows and cells.
            if (panelNodeArray[i] == null) continue;
            for (int j = 0; j < panelNodeArray[i].Length; ++j)
            {
                if (panelNodeArray[i][j] == null) continue;
                Destroy(panelNodeArray[i][j].gameObject);
            }
        }
        foreach (PanelNode handNode in handPanels)
        {
            Destroy(handNode.gameObject);
        }
        // Subtracts the number of replayed moves from maxTurn; with 30 moves replayed, maxTurn
        // drops by 30.
        maxTurn -= kifuPlayLog.Count;

        kifuPlayContents.SetActive(false);
        restartContents.SetActive(true);

        // Copies the dropdown level into kansouCPU before the base initialization that follows.
        CPUlevelSet();

        // GameControllerの初期化呼び出し
        base.Start();
        AI_SetUp();
        // Board and hands are deep-copied from the replay program and the side to move is carried
        // over, so play starts from the replayed position without sharing arrays.
        gameProgram.kyokumen.Board = ArrayClone<KOMAINF>(kifuPlayGameProgram.kyokumen.Board);
        gameProgram.kyokumen.Hand = ArrayClone<int>(kifuPlayGameProgram.kyokumen.Hand);
        gameProgram.gameSengo = kifuPlayGameProgram.gameSengo;

        //二人対戦の時一番後に指した方を上に持ってこれるように
        if (playerTypes[0] == PlayerType.Player && playerTypes[1] == PlayerType.Player
            && kifuData.order == 1 && kifuData.level >= 0)
        {
            // When both sides are Player, the record was played second (order 1) and its level is
            // 0 or above, the two teContents entries are exchanged.
            Transform swap = teContents[0];
            teContents[0] = teContents[1];
            teContents[1] = swap;
        }


        TeBufUpdate();

        DisplaySetUp();
        BoardRewrite();

        //開始時シーケンス
        if (enabledShogiEngine)
        {
            // When the engine is enabled, it receives the replayed move list as its position.
            MLayer.Instance().SetKyokumen(kifuPlayLog);
        }

        playMode = true;
        playerPlayed = false;

        // The side is toggled, LastOuteUpdate runs, and the side is toggled back. LastOuteUpdate
        // therefore sees the opposite side value, while play resumes with the original side to
        // move.
        gameProgram.gameSengo = (gameProgram.gameSengo == 0) ? 1 : 0;


        LastOuteUpdate();
        //反転した値が出来上がる
        gameProgram.gameSengo = (gameProgram.gameSengo == 0) ? 1 : 0;
        //後手でなければならない処理
        if (gameProgram.gameSengo == 1)
        {
            //再生のやつが消えないようにしてやる
            log.Add(kifuPlayLog[kifuPlayLog.Count - 1]);
            // When the second side is to move, the last replayed move is placed in log. Matta then
            // refuses to undo it, GameEnd drops it from the saved moves, and GetFullGameTurn
            // subtracts it.
            sengoOffsetMode = true;
        }


        OuteLine();
        SituationGaugeActiveSet();

        startEffect.SetActive(true);
        // Shows the start effect and then begins play through NextTurnStart.
        NextTurnStart();


    }

    protected override int GameEnd(int result, bool resignation, bool sennchite = false)
    {
        //対局終了時実行コルーチン（GameController）
        int gameResult = base.GameEnd(result, resignation, sennchite);
        // A base result of -1 is passed straight back without building a record or raising the
        // guards.
        if (gameResult == -1)
        {
            return -1;
        }

        TimeSpan span = System.DateTime.Now - gameStartTime;
        int time = (int)span.TotalSeconds;
        // Elapsed seconds outside 0 to 99999 are logged and stored as 0; for example, a clock set
        // backwards gives a negative span.
        if (time < 0)
        {
            Debug.Log(time);
            time = 0;
        }
        else if (time > 99999)
        {
            Debug.Log(time);
            time = 0;
        }


        // log is copied so the seeded first entry can be dropped under sengoOffsetMode without
        // touching log itself. The saved move string is the replayed moves followed by the played
        // ones.
        var logList = new List<GameProgram.Te>(log);
        if (sengoOffsetMode)
        {
            if(logList.Count > 0)
            {
                logList.RemoveAt(0);
            }
        }
        string te = TaikyokuLogManager.KifuToString(kifuPlayLog.ToArray()) + TaikyokuLogManager.KifuToString(logList.ToArray());
        int endFlag = 0;
        // endFlag is 0 by default, 1 for resignation and 2 for sennichite; the later check wins if
        // both are set.
        if (resignation)
        {
            endFlag = 1;
        }
        if (sennchite)
        {
            endFlag = 2;
        }

        //notCPU
        int cpu = kansouCPU;
        // cpu becomes -1 when both sides are Player.
        if (playerTypes[0] == PlayerType.Player && playerTypes[1] == PlayerType.Player)
        {
            cpu = -1;
        }

        // A record is built only when the joined move string is non-empty; otherwise the result
        // button is hidden. Its move count is kifuPlayLog.Count plus logList.Count, so 30 replayed
        // and 12 played gives 42.
        if (!string.IsNullOrEmpty(te))
        {
            kifuLocalUserData = new KifuLocalUserData(
                1,
                SaveData.GenerateId,
                te,
                cpu,
                gameResult,
                ShogiSingleton.instance.gameSetting.shidouMode ? 0 : 1,
                time,
                kifuPlayLog.Count + logList.Count,
                TaikyokuSetUpManager.senteType,
                endFlag,
                maxOuteCount[gameProgram.gameSengo % 2 == 0 ? 1 : 0],
                Application.version,
                mattaSendFlg ? 1 : 0 /*混入フラグ*/,
                0,
                0,
                string.Empty,
                string.Empty,
                string.Empty,
                System.DateTime.Now.ToString(),
                System.DateTime.Now.ToString(),
                (int)(GameController.IsNormalGame ? Kyokumen.TeaiConfig : Kyokumen.TeaiName.TEAI_0_HIRATE)
                );
        }
        else
        {
            kifuResultButton.gameObject.SetActive(false);
        }
        // The result guards are raised and the hint text hidden whether or not a record was built.
        gameEnd = true;
        UnderButtonReposi();

        //残念な結果かもしれないから、入力禁止しておかないといけない
        resultGuard.gameObject.SetActive(true);
        if (resultTimerGuard != null)
        {
            resultTimerGuard.gameObject.SetActive(true);
        }
        hintText.gameObject.SetActive(false);

        return gameResult;
    }

    // 戦局グラフを再描画する
    public void SituationGraphPrint()
    {
        List<int> situation = new List<int>();
        int offset = 1;
        // offset is -1 only when the first seat is not Player and the second is; every value is
        // then sign-flipped.
        if (playerTypes[0] != PlayerType.Player && playerTypes[1] == PlayerType.Player)
        {
            offset = -1;
        }
        if (playMode)
        {
            // In play mode, the graph shows the replay values followed by situationLog from index
            // 1 up to gameTurn-1. During replay, only the first kifuPlayLog.Count values of
            // gameSituationLog are used, for example 12 values at turn 12.
            for (int i = 0; i < kifuPlayLog.Count; ++i)
            {
                situation.Add(offset * gameSituationLog[i]);
            }

            for (int i = 1; i < gameTurn; ++i)
            {
                situation.Add(offset * situationLog[i]);
            }
        }
        else
        {
            for (int i = 0; i < kifuPlayLog.Count; ++i)
            {
                situation.Add(offset * gameSituationLog[i]);
            }
        }

        situationGraphDialog.Print(situation.ToArray(), situation.Count);
    }

    protected override int SituationSet(int value)
    {
        // Negates the value on odd gameTurn: at gameTurn 3 a value of 200 becomes -200, and at
        // gameTurn 4 it stays 200.
        return value * (gameTurn % 2 == 0 ? 1 : -1);
    }

    public override void UserKifuCheckButton()
    {
        //棋譜再生時は再生中の棋譜を作る
        if (!playMode)
        {
            //二度目以降は使わない
            if (userKifuSaveButtonFilter.activeSelf)
            {
                return;
            }
            CreateUserKifuData();
        }
        base.UserKifuCheckButton();
    }

    public override void UserKifuSaveSuccess()
    {
        //対局時
        if (playMode)
        {
            base.UserKifuSaveSuccess();
        }
        //棋譜再生時
        else
        {
            // The filter's active state is what UserKifuCheckButton checks on the next press
            // during replay.
            userKifuSaveButtonFilter.gameObject.SetActive(true);
            //二度目以降保存しないように
            kifuLocalUserData = null;
        }
    }

    public void CreateUserKifuData()
    {
        // Fields not taken from kifuData come from current settings and controller state, such as
        // the shidou mode, senteType, maxOuteCount of the replay side and mattaSendFlg.
        kifuLocalUserData = new KifuLocalUserData(
            1,
            SaveData.GenerateId,
            TaikyokuLogManager.KifuToString(kifuData.kifu.ToArray()),
            kifuData.level,
            kifuData.result,
            ShogiSingleton.instance.gameSetting.shidouMode ? 0 : 1,
            kifuData.time,
            kifuData.kifu.Count,
            TaikyokuSetUpManager.senteType,
            kifuData.unique,
            maxOuteCount[kifuPlayGameProgram.gameSengo % 2 == 0 ? 1 : 0],
            Application.version,
            mattaSendFlg ? 1 : 0,
            0,
            0,
            string.Empty,
            string.Empty,
            string.Empty, kifuData.insertDataTtime,
            kifuData.insertDataTtime,
            (int)(GameController.IsNormalGame ? Kyokumen.TeaiConfig : Kyokumen.TeaiName.TEAI_0_HIRATE)
            );
    }

    public override int GetFullGameTurn()
    {
        //棋譜ターンのログ + 今までのターンのログ
        int ka = kifuPlayLog != null ? kifuPlayLog.Count : 0;
        int mo = log != null ? log.Count : 0;
        int off = sengoOffsetMode ? -1 : 0;
        // Counts replayed moves plus played moves, minus one when sengoOffsetMode seeded log; for
        // example, 10 replayed and 5 in log with the offset gives 14.
        return ka + mo + off;
    }

    private void AdSet()
    {
        resultInterstitialAct();
        Debug.Log("PreloadInterstitial");
    }

    private void ButtonInterstitial(System.Action act)
    {
        // Stores the action and runs it at once. AdSet and InterstitialShowReslt run the same
        // stored action again, so it must be set before either is called.
        resultInterstitialAct = act;
        resultInterstitialAct();
    }

    private void InterstitialShowReslt(bool result)
    {
        if(result == false)
        {
            // On a false result, ResultVideoJudge is scheduled by name through Invoke with no
            // delay; the stored action then runs in either case.
            Invoke("ResultVideoJudge", 0);
        }
        resultInterstitialAct();
    }

    public void VideoShow()
    {
        // The reward callback only sets videoFlg; the undo itself happens in the next Update.
        AdReward.Instance.RewardStart(GetItem);
    }

    public void GetItem()
    {
        videoFlg = true;
    }

    /// <summary>
    ///  待ったダイアログの表示判定
    /// </summary>
    public void MattaDialogJudge()
    {
        // Returns early when the CPU moved first and log holds only that move, when an animation,
        // undo cycle or hint demonstration is running, when the side to move is not Player, or
        // when log is empty. Otherwise it shows the owned-key dialog if HitHaveKey is above 0, and
        // the ad dialog if not.
        if (this.playerTypes[0] != PlayerType.Player && log.Count == 1)
        {
            return;
        }
        if (this.animating ||
            this.mattaCyecling ||
            this.hintDemonStrationing)
        {
            return;
        }

        if (this.playerTypes[this.gameProgram.gameSengo] != PlayerType.Player) {
            return;
        }

        if (this.log.Count == 0) {
            return;
        }
        if (SaveData.HitHaveKey > 0)
        {
            mattaHaveDialog.gameObject.SetActive(true);
        }
        else
        {
            hintAdMobDialog.gameObject.SetActive(true);
        }
    }

    public void MattaHaveUse()
    {
        // The key count is decremented only when above 0, but Matta runs in either case.
        if (SaveData.HitHaveKey > 0)
        {
            SaveData.HitHaveKey--;
        }
        Matta();
        mattaHaveDialog.gameObject.SetActive(false);
    }

    private void VideoMatta()
    {
        // Both counters stop at 0 rather than going negative. The undo is then logged in
        // GameHistory under the title at index type-1, along with the current log count.
        if (mattaNum > 0)
        {
            mattaNum--;
        }

        Matta();

        if (ServerSave.ServerVideoMattaOneDay > 0)
        {
            ServerSave.ServerVideoMattaOneDay--;
        }
        hintAdMobDialog.gameObject.SetActive(false);

        JALNEDOR.GameHistory.VideoType type = GameHistory.VideoType.Matta;
        JALNEDOR.GameHistory.InsertVideo(
            JALNEDOR.GameHistory.VideoTitleArray[(int)type - 1],
            (int)type,
            0,
            0,
            TaikyokuSetUpManager.cpuLevel,
            log.Count,
            0,
            string.Empty,
            null,
            null
            );
    }

    /// <summary>
    /// 待ったボタンのガード判定
    /// </summary>
    void MattaGuardJudge()
    {
        // とりあえずクラッシュだけは回避する    
        if (this.mattaButtonGuard == null) {
            return;
        }

        // This method only ever switches the guard on: before the Player's first move, on the
        // Player's turn, with at most two log entries. gameProgram is checked for null first.
        if (this.gameProgram != null &&
            !this.playerPlayed &&
            this.playerTypes[this.gameProgram.gameSengo] == PlayerType.Player &&
            this.log.Count <= 2)
        {
            this.mattaButtonGuard.SetActive(true);
        }
    }
}
/// <summary>
/// Holds the data for one stored record: the move list, CPU level, result, order, timing, title and
/// checkmate lists, filled by one of the constructors or field by field.
/// </summary>
public class KifuData
{
    private static readonly char arraySplit = '_';
    private static readonly char dataSplit = ',';

    public int id;
    public List<GameProgram.Te> kifu;
    /// <summary>レベル</summary>
    public int level;
    /// <summary>結果</summary>
    public int result;
    /// <summary>プレイタイプ</summary>
    public int playType;
    /// <summary>使用時間</summary>
    public int time;
    /// <summary>総手数</summary>
    public int count;
    /// <summary>先手後手</summary>
    public int order;
    /// <summary>
    /// CreateUserKifuData passes this as the end-flag argument of KifuLocalUserData.
    /// </summary>
    public int unique;
    /// <summary>王手した総手数</summary>
    public int oute_count;
    /// <summary>タイトル</summary>
    public string title;
    /// <summary>取得日時</summary>
    public string insertDataTtime;
    /// <summary>[詰み開始] 詰み開始の手数リスト</summary>
    public List<int> checkmateStartIntList;
    /// <summary>[深さ] 詰みの深さリスト</summary>
    public List<int> checkmateDepthIntList;
    /// <summary>手合</summary>
    public int teai;
    /// <summary>
    /// These start as empty strings, so they are non-null even after the parameterless constructor;
    /// the other string fields stay null unless set.
    /// </summary>
    public string player1Name = string.Empty;
    public string player2Name = string.Empty;





    public int int01;
    public string string01;
    public string string02;
    public int slot;
    public string string03;

    /// <summary>プレイヤー1(先手)の段位</summary>
    public int player1level;
    /// <summary>プレイヤー2(後手)の段位</summary>
    public int player2level;

    /// <summary>
    /// Leaves kifu and both checkmate lists null, for callers that set fields directly.
    /// </summary>
    public KifuData() { }

    /// <summary>
    /// checkmate is a comma-separated list of underscore-separated entries: field 1 is the start
    /// turn, field 2 is the depth, and field 0 is ignored. "a_12_3,b_40_5" gives starts [12, 40]
    /// and depths [3, 5]. A null or empty string leaves both lists empty, and an entry with fewer
    /// than three fields or a non-numeric field throws.
    /// </summary>
    public KifuData(int _id, List<GameProgram.Te> _kifu, int _level, int _result, int _playType, int _time, int _count, int _order, int _unique, int _oute_count, string _title, string _insertDataTtime, string checkmate, int _teai = 0)
    {
        this.id = _id;
        this.kifu = _kifu;
        this.level = _level;
        this.result = _result;
        this.playType = _playType;
        this.time = _time;
        this.count = _count;
        this.order = _order;
        this.unique = _unique;
        this.oute_count = _oute_count;
        this.title = _title;
        this.insertDataTtime = _insertDataTtime;
        checkmateStartIntList = new List<int>();
        checkmateDepthIntList = new List<int>();
        if (!string.IsNullOrEmpty(checkmate))
        {
            string[] checkmateArray = checkmate.Split(dataSplit);
            for (int i = 0; i < checkmateArray.Length; ++i)
            {
                string[] checkmateOneArray = checkmateArray[i].Split(arraySplit);
                checkmateStartIntList.Add(int.Parse(checkmateOneArray[1]));
                checkmateDepthIntList.Add(int.Parse(checkmateOneArray[2]));
            }
        }

        this.teai = _teai;
    }

    /// <summary>
    /// This overload also fills int01, string01, string02, slot and string03. It ignores the
    /// checkmate argument, leaves both checkmate lists null, and keeps teai at 0.
    /// </summary>
    public KifuData(int _id, List<GameProgram.Te> _kifu, int _level, int _result, int _playType, int _time, int _count, int _order, int _unique, int _oute_count, string _title, string _insertDataTtime, string checkmate, int int01, string string01, string string02, int slot, string string03)
    {
        this.id = _id;
        this.kifu = _kifu;
        this.level = _level;
        this.result = _result;
        this.playType = _playType;
        this.time = _time;
        this.count = _count;
        this.order = _order;
        this.unique = _unique;
        this.oute_count = _oute_count;
        this.title = _title;
        this.insertDataTtime = _insertDataTtime;
        this.int01 = int01;
        this.string01 = string01;
        this.string02 = string02;
        this.string03 = string03;
        this.slot = slot;
    }
}




/// <summary>
/// 棋譜の中に非合法な着手がないかを調べます。
/// 走査対象が盤面情報ではなく棋譜なのが重要
/// </summary>
public class KifuCheck
{
    /// <summary>初期局面から棋譜を進めて非合法な着手があるかを検証する</summary>
    /// <param name="te">対象の棋譜</param>
    /// <returns>非合法着手があれば、その理由を文字列を返し、なければ 空の文字列を返す</returns>
    public static string AllPossibleCheck(List<GameProgram.Te> te)
    {
        // Replays from InitLayout with sengo starting at 0 and toggled by XOR after every move.
        // The first failing move returns "error" + code + "/turn" + index, so a drop onto an
        // occupied square at index 7 gives "error3/turn7"; an empty list returns string.Empty.
        int sengo = 0;
        Kyokumen kyokumen = new Kyokumen();
        kyokumen.InitLayout();

        for (int i = 0; i < te.Count; i++)
        {
            GameProgram.Te onePlayTe = te[i];
            //非合法な手ならエラー
            int resultNum = PossibleCheck(kyokumen, onePlayTe, sengo);
            if (resultNum > 0)
            {
                return "error" + resultNum + "/turn" + i;
            }
            //駒を動かす
            onePlayTe.capure = kyokumen.Move(sengo, onePlayTe);
            // Each accepted move is applied and its capture written into te.capure, so the next
            // check runs against the updated position.
            sengo ^= 1;
        }
        return string.Empty;
    }

    /// <summary>着手が局面に対して可能かを調べる</summary>
    /// <param name="k">局面</param>
    /// <param name="te">調べる着手</param>
    /// <param name="sengo">現局面の先後</param>
    private static int PossibleCheck(Kyokumen k, GameProgram.Te te, int sengo)
    {
        // Codes: 1 means the moved piece is not the mover's. For drops (from.dan 0), 2 means no
        // such piece is in hand and 3 means the target is occupied. For board moves, 4 means the
        // origin is not the mover's or has a different defaultType, and 5 means the target holds
        // the mover's own piece. 0 means none of these apply; how the piece travels is not
        // examined.
        if (!GameProgram.IsSelf(sengo, te.koma))
        {
            return 1;
        }
        // The hand check and the origin comparison both use the defaultType of te.koma, not
        // te.koma itself.
        int type = (int)GameProgram.defaultType[(int)te.koma];
        if (te._from.dan == 0)
        {
            if (k.Hand[sengo][type] <= 0)
            {
                return 2;
            }
            if (k.Board[te._to.dan][te._to.suji] != KOMAINF.NONE)
            {
                return 3;
            }
        }
        else
        {
            KOMAINF tFrom = k.Board[te._from.dan][te._from.suji];
            if (!GameProgram.IsSelf(sengo, tFrom) || type != (int)GameProgram.defaultType[(int)tFrom])
            {
                return 4;
            }
            if (GameProgram.IsSelf(sengo, k.Board[te._to.dan][te._to.suji]))
            {
                return 5;
            }
        }
        return 0;
    }
}
