/*
 * Replays a recorded online shogi game move by move on its own board (kifuPlayGameProgram and
 * kifuPlayLog). On a restart it copies that position into the base game's gameProgram so play can
 * continue against a CPU or between two humans. It also lists, shows, creates, edits, likes, flags
 * and deletes server-side tags (付箋) that attach a move sequence and a comment to a turn of the
 * record. The playMode flag decides which board each override drives: false routes to the replay
 * board, true to the base class. Static fields carry the record, the start turn and the tag state
 * across the scene reloads done by ReturnKifuPlayMode, which is how every mode change returns to
 * replay. Start calls Initialize, then InitializeKansouGameController, then jumps to
 * kifuStartTurn, then flips if needed, and calls TagInitialize last.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Shogi.CPU;
using CF.Webserver;
using JALNEDOR;
using Shogi;

/// <summary>
/// Two boards coexist: the replay board stays untouched while playing, so KansouRestart can always
/// copy from it and GameEnd can prepend its moves to the saved record.
/// </summary>
public class OnlineKansouGameController : GameMoveController
{

    [Header("----- KifuPlay -----")]
    [SerializeField] GameObject kifuPlayContents = null; //棋譜再生時のコンテンツ
    [SerializeField] GameObject restartContents = null; //リスタート時のコンテンツ
    [SerializeField] GameObject kifuPlayEndDialog = null; //棋譜再生の終了ダイアログ
    [SerializeField] GameObject taikyokuStartButton = null;
    [SerializeField] GameObject taikyokuStartButtonFilter = null;
    [SerializeField] GameObject userKifuSaveButton = null;
    [SerializeField] GameObject userKifuSaveButtonFilter = null;
    /// <summary>
    /// Each button's long-press event is wired in Start to repeat BackTurn or NextTurn.
    /// </summary>
    [SerializeField] ButtonExtention[] backTurnButton = null;
    [SerializeField] ButtonExtention[] nextTurnButton = null;
    [SerializeField] Toggle animationToggle = null;
    [SerializeField] Text kifuPlayTurnText = null;
    [SerializeField] InputField skipTurnField = null;
    /// <summary>
    /// Must be set before this scene loads; Start sends the user back to the online record list
    /// when it is null, and TagShowButton and TagShowQuitButton replace its move list.
    /// </summary>
    public static KifuData kifuData;
    public static int id;
    public static readonly int kansouMaxTurn = 500;
    /// <summary>
    /// One evaluation value per replay move, indexed by move number; SituationGraphPrint reads
    /// entries 0 to kifuPlayLog.Count - 1, and CreateGameSituationLog is what fills it.
    /// </summary>
    public static int[] gameSituationLog;

    /// <summary>
    /// Number of record moves currently applied to the replay board, kept within 0 to
    /// kifuData.kifu.Count and equal to kifuPlayLog.Count once each move or undo finishes.
    /// </summary>
    int kifuPlayTurn = 0;
    /// <summary>
    /// Turn that Start jumps to after a reload; ReturnKifuPlayMode stores the current turn here and
    /// Retry resets it to 0.
    /// </summary>
    public static int kifuStartTurn = 0;

    /// <summary>
    /// Built in Start to refresh the "turn / total" counter and the evaluation display; it does
    /// nothing while skipMode is set, so a jump refreshes once at the end.
    /// </summary>
    System.Action turnEndAction;

    //----- 再生状態 -------
    protected List<GameProgram.Te> kifuPlayLog = new List<GameProgram.Te>();
    /// <summary>
    /// Board state for replay only; after a restart the base class's gameProgram holds the played
    /// position instead.
    /// </summary>
    GameProgram kifuPlayGameProgram;
    /// <summary>
    /// Turned off and on again to restart the animation of the lower buttons after each replay
    /// step.
    /// </summary>
    [SerializeField] Animator underButtonAnimator = null;
    //---------------------
    bool skipMode = false;

    /// <summary>
    /// 感想戦CPUのレベル
    /// </summary>
    [Header("----- KansouGame -----")]
    private int kansouCPU;
    /// <summary>
    /// 再生中はfalse、検討中はtrue
    /// </summary>
    private bool playMode = false;
    /// <summary>
    /// プレイヤーが対局開始前に着手したか
    /// </summary>
    private bool playerPlayed = false;
    [SerializeField] Dropdown cpuLevelDd = null;
    [SerializeField] ButtonCover battleTypeButtonCover = null;
    [SerializeField] Image cpuCover = null;

    /// <summary>
    /// 0 gives one human side against the CPU according to the record's order; any other value
    /// makes both sides human, as PlayerTypeInitialize shows.
    /// </summary>
    int battleType = 0;

    /// <summary>
    /// Set by KansouRestart when gote moves first after a restart and a copy of the last replay
    /// move was put at log[0]; GetFullGameTurn subtracts it, GameEnd and TagProcessSet skip it, and
    /// Matta refuses to undo it.
    /// </summary>
    bool sengoOffsetMode = false;

    [SerializeField] GameObject startEffect = null;
    [SerializeField] SituationGraphDialog situationGraphDialog = null;
    [SerializeField] Text ItemDpText = null;

    /// <summary>
    /// CPUとプレイヤーの開始位置を逆転させる（棋譜プレイ用）
    /// </summary>
    private bool flipSub = false;

    /// <summary>
    /// Set and run by ButtonInterstitial, and run again by AdSet and InterstitialShowReslt.
    /// </summary>
    System.Action resultInterstitialAct;

    /// <summary>
    /// Set by the reward callback GetItem; Update consumes it on its next frame and calls
    /// VideoMatta there.
    /// </summary>
    bool videoFlg = false;

    [SerializeField] GameObject hintAdMobDialog = null;

    /// <summary>
    /// Set in TagInitialize so the static TagProcessSetDirect can reach the live controller.
    /// </summary>
    public static OnlineKansouGameController Instance;
    /// <summary>
    /// Static so it survives the reloads; CreateTagButton sets it and TagQuitButton clears it.
    /// </summary>
    public static bool TagEditMode = false;
    /// <summary>
    /// Set by TagShowButton and cleared by TagShowQuitButton; while set, TagInitialize returns
    /// early and TagUpdate shows the tag comment.
    /// </summary>
    public static bool TagShowMode = false;
    /// <summary>
    /// When true at TagInitialize, the tag list is not fetched and NowTagDto is opened at once,
    /// after which the flag is cleared.
    /// </summary>
    public static bool TagShowForce = false;
    /// <summary>
    /// ReturnButton goes to the title scene once when this is set and clears it.
    /// </summary>
    public static bool TagReturnTitle = false;
    public static OnlineTagDto OnlineTagDto;
    /// <summary>
    /// Supplies play_id for fetching the tag list and the game fields sent by InsertOnlineTag.
    /// </summary>
    public static OnlineRecordDto OnlineRecordDto;
    /// <summary>
    /// Number of record moves before a tag's own move sequence begins; CreateTagButton sets it to
    /// the replay length at the moment of creation.
    /// </summary>
    public static int TagTurn = 0;
    /// <summary>
    /// Moves from TagTurn onward, rebuilt by TagProcessSet and serialized into the tag on save.
    /// </summary>
    public static List<GameProgram.Te> TagProcessTe;

    /// <summary>
    /// Set by KansouRestart; TagUpdate shows restartContents only while it is set and no tag mode
    /// is active.
    /// </summary>
    bool restart = false;
    /// <summary>
    /// True while an existing tag is being edited, making SaveTagButton send an update instead of
    /// an insert.
    /// </summary>
    bool tagChange = false;
    /// <summary>
    /// Set by GameEnd; TagUpdate consumes it in edit mode to show the replay end dialog instead of
    /// the result dialogs.
    /// </summary>
    bool tagEditGameEnd = false;

    [SerializeField, Header("----- Tag -----")]
    TagProcess tagProcessOriginal = null;
    /// <summary>
    /// Nine clones of tagProcessOriginal made in TagInitialize, one row per displayed step.
    /// </summary>
    List<TagProcess> tagProcessList;

    [SerializeField]
    TagProcess tagProcessOriginalCreate = null;
    /// <summary>
    /// Nine clones of tagProcessOriginalCreate; its Count is both the row limit in TagProcessSet
    /// and the threshold of the save guard in TagUpdate.
    /// </summary>
    List<TagProcess> tagProcessListCreate;

    [SerializeField] GameObject tagCreateDialog = null;
    [SerializeField] TagProcess tagProcessNow = null;
    [SerializeField] GameObject normalButtonParent = null;
    [SerializeField] GameObject tagEditButtonParent = null;
    [SerializeField] GameObject tagShowButtonParent = null;
    [SerializeField] GameObject kifuButtonParent = null;
    [SerializeField] GameObject tagProcessLimitGuard = null;
    [SerializeField] InputField tagCommentIf = null;
    [SerializeField] Dropdown tagSelectDropdown = null;
    [SerializeField] GameObject createProcessButton = null;
    /// <summary>
    /// Hidden only when the current tag belongs to this user, which leaves owner-only actions
    /// reachable.
    /// </summary>
    [SerializeField] GameObject tagSelectOwnerGuard = null;
    [SerializeField] GameObject tagButton = null;

    /// <summary>
    /// Tags in the same order as the dropdown options, so a dropdown index maps straight into it;
    /// tags this user marked NG are left out of both.
    /// </summary>
    List<OnlineTagDto> tagDtoList;
    public static OnlineTagDto NowTagDto;

    /// <summary>
    /// Copy of the full record taken in TagInitialize; TagShowButton builds a tag's record from its
    /// prefix and TagShowQuitButton restores it.
    /// </summary>
    public static List<GameProgram.Te> TagProcessTeKeep;
    /// <summary>
    /// Replay turn at the moment a tag was opened, restored by TagShowQuitButton.
    /// </summary>
    public static int TagTurnKeep = 0;
    [SerializeField] Text tagShowCommenText = null;
    [SerializeField] GameObject tagSendResultDialog = null;
    [SerializeField] GameObject tagDeleteConfirmDialog = null;
    [SerializeField] GameObject tagLikeGuard = null;
    [SerializeField] GameObject tagNGGuard = null;
    [SerializeField] GameObject tagNGDialog = null;

    /// <summary>
    /// After the first press, further delete presses are ignored.
    /// </summary>
    bool isTagDelete = false;

    /// <summary>
    /// Static so an edited comment survives the reload into edit mode; IFValueChanged and
    /// TagChangeButton write it.
    /// </summary>
    public static string TagCommnet = string.Empty;

    protected override void Start()
    {
        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
            FontManager.Incetanse.ChinieseSet(ref ItemDpText);


        // Without a record there is nothing to replay, so the scene switches back to the online
        // record list.
        if (kifuData == null)
        {
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.OnlineRecord.ToString());
        }

        // The replay board must exist before the CPU dropdown and battle type are set up and
        // before any jump to kifuStartTurn.
        Initialize();
        InitializeKansouGameController();

        foreach (var button in backTurnButton)
        {
            // Holding a button repeats single steps through the same methods as a tap.
            button.onLongPress.AddListener(() => { BackTurn(); });
        }
        foreach (var button in nextTurnButton)
        {
            button.onLongPress.AddListener(() => { NextTurn(); });
        }

        turnEndAction = () =>
        {
            if (skipMode) return;

            kifuPlayTurnText.text = kifuPlayTurn + " / " + kifuData.kifu.Count;

            SituationWrite();

            if (situationManager_oldVer)
                situationManager_oldVer.SituationGraphWrite();
        };

        // After a reload from ReturnKifuPlayMode or a tag view, this restores the turn that was
        // being viewed.
        if(kifuStartTurn > 0)
        {
            SkipToTurn(kifuStartTurn);
        }

        // 待った復活時の処理
        if (ServerSave.ServerVideoMattaOneDay > 0)
        {
            // While the server-side daily counter is positive, the per-game undo count is taken
            // from the server value.
            mattaNum = ServerSave.ServerVideoMattaOneGame;
        }

        MattaTextSet();



        // 指し手の開始位置を反転
        if (kifuData.order == 1)
            Flip();

        // Runs last because it needs kifuData's move list and sets Instance for the static tag
        // helpers.
        TagInitialize();
    }

    protected override void Update()
    {
        base.Update();

        //ターン表記
        if (turnText)
        {
            if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                FontManager.Incetanse.ChinieseSet(ref turnText);

            // Shows the played move count after a restart and the replayed move count before it.
            turnText.text = turnString[(int)Language.NowLanguage] + ":" + (playMode ? log.Count : kifuPlayLog.Count);
        }

        // アド成功時の処理
        if (videoFlg)
        {
            // Reward callbacks only set videoFlg; the undo itself runs here on the main update
            // loop.
            VideoMatta();
            videoFlg = false;
        }

        // Runs every frame so tag-mode buttons and guards follow the static tag flags.
        TagUpdate();

    }

    //----- 初期化 ---------------------------------------
    public void Initialize(){

        //各種初期化
        kifuPlayGameProgram = new GameProgram();
        // Hand panels are recreated by DisplaySetUp; KansouRestart destroys the previous ones
        // before rebuilding.
        handPanels = new List<PanelNode>();
        kifuPlayLog = new List<GameProgram.Te>();
        if (kifuData.order == 0)
        {
            playerTypes = new PlayerType[] { PlayerType.Player, PlayerType.Player };

        }
        else
        {
            playerTypes = new PlayerType[] { PlayerType.Player, PlayerType.Player };
        }

        //パネルの生成を指示
        DisplaySetUp();

        //盤面の生成
        CreateNode(kifuPlayGameProgram);

        TeWrite(kifuPlayGameProgram);

        kifuPlayTurn = 0;
        kifuPlayTurnText.text = kifuPlayTurn + " / " + kifuData.kifu.Count;
    }

    //---- シーン制御 -------------------------------

    public void Retry()
    {
        // Reloading the scene with turn 0 starts replay over from the first move.
        kifuStartTurn = 0;
        Application.LoadLevel(ShogiSingleton.SceneName.OnlineKansouGame.ToString());
        SceneChanger.FadeOffFlg = true;
    }

    public void NormalTikyokuSetup()
    {
        // The setup scene opens only from the interstitial's callback.
        AdInterstitial.Instance.Show(() => {
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.NormalTikyokuSetup.ToString());
        });
    }

    public void ReturnKifuPlayMode()
    {
        // Reloading the scene resets playMode, restart and the boards, while the stored turn
        // brings the replay back to the same position; tag actions use this to leave a mode.
        kifuStartTurn = kifuPlayTurn;
        Application.LoadLevel(ShogiSingleton.SceneName.OnlineKansouGame.ToString());
        SceneChanger.FadeOffFlg = true;
    }
    
    //----- 棋譜再生関係 -------------------------------
    public void NextTurn()
    {
        // After a restart the replay board must stay frozen because KansouRestart copied from it.
        if (playMode)
        {
            Debug.Log("対局中に棋譜再生はできません");
            return;
        }

        // A move is in flight; starting another would overlap the animation.
        if (animating) return;

        // At the last move this does nothing; the end dialog was already shown by
        // NextTurnMoveFinishAction.
        if (kifuPlayTurn < kifuData.kifu.Count)
        {
            GameProgram.Te te = kifuData.kifu[kifuPlayTurn];

            //不正な成りの指し手を整理
            if (te.promote && KyokumenUtil.IsPromoted(te.koma) && KyokumenUtil.IsPromoted(kifuPlayGameProgram.kyokumen.Board[te._from.dan][te._from.suji]) == false)
                te.koma -= 8;

            //動かすだけ
            Move(te);
        }
    }

    /// <summary>
    /// In replay, applies the move to the replay board, records it, then finishes either after the
    /// animation or at once.
    /// </summary>
    protected override void Move(GameProgram.Te te)
    {
        if (playMode)
        {
            base.Move(te);
        }
        else
        {
            // The captured piece is stored on the move because Back needs it to restore the board
            // when stepping backward.
            te.capure = kifuPlayGameProgram.kyokumen.Move(kifuPlayGameProgram.gameSengo, te);
            kifuPlayLog.Add(te);

            // A move whose source dan is 0 has no board square to animate from, so it finishes
            // without animation.
            if (moveAnimation && te._from.dan != 0)
            {
                //アニメーション
                var start = panelNodeArray[te._from.dan][te._from.suji].transform;
                var end = panelNodeArray[te._to.dan][te._to.suji].transform;
                StartCoroutine(MoveAnimation(te, start, end, start, (t) => { MoveFinish(t); }));
            }
            else
            {
                //アニメーションなしでMoveFinishを呼び出す
                MoveFinish(te);
            }
        }
    }

    /// <summary>
    /// In play, this marks the player's first move before the base handling, then updates the undo
    /// guard; in replay it advances the side to move and the turn counter.
    /// </summary>
    protected override void MoveFinish(GameProgram.Te te)
    {
        if (playMode)
        {
            //プレイヤーが指したら、待ったボタンの没収を行う
            if (playerTypes[gameProgram.gameSengo] == PlayerType.Player && !playerPlayed)
            {
                playerPlayed = true;
            }

            base.MoveFinish(te);

            MattaGuardJudge();
        }
        else
        {
            //SEをならす
            if (SoundManager.instance)
                SoundManager.instance.CallSE(1);

            // Toggles side 0 and 1 so the next record move and BackTurning see the right side.
            kifuPlayGameProgram.gameSengo = (kifuPlayGameProgram.gameSengo == 0 ? 1 : 0);
            kifuPlayTurn++;

            // During a jump only the counter advances; SkipToTurn redraws and refreshes once at
            // the end.
            if (!skipMode)
            {
                underButtonAnimator.gameObject.SetActive(false);
                underButtonAnimator.gameObject.SetActive(true);

                //感想戦旋局図の移動
                KifuPlaySituationPrint();

                //こまのターンを変えて盤面表示
                BoardRewrite(kifuPlayGameProgram);

                if (turnEndAction != null)
                    turnEndAction();

                // Opens the end dialog when the last record move was just played.
                NextTurnMoveFinishAction();
            }
        }
    }

    void NextTurnMoveFinishAction()
    {
        if (kifuPlayTurn >= kifuData.kifu.Count)
            KifuPlayEnd();
    }

    /// <summary>
    /// The same button undoes a played move after a restart and steps the replay back before it.
    /// </summary>
    public void BackTurn()
    {
        if (playMode)
        {
            Matta();
        }
        else
        {
            if (animating) return;
            // At turn 0 there is nothing to undo.
            if (kifuPlayLog.Count <= 0) return;
            BackTurning();
        }
    }

    /// <summary>
    /// Stepping back from the end hides the end dialog and re-enables the start button.
    /// </summary>
    void BackTurnMoveFinishAction()
    {
        kifuPlayEndDialog.gameObject.SetActive(false);
        taikyokuStartButtonFilter.gameObject.SetActive(false);

        underButtonAnimator.gameObject.SetActive(false);
        underButtonAnimator.gameObject.SetActive(true);
    }

    //1手先に戻す（待った）
    public override void Matta()
    {
        if (playMode)
        {
            // With the dummy first move in place, log.Count 1 means only the dummy remains, and
            // undoing it would desync the log from the board.
            if (sengoOffsetMode && log.Count <= 1)
                return;

            base.Matta();
        }
    }

    //棋譜再生の局面を1手先に戻す
    void BackTurning()
    {
        GameProgram.Te te = kifuPlayLog[kifuPlayLog.Count - 1];
        kifuPlayGameProgram.gameSengo = (kifuPlayGameProgram.gameSengo == 0 ? 1 : 0);
        kifuPlayGameProgram.kyokumen.Back(kifuPlayGameProgram.gameSengo, te);

        if (moveAnimation && te._from.dan != 0)
        {
            //アニメーション
            var start = panelNodeArray[te._from.dan][te._from.suji].transform;
            var end = panelNodeArray[te._to.dan][te._to.suji].transform;
            // The source panel is made unselectable while the piece animates back to it.
            panelNodeArray[te._from.dan][te._from.suji].goAble = false;
            // The animation runs from the destination back to the source, the reverse of Move.
            StartCoroutine(MoveAnimation(te, end, start, end, TurnBackFinish));
        }
        else
        {
            TurnBackFinish(te);
        }
    }

    // 一手戻す処理
    void TurnBackFinish(GameProgram.Te te)
    {
        //ターンを戻す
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

    public void KifuPlayEnd()
    {
        kifuPlayEndDialog.gameObject.SetActive(true);
        // In tag modes the start button stays usable so a tag can continue from the end of the
        // record.
        if(!TagEditMode && !TagShowMode)
        {
            taikyokuStartButtonFilter.gameObject.SetActive(true);
        }
    }

    public void SkipToGameEndTurn()
    {
        SkipToTurn(kifuData.kifu.Count);
    }

    public void SkipToGameStartTurn()
    {
        SkipToTurn(0);
    }

    public void SkipToTurn()
    {
        // Text that does not parse as an integer is ignored; range limits are applied by the
        // overload.
        string num = skipTurnField.text;
        int turn = 0;
        if(int.TryParse(num,out turn))
        {
            SkipToTurn(turn);
        }
    }

    // 局面をジャンプする
    public void SkipToTurn(int targetTurn)
    {
        if (playMode)
        {
            Debug.Log("対局中に棋譜再生はできません");
            return;
        }

        if (animating) return;
        if (targetTurn == kifuPlayTurn) return;

        skipMode = true;

        bool baseMoveAnimation = moveAnimation;
        moveAnimation = false;

        // Out-of-range targets are clamped; 999 on an 87-move record becomes 87 and -5 becomes 0.
        targetTurn = Mathf.Clamp(targetTurn, 0, kifuData.kifu.Count);
        // Remembered so the matching end-of-step UI action runs once after the loop.
        bool forward = kifuPlayTurn < targetTurn ? true : false;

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

        moveAnimation = baseMoveAnimation;
        skipMode = false;

        // The only board redraw of the jump, since BoardRewrite is skipped while skipMode is set.
        BoardRewrite(kifuPlayGameProgram);
        underButtonAnimator.gameObject.SetActive(false);
        underButtonAnimator.gameObject.SetActive(true);
        if (forward) NextTurnMoveFinishAction();
        else BackTurnMoveFinishAction();

        KifuPlaySituationPrint();

        if (turnEndAction != null) turnEndAction();
    }

    //感想戦局面図の駒を動かす
    void KifuPlaySituationPrint()
    {

        //感想戦局面図のデータ書き換えは再生用の進行度で行うので、kifuPlayが先
        if (kifuPlayTurn <= 0)
        {
            SituationGaugePrint(0);
            return;
        }
    }

    public void AnimationActiveChenge()
    {
        moveAnimation = animationToggle.isOn;
    }

    public void DebugButtonChange()
    {
        debugParent.SetActive(!debugParent.activeSelf);
    }

    //----- 感想戦開始位置から対局を始める機能 -------------------------------
    //初期化
    public void InitializeKansouGameController()
    {
        // Fills the CPU level dropdown before the battle type buttons are shown.
        CpuSetUp();

        // The CPU cover is shown only for battle type 1, where both sides are human.
        if (battleTypeButtonCover)
        {
            battleTypeButtonCover.Select(battleType);
            cpuCover.gameObject.SetActive(battleType == 1);
        }


    }

    //感想戦AIスタート(Updateで呼ばれ続ける)
    public override void AI_Start()
    {
        // The CPU never moves during replay; only a restarted game lets it think.
        if (playMode)
        {
            base.AI_Start();
        }
    }

    private void CpuSetUp()
    {
        if (cpuLevelDd)
        {
            // Options start at index 1 of the name arrays, so dropdown option i shows name i + 1.
            for (int i = 1; i < ShogiSingleton.playerStrings.Length; i++)
            {
                switch (Language.NowLanguage)
                {
                    case Language.LANGUAGE.Japanese:
                        cpuLevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.playerStrings[i]));
                        break;
                    case Language.LANGUAGE.English:
                        cpuLevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.enplayerStrings[i]));
                        break;
                    case Language.LANGUAGE.Chinese:
                        cpuLevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.cnplayerStrings[i]));
                        break;
                    default:
                        cpuLevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.playerStrings[i]));
                        break;
                }
            }
            // The record's level selects the option, and the caption is set from name value + 1 to
            // match: level 2 shows name 3.
            cpuLevelDd.value = kifuData.level;
            switch (Language.NowLanguage)
            {
                case Language.LANGUAGE.Japanese:
                    cpuLevelDd.captionText.text = ShogiSingleton.playerStrings[cpuLevelDd.value + 1];
                    break;
                case Language.LANGUAGE.English:
                    cpuLevelDd.captionText.text = ShogiSingleton.enplayerStrings[cpuLevelDd.value + 1];
                    break;
                case Language.LANGUAGE.Chinese:
                    // For Chinese the caption Text is replaced with one using the Chinese font
                    // before its text is set.
                    if (FontManager.Incetanse != null)
                        cpuLevelDd.captionText = FontManager.Incetanse.ChinieseSetProp(cpuLevelDd.captionText);
                    cpuLevelDd.captionText.text = ShogiSingleton.cnplayerStrings[cpuLevelDd.value + 1];
                    break;
                default:
                    cpuLevelDd.captionText.text = ShogiSingleton.playerStrings[cpuLevelDd.value + 1];
                    break;
            }
        }
    }

    public void CPUlevelSet()
    {
        // Read by KansouRestart before base.Start so PlayerTypeInitialize sees the chosen level.
        kansouCPU = cpuLevelDd.value;
    }

    public void BattleTypeChenge(int index)
    {
        battleType = index;
        battleTypeButtonCover.Select(index);
        cpuCover.gameObject.SetActive(index == 1);
    }

    /// <summary>
    /// 配列の値型要素をコピーする
    /// </summary>
    public static T[][] ArrayClone<T>(T[][] origin) where T : struct
    {
        T[][] ret = new T[origin.Length][];

        for (int i = 0; i < origin.Length; i++)
        {
            ret[i] = new T[origin[i].Length];
            for (int j = 0; j < origin[i].Length; j++)
            {
                ret[i][j] = origin[i][j];
            }
        }

        return ret;
    }

    //DisplaySetUpから呼ばれます
    protected override void PlayerTypeInitialize()
    {
        PlayerType sente, gote;
        if (battleType == 0)
        {
            //先手後手
            if (kifuData.order == 0)
            {
                sente = PlayerType.Player;
                gote = (PlayerType)kansouCPU;
            }
            else
            {
                sente = (PlayerType)kansouCPU;
                gote = PlayerType.Player;
            }
        }
        else
        {
            // Any non-zero battle type makes both sides human, which also changes the labels in
            // DisplaySetUp and the level saved by GameEnd.
            sente = PlayerType.Player;
            gote = PlayerType.Player;
        }

        //盤面を逆転している時は逆転する
        if ((kifuData.order == 0 && flipSub) || (kifuData.order == 1 && !flipSub))
        {
            PlayerType temp = sente;
            sente = gote;
            gote = temp;
        }

        playerTypes = new PlayerType[] { sente, gote };
    }

    /// <summary>
    /// Packs the 9x9 board into a 256-entry array with row width 16 at index 16 * dan + suji, for
    /// example dan 3, suji 5 at 53; all other cells stay 0.
    /// </summary>
    public static short[] CreateSilverStarBoard(KOMAINF[][] board)
    {
        int width = 16;
        short[] kyokumen = new short[width * width];
        for (int dan = 9; dan >= 1; --dan)
        {
            for (int suji = 9; suji >= 1; --suji)
            {
                kyokumen[width * dan + suji] = (short)KyokumenUtil.ConvertKomaInf(board[dan][suji]);
            }
        }

        return kyokumen;
    }

    /// <summary>
    /// Each value is cast to a byte, keeping its low 8 bits, so 300 becomes 44.
    /// </summary>
    public static byte[] IntToByteArray(int[] array)
    {
        byte[] output = new byte[array.Length];

        for (int i = 0; i < array.Length; i++)
        {
            output[i] = (byte)array[i];
        }

        return output;
    }

    /// <summary>
    /// Pieces can be dropped only after a restart; replay input is ignored.
    /// </summary>
    public override void InsertKoma(PanelNode insertK, bool onlineEnemySelect = false)
    {
        if (playMode)
        {
            base.InsertKoma(insertK, false);
        }
    }

    /// <summary>
    /// Squares can be selected only after a restart.
    /// </summary>
    public override void SelectNode(PanelNode p, bool onlineEnemySelect = false)
    {
        if (playMode)
        {
            base.SelectNode(p, onlineEnemySelect);
        }
    }

    // 感想戦では、描画するときは gameProgram を使ってほしくないのでフラグで制御する
    protected override void BoardRewrite(GameProgram program)
    {
        // Skipped during a jump; SkipToTurn does one redraw when it finishes.
        if (!skipMode)
        {
            base.BoardRewrite(program);
        }
    }

    //感想戦リスタートボタン
    public void KansouRestart()
    {
        flipSub = FlipMode;

        //盤面のゲームオブジェクトを壊す
        for (int i = 0; i < panelNodeArray.Length; i++)
        {
            if (panelNodeArray[i] == null) continue;
            for (int j = 0; j < panelNodeArray[i].Length; j++)
            {
                if (panelNodeArray[i][j] == null) continue;
                Destroy(panelNodeArray[i][j].gameObject);
            }
        }
        //相手横捨て駒のゲームオブジェクトを壊す
        foreach (var item in handPanels) Destroy(item.gameObject);

        //リスタート前までの手数を引いておく
        maxTurn -= kifuPlayLog.Count;

        restart = true;

        if (!TagEditMode)
        {
            kifuPlayContents.SetActive(false);
            restartContents.SetActive(true);
        }

        // Must precede base.Start so the level is in place when PlayerTypeInitialize runs.
        CPUlevelSet();

        //スタート時とだいたい同じコードを
        base.Start();

        // Put back after base.Start so the restarted game keeps the view the user had.
        FlipMode = flipSub;

        //gameProgramの盤面情報を書き換え
        AI_SetUp();
        // Board and hand are deep-copied so moves in play never change the replay board.
        gameProgram.kyokumen.Board = ArrayClone(kifuPlayGameProgram.kyokumen.Board);
        gameProgram.kyokumen.Hand = ArrayClone(kifuPlayGameProgram.kyokumen.Hand);
        gameProgram.gameSengo = kifuPlayGameProgram.gameSengo;
        //人同士で後手番の棋譜なら、手数から手番を決める
        if((playerTypes[0] == PlayerType.Player && playerTypes[1] == PlayerType.Player && kifuData.order == 1))
        {
            // Two humans on an order-1 record take the side to move from move parity: 5 replayed
            // moves give side 1.
            gameProgram.gameSengo = kifuPlayLog.Count % 2;
        }

        TeBufUpdate();
        // The engine receives the replayed moves so it starts from the same position.
        if (enabledShogiEngine) MLayer.Instance().SetKyokumen(kifuPlayLog);

        // Set before DisplaySetUp so its playMode branch picks the labels.
        playMode = true;

        DisplaySetUp();
        BoardRewrite();
        // LastOuteUpdate runs with the side flipped and is then flipped back, so it is computed
        // with the other side set as the side to move.
        gameProgram.gameSengo = (gameProgram.gameSengo == 0 ? 1 : 0);
        LastOuteUpdate();
        gameProgram.gameSengo = (gameProgram.gameSengo == 0 ? 1 : 0);

        //棋譜再生初手が後手なら、局面にダミーの初手を1つ挿入
        if (gameProgram.gameSengo == 1 && kifuPlayLog.Count != 0)
        {
            log.Add(kifuPlayLog[kifuPlayLog.Count - 1]);
            sengoOffsetMode = true;
        }

        OuteLine();

        SituationGaugeActiveSet();

        //感想戦開始エフェクト
        startEffect.SetActive(true);

        //盤面を隠蔽している時にリスタートした場合は、反転し直して表示を整える
        if((playerTypes[0] == PlayerType.Player && playerTypes[1] == PlayerType.Player) && FlipMode)
        {
            Flip();
            Flip();
        }

        NextTurnStart();
        kifuPlayEndDialog.gameObject.SetActive(false);
    }

    /// <summary>
    /// Records the finished game as a local record whose moves are the replayed moves followed by
    /// the played moves without the dummy.
    /// </summary>
    protected override int GameEnd(int result, bool resignation , bool sennchite = false)
    {
        int ret = base.GameEnd(result, resignation, sennchite);

        // Set even when the base result is -1, so TagUpdate can still leave edit mode's result
        // screens.
        tagEditGameEnd = true;

        if (ret == -1)
        {
            return -1;
        }

        //対局時間を保存
        var span = System.DateTime.Now - gameStartTime;
        // Elapsed seconds below 0 or above 99999 are stored as 0.
        int time = (int)span.TotalSeconds;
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

        //保存
        List<GameProgram.Te> logData = new List<GameProgram.Te>(log);
        if (sengoOffsetMode && logData.Count > 0) logData.RemoveAt(0);
        string kifuString = TaikyokuLogManager.KifuToString(kifuPlayLog.ToArray()) + TaikyokuLogManager.KifuToString(logData.ToArray());
        // 0 is a normal finish, 1 resignation and 2 sennichite; sennichite wins when both flags
        // are set.
        int resign = 0;
        if (resignation) resign = 1;
        if (sennchite) resign = 2;

        int aiLevel = kansouCPU;
        //人vs人の場合-1
        if (playerTypes[0] == PlayerType.Player && playerTypes[1] == PlayerType.Player)
            aiLevel = -1;

        int kifuType = 1;
        // kifuType is 0 in shidou mode and 1 otherwise.
        if (ShogiSingleton.instance.gameSetting.shidouMode)
            kifuType = 0;

        if (kifuString != "")
        {
            kifuLocalUserData = new KifuLocalUserData(1, SaveData.GenerateId, kifuString, aiLevel, ret,
                kifuType, time, kifuPlayLog.Count + logData.Count, TaikyokuSetUpManager.senteType,
                resign, (gameProgram.gameSengo % 2 == 0) ? maxOuteCount[1] : maxOuteCount[0],
                Application.version, mattaSendFlg ? 1 : 0, 0, 0, string.Empty, string.Empty, string.Empty,
                System.DateTime.Now.ToString(), System.DateTime.Now.ToString(), 0);
        }
        else
        {
            // With no moves at all there is nothing to save, so the result button is hidden.
            kifuResultButton.gameObject.SetActive(false);
        }

        gameEnd = true;
        UnderButtonReposi();
        resultGuard.gameObject.SetActive(true);

        if (resultTimerGuard != null)
            resultTimerGuard.gameObject.SetActive(true);

        hintText.gameObject.SetActive(false);

        return ret;
    }

    /// <summary>
    /// Builds the evaluation graph: replay values come from gameSituationLog and, after a restart,
    /// played values from situationLog index 1 up to gameTurn - 1.
    /// </summary>
    public void SituationGraphPrint()
    {
        List<int> graphLog = new List<int>();

        int r = 1;
        // Values are negated when a CPU has sente and the human has gote.
        if (playerTypes[0] != PlayerType.Player && playerTypes[1] == PlayerType.Player)
            r = -1;

        if (playMode)
        {
            for (int i = 0; i < kifuPlayLog.Count; i++)
            {
                graphLog.Add(r * gameSituationLog[i]);
            }
            for (int i = 1; i < gameTurn; i++)
            {
                graphLog.Add(r * situationLog[i]);
            }
        }
        else
        {
            for (int i = 0; i < kifuPlayLog.Count; i++)
            {
                graphLog.Add(r * gameSituationLog[i]);
            }
        }
        situationGraphDialog.Print(graphLog.ToArray(), graphLog.Count);
    }

    /// <summary>
    /// Flips the sign on odd turns, so 120 at turn 3 becomes -120.
    /// </summary>
    protected override int SituationSet(int value)
    {
        return value * (gameTurn % 2 == 0 ? 1 : -1);
    }

    //待った画面の評価値はKansouGameの物を表示
    public override void UserKifuCheckButton()
    {
        // In replay, the record itself becomes the save candidate unless it was already saved, as
        // shown by the visible filter.
        if (!playMode)
        {
            if (userKifuSaveButtonFilter.activeSelf) return;
            CreateUserKifuData();
        }
        base.UserKifuCheckButton();


    }

    public override void UserKifuSaveSuccess()
    {
        if (playMode)
        {
            base.UserKifuSaveSuccess();
        }
        else
        {
            // The filter and the cleared data stop a second save of the same record.
            userKifuSaveButtonFilter.gameObject.SetActive(true);
            kifuLocalUserData = null;
        }
    }

    public void CreateUserKifuData()
    {
        // Describes the replayed record using the record's own level, result, time, count and
        // timestamps instead of values from play.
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
            (kifuPlayGameProgram.gameSengo % 2 == 0) ? maxOuteCount[1] : maxOuteCount[0],
            Application.version,
            mattaSendFlg ? 1 : 0,
            0,
            0,
            string.Empty,
            string.Empty,
            string.Empty,
            kifuData.insertDataTtime,
            kifuData.insertDataTtime,
            0);
    }

    /// <summary>
    /// Full game length, for example 10 replayed moves plus a 5-entry log with a dummy gives 14.
    /// </summary>
    public override int GetFullGameTurn()
    {
        int P1 = (kifuPlayLog != null) ? kifuPlayLog.Count : 0;
        int P2 = (log != null) ? log.Count : 0;
        int P3 = (sengoOffsetMode) ? -1 : 0;
        return P1 + P2 + P3;
    }

    void AdSet()
    {
        resultInterstitialAct();
        Debug.Log("PreloadInterstitial");
    }

    //ボタンでの広告表示
    void ButtonInterstitial(System.Action act)
    {
        // Stores the action so later ad callbacks can run it again.
        resultInterstitialAct = act;
        resultInterstitialAct();
    }

    void InterstitialShowReslt(bool result)
    {
        // When the interstitial did not succeed, ResultVideoJudge is scheduled through Invoke with
        // zero delay; the stored action runs in either case.
        if (!result)
        {
            Invoke("ResultVideoJudge", 0f);
        }
        resultInterstitialAct();
    }

    public void VideoShow()
    {
        // The reward callback only sets a flag; Update performs the undo.
        AdReward.Instance.RewardStart(GetItem);
    }

    public void GetItem()
    {
        videoFlg = true;
    }

    /// <summary>
    /// Opens the owned-undo dialog when the player has undo items and the ad dialog otherwise, but
    /// only on the player's turn, with moves to undo and nothing animating.
    /// </summary>
    public void MattaDialogJudge()
    {
        //待ったダイアログを表示するか判定
        if (playerTypes[0] != PlayerType.Player && log.Count == 1)
            return;

        //詰みありの表示中は無効
        if (animating || mattaCyecling || hintDemonStrationing) return;
        if (playerTypes[gameProgram.gameSengo] != PlayerType.Player)
            return;
        if (log.Count == 0)
            return;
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
        // The item count is not taken below 0.
        if (SaveData.HitHaveKey > 0)
            SaveData.HitHaveKey--;

        Matta();
        mattaHaveDialog.gameObject.SetActive(false);
    }

    /// <summary>
    /// Spends one undo from the per-game count and one from the server's daily count, each only if
    /// positive, then records the ad view in the game history.
    /// </summary>
    void VideoMatta()
    {
        if (mattaNum > 0)
            mattaNum--;
        Matta();




        // 待ったサーバー管理データ
        if (ServerSave.ServerVideoMattaOneDay > 0) ServerSave.ServerVideoMattaOneDay--;

        hintAdMobDialog.gameObject.SetActive(false);

        //広告見て待ったしたら履歴に保存
        var videoType = JALNEDOR.GameHistory.VideoType.Matta;
        // The title is picked by the video type value minus 1.
        JALNEDOR.GameHistory.InsertVideo(JALNEDOR.GameHistory.VideoTitleArray[(int)videoType - 1], (int)videoType, 0, 0, TaikyokuSetUpManager.cpuLevel, log.Count, 0, "", null, null);
    }

    void MattaGuardJudge()
    {
        if (mattaButtonGuard == null)
            return;

        // The undo button stays blocked while the human to move has not moved yet and at most two
        // entries are logged.
        if (gameProgram != null && !playerPlayed && playerTypes[gameProgram.gameSengo] == PlayerType.Player && log.Count <= 2)
        {
            mattaButtonGuard.SetActive(true);
        }
    }

    /// <summary>
    /// 対戦履歴画面に移動
    /// </summary>
    public void OnlineRecordScene()
    {
        // Platform 0 is passed to the record list, and the history stack is cleared, so
        // ReturnButton from there starts without earlier entries.
        int platform = 0; // 先手、後手

        OnlineRecordManager.userNameData = SaveData.UserName;

        OnlineRecordManager.generateIdData = SaveData.GenerateId;
        OnlineRecordManager.platformData = platform;
        OnlineRecordManager.opendRireki.Clear();

        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.OnlineRecord.ToString());
    }

    /// <summary>
    /// After the base setup, labels are rewritten: in play from player types, FlipMode and the CPU
    /// level; in replay from the record's order, names and ranks.
    /// </summary>
    protected override void DisplaySetUp()
    {
        base.DisplaySetUp();

        if (playMode)
        {
            //途中から検討
            bool playerSente = playerTypes[0] == PlayerType.Player && !netPlay || NetworkManagerCustom.Instance.isSente && netPlay;
            if (FlipMode) playerSente = !playerSente;

            if (playerTypes[0] == PlayerType.Player && playerTypes[1] == PlayerType.Player)
            {
                if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                {
                    FontManager.Incetanse.ChinieseSet(ref vsText);
                    FontManager.Incetanse.ChinieseSet(ref vsLevelText);
                }
                vsText.text = aiteString[(int)Language.NowLanguage];
                vsLevelText.text = playerNameString[(int)Language.NowLanguage];
            }
            else
            {
                if (FontManager.Incetanse != null)
                    FontManager.Incetanse.ChinieseSet(ref vsText);
                // The CPU level name uses index kansouCPU + 1, the same offset as the dropdown.
                vsText.text = aiteString[(int)Language.NowLanguage] + "\nCPU";

                switch (Language.NowLanguage)
                {
                    case Language.LANGUAGE.Japanese:
                        vsLevelText.text = ShogiSingleton.playerStrings[kansouCPU + 1] + "";
                        break;
                    case Language.LANGUAGE.English:
                        vsLevelText.text = ShogiSingleton.enplayerStrings[kansouCPU + 1] + "";
                        break;
                    case Language.LANGUAGE.Chinese:
                        if (FontManager.Incetanse != null)
                            FontManager.Incetanse.ChinieseSet(ref vsLevelText);
                        vsLevelText.text = ShogiSingleton.cnplayerStrings[kansouCPU + 1] + "";
                        break;
                    default:
                        vsLevelText.text = ShogiSingleton.playerStrings[kansouCPU + 1] + "";
                        break;
                }
            }

            if (playerSente)
            {
                if (playerSenteTextArray[0] && Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                    FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[0]);
                if (FlipMode)
                    playerSenteTextArray[0].text = senteString[(int)Language.NowLanguage];
                else
                    playerSenteTextArray[0].text = goteString[(int)Language.NowLanguage];

                if (playerSenteTextArray[1] && Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                    FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[1]);
                if (FlipMode)
                    playerSenteTextArray[1].text = goteString[(int)Language.NowLanguage];
                else
                    playerSenteTextArray[1].text = senteString[(int)Language.NowLanguage];
            }
            else
            {
                if (playerSenteTextArray[0] && Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                    FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[0]);
                if (FlipMode)
                    playerSenteTextArray[0].text = senteString[(int)Language.NowLanguage];
                else
                    playerSenteTextArray[0].text = goteString[(int)Language.NowLanguage];

                if (playerSenteTextArray[1] && Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                    FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[1]);
                if (FlipMode)
                    playerSenteTextArray[1].text = goteString[(int)Language.NowLanguage];
                else
                    playerSenteTextArray[1].text = senteString[(int)Language.NowLanguage];
            }
        }
        else
        {
            //棋譜再生
            bool playerSente = kifuData.order == 0;

            if (playerSente)
            {
                if (playerSenteTextArray[0] && Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                    FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[0]);
                if (FlipMode)
                    playerSenteTextArray[0].text = senteString[(int)Language.NowLanguage];
                else
                    playerSenteTextArray[0].text = goteString[(int)Language.NowLanguage];

                if (playerSenteTextArray[1] && Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                    FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[1]);
                if (FlipMode)
                    playerSenteTextArray[1].text = goteString[(int)Language.NowLanguage];
                else
                    playerSenteTextArray[1].text = senteString[(int)Language.NowLanguage];
            }
            else
            {
                if (playerSenteTextArray[0] && Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                    FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[0]);
                if (FlipMode)
                    playerSenteTextArray[0].text = senteString[(int)Language.NowLanguage];
                else
                    playerSenteTextArray[0].text = goteString[(int)Language.NowLanguage];

                if (playerSenteTextArray[1] && Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                    FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[1]);
                if (FlipMode)
                    playerSenteTextArray[1].text = goteString[(int)Language.NowLanguage];
                else
                    playerSenteTextArray[1].text = senteString[(int)Language.NowLanguage];
            }

            if (vsText && vsLevelText)
            {
                //相手の情報
                if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                    FontManager.Incetanse.ChinieseSet(ref vsText);
                // Player1's name and rank are shown when order 0 is flipped or order 1 is not,
                // otherwise player2's, so the opponent label follows the on-screen side after any
                // flip.
                if ((kifuData.order == 0 && FlipMode) || (kifuData.order == 1 && !FlipMode))
                { //kifu_orderの情報が間違っていたのでflipMode後でも正常に表示できるように変更
                    vsText.text = aiteString[(int)Language.NowLanguage] + "\n" + kifuData.player1Name;
                }
                else
                {
                    vsText.text = aiteString[(int)Language.NowLanguage] + "\n" + kifuData.player2Name;
                }
                switch (Language.NowLanguage)
                {
                    case Language.LANGUAGE.Japanese:
                        if ((kifuData.order == 0 && FlipMode) || (kifuData.order == 1 && !FlipMode))
                        { //kifu_orderの情報が間違っていたのでflipMode後でも正常に表示できるように変更
                            // Ranks are looked up in RankMaster by the stored level; the Chinese
                            // branch uses the English rank string.
                            vsLevelText.text = MyPageData.RankMaster[kifuData.player1level].rankString + "";
                        }
                        else
                        {
                            vsLevelText.text = MyPageData.RankMaster[kifuData.player2level].rankString + "";
                        }
                        break;
                    case Language.LANGUAGE.English:
                        if ((kifuData.order == 0 && FlipMode) || (kifuData.order == 1 && !FlipMode))
                        { //kifu_orderの情報が間違っていたのでflipMode後でも正常に表示できるように変更
                            vsLevelText.text = MyPageData.RankMaster[kifuData.player1level].rankStringEN + "";
                        }
                        else
                        {
                            vsLevelText.text = MyPageData.RankMaster[kifuData.player2level].rankStringEN + "";
                        }
                        break;
                    case Language.LANGUAGE.Chinese:
                        if (FontManager.Incetanse != null)
                            FontManager.Incetanse.ChinieseSet(ref vsLevelText);
                        if ((kifuData.order == 0 && FlipMode) || (kifuData.order == 1 && !FlipMode))
                        { //kifu_orderの情報が間違っていたのでflipMode後でも正常に表示できるように変更
                            vsLevelText.text = MyPageData.RankMaster[kifuData.player1level].rankStringEN + "";
                        }
                        else
                        {
                            vsLevelText.text = MyPageData.RankMaster[kifuData.player2level].rankStringEN + "";
                        }
                        break;
                    default:
                        if ((kifuData.order == 0 && FlipMode) || (kifuData.order == 1 && !FlipMode))
                        { //kifu_orderの情報が間違っていたのでflipMode後でも正常に表示できるように変更
                            vsLevelText.text = MyPageData.RankMaster[kifuData.player1level].rankString + "";
                        }
                        else
                        {
                            vsLevelText.text = MyPageData.RankMaster[kifuData.player2level].rankString + "";
                        }
                        break;
                }
            }

        }
    }

    //感想戦局面図用y軸データ作成
    private void CreateGameSituationLog()
    {
        int[] situations = new int[situationLog.Length];

        int kifu = kifuData.kifu.Count;

        for (int i = 0; i < kifu; i++)
        {
            situations[i] = situationLog[i];
        }

        if (kifu < situations.Length && kifu != 0)
        {
            situations[kifu] = situations[kifu - 1];
        }

        gameSituationLog = situations;
    }

    //感想戦局面図の引数をオーバーライド
    public void OnShowSituationOnline()
    {
        if (netPlay) return;
        if (!ShogiSingleton.instance.gameSetting.situationGauge) return;


        int stepSengo = kifuPlayGameProgram.gameSengo;
        if (hintAI[stepSengo] == null)
        {
            Debug.Log("ターン " + kifuPlayGameProgram.gameSengo + ": ヒントAIがいない");
            if (stepSengo >= 1)
                situationLog[stepSengo] = situationLog[stepSengo - 1];
            return;
        }

        StartCoroutine(ShowSituationOnline());
    }

    //感想戦局面図の引数をオーバーライド
    private IEnumerator ShowSituationOnline()
    {
        int currentNumMoves = GetFullGameTurn();


        //square1にリクエスト開始
        if (currentNumMoves == 0) yield break;
        bool runableThink = true;

        int? ret;
        while ((ret = hintAI[currentNumMoves % 2].TryGetSituation(runableThink)) == null)
        {
            yield return null;
        }

        int situation = ret.Value;

        //squar1から帰ってきたらターンが変わってないか確認する
        if (GetFullGameTurn() != currentNumMoves)
        {
            print("形勢の評価中にターンをまたいだ");
            //ターンが進んでたらなんか怖いのでターンストップ
            if (currentNumMoves > 0)
            {
                int n = 0;
                for (int i = currentNumMoves - 1; i >= 0; i--)
                {
                    if (situationLog[i] != 0)
                    {
                        n = situationLog[i];
                        break;
                    }
                }
                if (n != 0)
                    situationLog[currentNumMoves] = n;
            }
            yield break;
        }

        situation = SituationEdit(currentNumMoves, situation);
        situationLog[currentNumMoves] = situation;

        SituationGaugePrint(situation);
    }

    public override void Flip()
    {
        // Besides the base flip, this redraws labels, mirrors the board root and swaps the two
        // move-display panels, then redraws whichever board the current mode uses.
        base.Flip();

        if (!playMode)
        {
            DisplaySetUp();

            if (!FlipMode)
            {
                // A scale of -1, -1 rotates the board 180 degrees on screen; 1, 1 restores it.
                boardVector = new Vector3(1, 1, 1);
            }
            else
            {
                boardVector = new Vector3(-1, -1, 1);
            }
            boardRoot.localScale = boardVector;



            var t = teContents[0];
            teContents[0] = teContents[1];
            teContents[1] = t;

            BoardRewrite(kifuPlayGameProgram);

        }
        else
        {
            DisplaySetUp();

            if (!FlipMode)
            {
                boardVector = new Vector3(1, 1, 1);
            }
            else
            {
                boardVector = new Vector3(-1, -1, 1);
            }
            boardRoot.localScale = boardVector;
            var t = teContents[0];
            teContents[0] = teContents[1];
            teContents[1] = t;

            BoardRewrite(gameProgram);
        }
    }

    /// <summary>
    /// 付箋システム用初期化
    /// </summary>
    void TagInitialize()
    {
        Instance = this;
        MainManager.Instance.loadingObject.SetActive(false);

        // In show mode the static copy of the record from before must survive, so nothing is
        // rebuilt.
        if (TagShowMode)
        {
            return;
        }

        tagProcessOriginal.gameObject.SetActive(false);

        if (tagProcessList == null || tagProcessList.Count == 0)
        {
            tagProcessList = new List<TagProcess>();
            for (int i = 0; i < 9; i++)
            {
                TagProcess obj = Instantiate(tagProcessOriginal);
                obj.transform.SetParent(tagProcessOriginal.transform.parent);
                obj.transform.localPosition = tagProcessOriginal.transform.localPosition;
                obj.transform.localScale = tagProcessOriginal.transform.localScale;
                tagProcessList.Add(obj);
            }
        }

        tagProcessOriginalCreate.gameObject.SetActive(false);

        if (tagProcessListCreate == null || tagProcessListCreate.Count == 0)
        {
            tagProcessListCreate = new List<TagProcess>();
            for (int i = 0; i < 9; i++)
            {
                TagProcess obj = Instantiate(tagProcessOriginalCreate);
                obj.transform.SetParent(tagProcessOriginalCreate.transform.parent);
                obj.transform.localPosition = tagProcessOriginalCreate.transform.localPosition;
                obj.transform.localScale = tagProcessOriginalCreate.transform.localScale;
                tagProcessListCreate.Add(obj);
            }
        }

        TagTurn = 0;
        TagProcessTe = new List<GameProgram.Te>();
        tagCommentIf.text = string.Empty;

        // The list fetch is skipped when a tag is forced open; its dropdown stays as it was.
        if (!TagShowForce)
            OnlineTag.GetOnlineTagPlayList(OnlineRecordDto.play_id, (json) =>
            {
                var data = json.onlineTagList;
                if (data != null && data.Count != 0)
                {
                    List<Dropdown.OptionData> dataList = new List<Dropdown.OptionData>();
                    List<OnlineTagDto> shownList = new List<OnlineTagDto>();
                    for (int i = 0; i < data.Count; i++)
                    {
                        // Tags this user marked NG never appear in the dropdown.
                        if (IsNGTarget(data[i].id))
                            continue;

                        // Labels show the tag's turn plus 1 and mark tags not yet seen as New, so
                        // a tag at turn 19 reads "付箋 20手目".
                        dataList.Add(new Dropdown.OptionData("付箋 " + (data[i].tag_trun + 1) + "手目" + (IsNew(data[i].id, data[i].owner_id) ? " New" : string.Empty)));
                        shownList.Add(data[i]);
                    }
                    tagSelectDropdown.AddOptions(dataList);
                    tagDtoList = shownList;

                    // The first listed tag becomes current so the show and owner buttons have a
                    // target.
                    if (tagDtoList.Count != 0)
                        NowTagDtoSet();

                    tagSelectDropdown.transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    tagSelectDropdown.transform.parent.gameObject.SetActive(false);
                }
            }, () =>
            {
                // A failed fetch hides the dropdown, as an empty list does.
                tagSelectDropdown.transform.parent.gameObject.SetActive(false);
            });

        TagProcessTeKeep = new List<GameProgram.Te>();
        // TagTurn was just set to 0, so this copies every record move.
        for (int i = 0; i < kifuData.kifu.Count; i++)
        {
            if (i >= TagTurn)
                TagProcessTeKeep.Add(kifuData.kifu[i]);
        }

        if (TagShowForce)
        {
            TagShowButton();
            TagShowForce = false;
        }
    }

    /// <summary>
    /// 付箋システム用更新
    /// </summary>
    void TagUpdate()
    {
        normalButtonParent.gameObject.SetActive(!TagEditMode && !TagShowMode);
        tagEditButtonParent.gameObject.SetActive(TagEditMode);
        tagShowButtonParent.gameObject.SetActive(TagShowMode);
        restartContents.SetActive(restart && !TagEditMode && !TagShowMode);
        kifuButtonParent.SetActive(!TagEditMode);

        // 手順表示が限界まで使われていたらガードして付箋保存ができないようにする
        if (restart && TagEditMode && TagProcessTe != null && TagProcessTe.Count >= tagProcessListCreate.Count)
        {
            tagProcessLimitGuard.SetActive(true);
        }
        else
        {
            tagProcessLimitGuard.SetActive(false);
        }

        if (NowTagDto != null)
        {
            if (TagShowMode)
            {
                tagShowCommenText.text = NowTagDto.tag_comment;
                tagShowCommenText.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                tagShowCommenText.transform.parent.gameObject.SetActive(false);
            }
        }

        if (NowTagDto != null && NowTagDto.owner_id == SaveData.GenerateId)
        {
            tagSelectOwnerGuard.SetActive(false);
        }
        else
        {
            tagSelectOwnerGuard.SetActive(true);
        }

        if (NowTagDto != null)
        {
            // IsLike and IsNG return false for own or already marked tags, which shows the guards
            // and blocks a second like or NG.
            tagLikeGuard.gameObject.SetActive(!IsLike(NowTagDto.id, NowTagDto.owner_id));
            tagNGGuard.gameObject.SetActive(!IsNG(NowTagDto.id, NowTagDto.owner_id));
        }

        //付箋機能が停止中なら選択不可
        if (!ServerSave.IsOnlineTagUse)
        {
            tagSelectDropdown.transform.parent.gameObject.SetActive(false);
            tagButton.gameObject.SetActive(false);
        }

        // 付箋編集モード中、棋譜の再生が終わるとすぐに感想戦に戻ってしまうので
        // ダイアログを飛び越えて対局終了ダイアログを表示
        if (TagEditMode)
        {
            // Playing to the end in edit mode closes the result dialogs and shows the replay end
            // dialog instead, so the user can still save or retry.
            if (gameEnd || tagEditGameEnd)
            {
                resultGuard.gameObject.SetActive(false);
                endDialog.gameObject.SetActive(false);
                kifuPlayEndDialog.gameObject.SetActive(true);
                tagEditGameEnd = false;
                gameEnd = false;
            }
        }
    }

    /// <summary>
    /// 付箋システム用手順表示作成（TaikyokuのKansouGameと共有）
    /// </summary>
    public static void TagProcessSetDirect()
    {
        if (!TagEditMode)
            return;

        if (Instance != null)
            Instance.TagProcessSet();
    }

    /// <summary>
    /// 付箋システム用手順表示作成
    /// </summary>
    void TagProcessSet()
    {
        TagProcessTe = new List<GameProgram.Te>();

        List<GameProgram.Te> processTe = new List<GameProgram.Te>();
        for (int i = 0; i < kifuPlayLog.Count; i++)
        {
            processTe.Add(kifuPlayLog[i]);
        }

        int oneCount = 0;
        if (sengoOffsetMode) oneCount = 1;

        for (int i = oneCount; i < log.Count; i++)
        {
            processTe.Add(log[i]);
        }

        for (int i = 0; i < processTe.Count; i++)
        {
            if (i >= TagTurn)
                TagProcessTe.Add(processTe[i]);
        }
        
        for (int i = 0; i < tagProcessListCreate.Count; i++)
        {
            tagProcessListCreate[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < tagProcessList.Count; i++)
        {
            tagProcessList[i].gameObject.SetActive(false);
        }

        int all = 0;
        for (int i = 0; i < TagProcessTe.Count; i++)
        {
            // Steps past the ninth are not shown, though they stay in TagProcessTe.
            if (all >= tagProcessListCreate.Count)
                continue;

            int turn = i;
            string check = PrintCheck(turn);
            tagProcessListCreate[i].Initialize(turn + 1, TagProcessTe[turn].koma, check, this);
            tagProcessListCreate[i].gameObject.SetActive(true);
            tagProcessList[i].Initialize(turn + 1, TagProcessTe[turn].koma, check, this);
            tagProcessList[i].gameObject.SetActive(true);
            all++;
        }

        // The last step is shown separately as the current move.
        if (TagProcessTe.Count != 0)
        {
            int turn = TagProcessTe.Count - 1;
            var check = PrintCheck(turn);
            tagProcessNow.Initialize(turn + 1, TagProcessTe[turn].koma, check, this);
            tagProcessNow.gameObject.SetActive(true);
        }
        else
        {
            tagProcessNow.gameObject.SetActive(false);
        }
    }

    int OrderCheck(int turn)
    {
        int n = 0;

        // Even turns give 0 and odd turns give 1, used as the side when printing a move.
        if (turn % 2 == 1) n = 1;

        return n;
    }

    /// <summary>
    /// Generates the moves of the current played position into a 600-entry buffer and passes them
    /// to Print with the side from kifuStartTurn + turn.
    /// </summary>
    string PrintCheck(int turn)
    {
        GameProgram.Te[] moves = new GameProgram.Te[600];
        int size = 0;
        gameProgram.kyokumen.MakeMoves(gameProgram.gameSengo, ref size, ref moves);

        string check = "";
        GameProgram.Te te = TagProcessTe[turn];

        check = te.Print(OrderCheck(kifuStartTurn + turn), gameProgram.kyokumen, moves, size);

        return check;
    }

    public static bool IsNew(int id, string ownerId)
    {
        // A user's own tags are never new.
        if (ownerId == SaveData.GenerateId)
            return false;

        char ch = '_';
        if (!string.IsNullOrEmpty(SaveData.OnlineTagNewLog))
        {
            // The log is ids joined by underscores, as "12_40_"; empty pieces from the trailing
            // separator are skipped, and a listed id means the tag was seen.
            string[] ansTag = SaveData.OnlineTagNewLog.Split(ch);
            foreach (var tagId in ansTag)
            {
                if (!string.IsNullOrEmpty(tagId))
                {
                    int ans = 0;
                    int.TryParse(tagId, out ans);
                    if (id == ans)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// True only when the tag is not this user's and its id is not yet in the like log.
    /// </summary>
    public static bool IsLike(int id, string ownerId)
    {
        if (ownerId == SaveData.GenerateId)
            return false;

        char ch = '_';
        if (!string.IsNullOrEmpty(SaveData.OnlineTagLikeLog))
        {
            string[] ansTag = SaveData.OnlineTagLikeLog.Split(ch);
            foreach (var tagId in ansTag)
            {
                if (!string.IsNullOrEmpty(tagId))
                {
                    int ans = 0;
                    int.TryParse(tagId, out ans);
                    if (id == ans)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// True only when the tag is not this user's and its id is not yet in the NG log.
    /// </summary>
    public static bool IsNG(int id, string ownerId)
    {
        if (ownerId == SaveData.GenerateId)
            return false;

        char ch = '_';
        if (!string.IsNullOrEmpty(SaveData.OnlineTagNGLog))
        {
            string[] ansTag = SaveData.OnlineTagNGLog.Split(ch);
            foreach (var tagId in ansTag)
            {
                if (!string.IsNullOrEmpty(tagId))
                {
                    int ans = 0;
                    int.TryParse(tagId, out ans);
                    if (id == ans)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Unlike IsNG, this ignores the owner and only reports whether the id is in the NG log.
    /// </summary>
    public static bool IsNGTarget(int id)
    {
        char ch = '_';
        if (!string.IsNullOrEmpty(SaveData.OnlineTagNGLog))
        {
            string[] ansTag = SaveData.OnlineTagNGLog.Split(ch);
            foreach (var tagId in ansTag)
            {
                if (!string.IsNullOrEmpty(tagId))
                {
                    int ans = 0;
                    int.TryParse(tagId, out ans);
                    if (id == ans)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public static void SetNew(int id)
    {
        string ch = "_";
        // Appends the id with its separator, so 57 adds "57_"; nothing checks for an existing
        // entry.
        SaveData.OnlineTagNewLog += id + ch;
    }

    public static void SetLike(int id)
    {
        string ch = "_";
        SaveData.OnlineTagLikeLog += id + ch;
    }

    public static void SetNG(int id)
    {
        string ch = "_";
        SaveData.OnlineTagNGLog += id + ch;
    }

    /// <summary>
    /// ドロップダウン選択が切り替わったらデータベースを更新
    /// </summary>
    public void NowTagDtoSet()
    {
        // The dropdown index maps into tagDtoList because both were filled in the same order.
        NowTagDto = tagDtoList[tagSelectDropdown.value];
    }

    /// <summary>
    /// 付箋創立ボタン
    /// </summary>
    public void CreateTagButton()
    {
        if (TagEditMode)
        {
            tagCreateDialog.gameObject.SetActive(false);
            return;
        }

        TagTurn = kifuPlayLog.Count;
        TagEditMode = true;
        BattleTypeChenge(1);
        KansouRestart();

        tagCreateDialog.gameObject.SetActive(false);
    }

    /// <summary>
    /// 付箋新規保存ボタン
    /// </summary>
    public void SaveTagButton()
    {
        // A tag needs a comment or at least one step; with neither nothing is sent.
        if (string.IsNullOrEmpty(TagCommnet))
        {
            if (TagProcessTe == null || TagProcessTe.Count == 0)
            {
                return;
            }
        }

        MainManager.Instance.loadingObject.SetActive(true);

        if (!tagChange)
        {
            OnlineRecordDto d = OnlineRecordDto;
            // Inserts a new tag with this game's players and ranks, the start turn, the steps as a
            // record string and the comment; success shows a dialog and leaves edit mode after 2
            // seconds.
            OnlineTag.InsertOnlineTag(d.platform, d.play_order, d.play_id, SaveData.GenerateId, SaveData.OnlineRank, SaveData.UserName, d.rank, d.rank_enemy, d.name, d.name_enemy, TagTurn, TaikyokuLogManager.KifuToString(TagProcessTe.ToArray()), TagCommnet, (json) =>
            {
                MainManager.Instance.loadingObject.SetActive(false);
                tagSendResultDialog.gameObject.SetActive(true);
                Debug.Log("付箋の保存に成功しました");
                StartCoroutine(TagSceneResetRoutine());
            }, () =>
            {
                MainManager.Instance.loadingObject.SetActive(false);
                Debug.LogError("付箋の保存に失敗しました");
            });

            //感想戦付箋作成カウント
            SaveData.TagSaveCount++;
        }
        else
        {
            // Editing overwrites the current tag's turn, steps and comment.
            OnlineTag.UpdateOnlineTagOwner(NowTagDto.id, NowTagDto.play_id, NowTagDto.name, TagTurn, TaikyokuLogManager.KifuToString(TagProcessTe.ToArray()), TagCommnet, (json) =>
            {
                tagChange = false;
                MainManager.Instance.loadingObject.SetActive(false);
                tagSendResultDialog.gameObject.SetActive(true);
                Debug.Log("付箋上書きに成功しました");
                StartCoroutine(TagSceneResetRoutine());
            }, () =>
            {
                MainManager.Instance.loadingObject.SetActive(false);
                Debug.LogError("付箋の上書きに失敗しました");
            });
        }
    }

    IEnumerator TagSceneResetRoutine()
    {
        // The 2-second wait leaves the result dialog visible before the scene reloads.
        yield return new WaitForSeconds(2f);
        TagQuitButton();
    }

    /// <summary>
    /// コメント入力に渡す
    /// </summary>
    public void IFValueChanged()
    {
        TagCommnet = tagCommentIf.text;
    }

    /// <summary>
    /// 付箋の表示ボタンを押されたら付箋の情報を渡して棋譜再生を始める
    /// </summary>
    public void TagShowButton()
    {
        // Opening a tag marks it as seen so it loses its New label.
        if (IsNew(NowTagDto.id, NowTagDto.owner_id))
            SetNew(NowTagDto.id);

        TagShowMode = true;
        TagTurnKeep = kifuPlayTurn;
        kifuPlayTurn = NowTagDto.tag_trun;
        kifuStartTurn = NowTagDto.tag_trun;

        kifuData.kifu = new List<GameProgram.Te>();

        for (int i = 0; i < NowTagDto.tag_trun; i++)
        {
            kifuData.kifu.Add(TagProcessTeKeep[i]);
        }

        string createPro = string.Empty;
        if (kifuData.kifu.Count != 0)
        {
            createPro = TaikyokuLogManager.KifuToString(kifuData.kifu.ToArray());
        }

        // The prefix is serialized and joined to the tag's step string, then parsed back into one
        // move list.
        List<GameProgram.Te> pro = TaikyokuLogManager.StringToKifu(createPro + NowTagDto.tag_process);

        kifuData.kifu = new List<GameProgram.Te>();
        for (int i = 0; i < pro.Count; i++)
        {
            kifuData.kifu.Add(pro[i]);
        }

        ReturnKifuPlayMode();

        //付箋を見た履歴登録
        JALNEDOR.GameHistory.InsertTagHistory(NowTagDto.id, NowTagDto.play_id, null, null);
    }

    /// <summary>
    /// 付箋の変更ボタンを押されたらコメントを渡して作成モードに
    /// </summary>
    public void TagChangeButton()
    {
        // The stored comment is loaded before edit mode opens so the user edits rather than
        // retypes it.
        TagCommnet = NowTagDto.tag_comment;
        tagCommentIf.text = TagCommnet;
        tagChange = true;
        CreateTagButton();
    }

    /// <summary>
    /// 付箋の削除ボタンを押されたら付箋ステータスを棋譜再生
    /// </summary>
    public void TagDeleteButton()
    {
        if (isTagDelete)
            return;

        isTagDelete = true;
        MainManager.Instance.loadingObject.SetActive(true);
        // On success the scene resets after 2 seconds; on failure only the loading indicator is
        // hidden.
        OnlineTag.UpdateOnlineTagDelete(NowTagDto.id, NowTagDto.play_id, (json) =>
        {
            tagDeleteConfirmDialog.gameObject.SetActive(false);
            Debug.Log("付箋の削除に成功しました");
            StartCoroutine(TagSceneResetRoutine());
        }, () =>
        {
            MainManager.Instance.loadingObject.SetActive(false);
            Debug.LogError("付箋の削除に失敗しました");
        });
    }

    /// <summary>
    /// 付箋作成抜けるボタン
    /// </summary>
    public void TagQuitButton()
    {
        TagTurn = 0;
        TagProcessTe = new List<GameProgram.Te>();

        ReturnKifuPlayMode();
        TagEditMode = false;
        restart = false;
        TagUpdate();
    }

    /// <summary>
    /// 付箋作成やり直しボタン
    /// </summary>
    public void TagResetButton()
    {
        // Undoes the last played move and closes the end dialog so editing can continue.
        Matta();
        kifuPlayEndDialog.gameObject.SetActive(false);
    }

    /// <summary>
    /// 付箋のいいねボタン
    /// </summary>
    public void TagLikeButton()
    {
        if (NowTagDto == null)
            return;

        // The id is logged locally before the request, and the guard is shown right away, whatever
        // the server result.
        SetLike(NowTagDto.id);

        OnlineTag.UpdateOnlineTagLikeUP(NowTagDto.id, NowTagDto.play_id, (json) =>
        {
            Debug.Log("付箋のいいねに成功しました");
        }, () =>
        {
            Debug.LogError("付箋のいいねに失敗しました");
        });

        tagLikeGuard.gameObject.SetActive(true);
    }

    /// <summary>
    /// 付箋のNGボタン
    /// </summary>
    public void TagNGButton()
    {
        if (NowTagDto == null)
            return;

        // The id goes into the NG log, which hides the tag from the list after the reload done by
        // TagShowQuitButton.
        SetNG(NowTagDto.id);

        OnlineTag.UpdateOnlineTagNG(NowTagDto.id, NowTagDto.play_id, (json) =>
        {
            Debug.Log("付箋のNGに成功しました");
        }, () =>
        {
            Debug.LogError("付箋のNGに失敗しました");
        });

        tagNGDialog.gameObject.SetActive(false);
        TagShowQuitButton();
    }

    /// <summary>
    /// 付箋を見た後に元の情報に戻すボタン
    /// </summary>
    public void TagShowQuitButton()
    {
        TagShowMode = false;
        kifuPlayTurn = TagTurnKeep;
        kifuStartTurn = TagTurnKeep;
        kifuData.kifu = TagProcessTeKeep;
        ReturnKifuPlayMode();
    }

    /// <summary>
    /// キフプレイからホームに戻るボタン
    /// </summary>
    public void ReturnButton()
    {
        // The title flag wins over the history stack and is used once.
        if(TagReturnTitle)
        {
            TagReturnTitle = false;
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
        }

        else if (OnlineRecordManager.opendRireki.Count > 0)
        {
            // Pops the last history entry; sceneType 1 returns to OnlineSenkeiKifu and any other
            // value to the kifu setup.
            int index = 0;
            int ident = OnlineRecordManager.opendRireki.Count - 1;
            index = OnlineRecordManager.opendRireki[ident].sceneType;
            OnlineRecordManager.opendRireki.RemoveAt(ident);

            if (index == 1)
                SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.OnlineSenkeiKifu.ToString());
            else
            {
                // A player's record list is the kifu list's online tab.
                OnOffLineKifuManager.OnlineStart = true;
                SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.KifuplaySetUp.ToString());
            }
        }
        else
        {
            // With no history, the kifu setup scene is the default.
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.KifuplaySetUp.ToString());
        }
    }
}
