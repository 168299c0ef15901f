/*
 * Runs one shogi game on a Unity board: taps on board and hand panels become moves, computer sides
 * pick moves in a coroutine, and each move is applied, logged and drawn. A tap goes through
 * SelectNode or InsertKoma, which mark reachable squares with SelectEffect using the legal-move
 * buffer that TeBufUpdate fills. The chosen Te then passes through Move, which applies it to
 * gameProgram.kyokumen, records checks and repetitions and appends it to log, and then through
 * MoveFinish, often after a move animation, which hands the turn over, rebuilds the move buffer,
 * redraws and calls NextTurnStart. gameProgram.gameSengo, log, lastTeBuf, selectNode and
 * insertKoma are shared by these steps, so their order matters. Alongside this the class shows an
 * evaluation gauge and hints from one hintAI per side, undoes moves with Matta, builds the end
 * screen in GameEnd, and in online play forwards selections and moves through NetworkPlayer while
 * counting statistics in SaveData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JALNEDOR;
using Shogi.Model.Kyokumen;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新将棋の局面を操作するクラス
/// </summary>
public class GameMoveController : GameControllerBase
{
    /// <summary>
    /// Set to the most recently started controller in Start, so other code reaches the live game
    /// through it.
    /// </summary>
    public static GameMoveController Instance;
    public static bool DoublePointSend = true;

    /// <summary>
    /// Time of the previous networked Move call; Move compares the gap against
    /// ServerSave.GetDoublePointTime. Being a static DateTime it starts at DateTime.MinValue, so
    /// the first gap is huge and never counts as rapid.
    /// </summary>
    public static DateTime doublePointDt;
    /// <summary>
    /// Same timing as doublePointDt, but measured between MoveFinish calls.
    /// </summary>
    public static DateTime doublePointDt2;
    /// <summary>
    /// Tag sent with the rapid-move and double-move reports: MoveOnline sets it to 1 for moves
    /// received from the opponent, and the rapid-move checks reset it to 0.
    /// </summary>
    private int doubleGetType = 0;

    [SerializeField]
    OpeningBookManager openingBookManager;
    [SerializeField]
    private Text jousekiDebugText;
    //新進表で使用
    public static bool CPUvsCPUMode = false;                //ｺﾝﾋﾟｭｰﾀ同士の対戦モード。
    /// <summary>
    /// Used only when CPUvsCPUMode is on: PlayerTypeInitialize casts these two levels straight to
    /// PlayerType for sente and gote.
    /// </summary>
    public static int CPULevel1 = 7;
    public static int CPULevel2 = 1;

    /// <summary>
    /// Set true when OnShowSituation starts an evaluation; ShowSituation sets it back to false only
    /// when it prints a value.
    /// </summary>
    protected bool situationUsing;

    [SerializeField]
    [Header("----- GameMoveController -----")]
    private GameObject promateDialog;

    [SerializeField] protected Text endText = null;

    /// <summary>
    /// Holds the board panel the player picked, or after InsertKoma the hand panel picked for a
    /// drop; null means nothing is selected.
    /// </summary>
    protected PanelNode selectNode = null;//現在選択中のノード

    [HideInInspector]
    public bool gameEnd = false;        //ゲーム終了

    /// <summary>
    /// Panels currently showing the go-able marker, kept so the next SelectEffect can switch
    /// exactly these off without scanning the board.
    /// </summary>
    protected List<PanelNode> goAbleEffectPanels;   //行くことができるノードを

    /// <summary>
    /// Panels currently darkened by SelectEffect; cleared the same way as goAbleEffectPanels.
    /// </summary>
    private List<PanelNode> shadowEffectPanels;     //行くことができないノードを

    [SerializeField]
    private GameObject shadowBoard;                 //影をつける用のボード

    [SerializeField] private Button promateYesButton;     //成る selectNodeSE

    [SerializeField] private Button promateNoButton;       //ならない

    [SerializeField] private Button promateCancelButton;   //キャンセル

    /// <summary>
    /// Hand panel chosen for a drop. While it is set, the next tap on a go-able square in
    /// SelectNode builds a drop move instead of a board move.
    /// </summary>
    protected PanelNode insertKoma = null;

    #region effect
    ///////結果表示関連/////////
    //勝　敗　千　終
    [SerializeField] protected Sprite[] resultSprite = null;

    /// <summary>
    /// The three result sprite arrays (Japanese, English, Chinese) are indexed by GameEnd's
    /// finalResult (0, 1 or 2) and by ResultText.Timeup for draws by move limit, so each needs at
    /// least that many entries.
    /// </summary>
    [SerializeField] protected Sprite[] enresultSprite = null;

    [SerializeField] protected Sprite[] cnresultSprite = null;

    [SerializeField]private LineImage lineImagePrefab;          //進む方向
    [SerializeField] private GameObject[] hintRoots;            //1個以上あったらそれの一番上を有効にして残りを非表示
    [SerializeField] private Text mainHintText;                 //大きい方
    [SerializeField] private Text subHintText;                  //小さい方
    /// <summary>
    /// Number of valid entries in lastTeBuf for the side to move; MoveFinish treats 0 as that side
    /// having no move and ends the game.
    /// </summary>
    protected int lastTeNum;
    /// <summary>
    /// Legal moves of the side to move, refilled by TeBufUpdate after every move and undo;
    /// SelectEffect matches squares against these.
    /// </summary>
    protected GameProgram.Te[] lastTeBuf;
    protected DateTime gameStartTime;
    GameProgram.Te nowHintPrintTe;

    #endregion
    [SerializeField]
    private GameObject hintDemonStrationDialog;
    /// <summary>
    /// Checking moves found by LastOuteUpdate after the last move; SennchiteCheck reads it to count
    /// consecutive checks and OuteLine draws one line per entry.
    /// </summary>
    List<GameProgram.Te> lastOute;

    /// <summary>
    /// True while MattaCyecle is stepping moves back; SelectNode, Resignation, Matta and OnShowHint
    /// refuse input meanwhile.
    /// </summary>
    protected bool mattaCyecling = false;
    protected bool hintDemonStrationing = false;
    [SerializeField] protected Image thinkMeterImage = null;

    bool resultShownFlg = false;
    bool startAnimatedFlg = false;

    [SerializeField] private GameObject gameEndWinEffect;   //勝利エフェクト

    protected bool mattaSendFlg = false;

    /// <summary>
    /// Online only: SennchiteCheck adds one for every checking move made on this device's turn,
    /// another for the opponent's; neither is reset here.
    /// </summary>
    protected int onlineMyOuteCount = 0;             //連続王手

    protected int onlineEnemyOuteCount = 0;            //連続王手

    [SerializeField] protected Text hintText;
    #region 形勢
    [SerializeField] private Image situationGaugeImage;
    [SerializeField] private GameObject situationGaugeRoot;
    [SerializeField] private GameObject computingSituationText;//評価中テキスト

    /// <summary>
    /// Evaluation per full game turn, indexed by GetFullGameTurn; Start sizes it maxTurn + 1 so the
    /// entry for the last allowed turn exists. A 0 entry is treated as "no value" when
    /// ShowSituation looks back for the latest one.
    /// </summary>
    [HideInInspector]
    public int[] situationLog = null;
    /// <summary>
    /// False in tsume and tutorial modes; every MLayer call here is skipped when it is false.
    /// </summary>
    [HideInInspector]
    public bool enabledShogiEngine;

    /// <summary>
    /// Last value passed to SituationGaugePrint, after SituationEdit has fixed its sign.
    /// </summary>
    protected int nowSituation;
    #endregion
    /// <summary>
    /// Set when log grows past maxTurn and the game is drawn by move limit.
    /// </summary>
    protected bool maxTurnFlg;
    [SerializeField] protected GameObject touryouDialog = null;
    #region old GameController
    /// <summary>
    /// Each message array holds one entry per language in Japanese, English, Chinese order and is
    /// indexed by (int)Language.NowLanguage, so all three must keep that order and length.
    /// </summary>
    protected string[] ten1String = { "四回同じ局面が現れたので千日手です\n", "The same position appeared four times. Repetition of moves.\n", "出现了4次相同的局面，因此是千日手，\n由于" };
    protected string[] ten2String = { "は王手をかけていたので反則負けです", " gave perpetual check and loses by a foul.", "玩家为将军一方，所以是犯规输棋" };
    protected string[] touryouString = { "が投了しました", " resignation.", "方认输" };
    protected string[] katiString = { "の勝ちです", " win.", "获胜" };
    protected string[] timeOutString = { "の時間切れです", " Time out.", "时间到" };
    protected string[] tenhikiString = { "四回同じ局面が現れました。\n千日手が成立し、引き分けです", "The same aspect appeared four times. Draw by repetition of moves.", "出现了4次相同的局面。\n千日手成立，棋局为平局" };
    /// <summary>
    /// Japanese and English put maxTurn in front of this entry; Chinese places maxTurn between this
    /// entry and hikiwakeString2_ch, giving e.g. entry + "1000" + suffix.
    /// </summary>
    protected string[] hikiwakeString = { "手を超えたため、引き分けです", "It is a draw because it exceeded the regulation number.", "由于超过" };
    protected string hikiwakeString2_ch = "手棋，因此是平局";
    protected string[] turnString = { "ターン", "Turn", "回合" };
    protected string[] syozisuuString = { "所持数", "The number of possession", "持有数量" };
    protected string[] tedumeString = { "手詰め", "move mate", "走投无路" };
    protected string[] tyutoString = { "チュートリアル", "Tutorial", "教程" };
    protected string[] hayatumeString = { "早詰将棋", "Challenge", "早诘将棋" };
    protected string[] seikaiString = { "正解", "Answer", "解答正确" };
    protected string[] byouString = { "秒", "Seconds", "秒" };
    protected string[] temeString = { "手目", "move", "第" };
    protected string temeString2_ch = "手";
    protected string[] monnseikaiString = { "問正解", string.Empty, "问解答正确" };

    /// <summary>
    /// mattaNum below the header is the undo count MattaTextSet tests; 0 or less keeps
    /// mattaButtonGuard on.
    /// </summary>
    [Header("----- old GameController -----")]
    protected int mattaNum;
    [SerializeField] protected Text mattaNumText = null;
    [SerializeField] protected GameObject mattaButtonGuard = null;
    [SerializeField] protected GameObject mattaHaveButton = null;
    [SerializeField] protected GameObject mattaHaveDialog = null;
    [SerializeField] protected Text mattaHaveNumText = null;
    protected KifuLocalUserData kifuLocalUserData = null;
    public InputField kifuTitleInputField = null;
    [SerializeField] protected GameObject kifuResultDialog = null;
    [SerializeField] protected GameObject kifuResultDialogInputNull = null;
    [SerializeField] protected GameObject kifuResultDialogFull = null;
    [SerializeField] protected GameObject kifuResultDialogSuccess = null;
    [SerializeField] protected GameObject kifuResultButton = null;
    [SerializeField] protected GameObject resultGuard = null;
    [SerializeField] protected Animator resultAnimation = null;
    protected int resultDialogUp;
    [SerializeField] protected Image resultDialogButtonImage = null;
    [SerializeField] protected List<Sprite> resultDialogButtonSpriteList;
    [SerializeField] protected GameObject resultHeaderShadow = null;
    [SerializeField] protected GameObject resultBackFilter = null;
    [SerializeField] protected GameObject resultBackFilter2 = null;
    [SerializeField] protected GameObject resultBackFilter3 = null;
    [SerializeField] protected GameObject[] underButtons = null;
    [SerializeField] protected GameObject resultTimerGuard = null;
    [SerializeField] protected Text turnText = null;
    /// <summary>
    /// Line images drawn by OuteLine from a checking piece to its target; LineImageClear destroys
    /// their objects before new lines are drawn.
    /// </summary>
    private List<LineImage> lineImageList = new List<LineImage>(); //L字移動表現で使うimage

    /// <summary>
    /// Guard over the hint button: shown when hintOnePlay is 0 and after a hint has been displayed,
    /// hidden by Move when hints are unlimited or some remain.
    /// </summary>
    [SerializeField] protected GameObject hintGuard = null;//一局面でのヒント回数カウント
    [SerializeField] protected GameObject hintSale1 = null;//ヒント回数復活
    [SerializeField] protected GameObject hintSale2 = null;
    protected List<PanelNode> selectNodeList = new List<PanelNode>();//これビューのコントローラーで持っていいのかな？

    /// <summary>
    /// Consecutive checking moves per side: SennchiteCheck adds one when the mover gives check and
    /// sets the mover's count to 0 when it does not.
    /// </summary>
    protected int[] maxOuteCount = new int[2];//連続王手
    /// <summary>
    /// Same increment as maxOuteCount, but never reset to 0 here, so it keeps the running total of
    /// checking moves per side.
    /// </summary>
    protected int[] maxOuteCountRecode = new int[2];//めちゃネット将棋Onlineで勝敗条件として使われる
    /// <summary>
    /// One evaluation/hint engine per side, created by AI_SetUp only outside tsume and tutorial
    /// modes; entries stay null otherwise and the callers test for that.
    /// </summary>
    public SilverStarAI[] hintAI = new SilverStarAI[2];
    /// <summary>
    /// Move limit: when log.Count exceeds it (the 1001st move with 1000), Move ends the game in a
    /// draw.
    /// </summary>
    protected int maxTurn = 1000;
    /// <summary>
    /// Hints allowed per game, loaded from SaveData in Start: -1 means unlimited, 0 means none
    /// left, and a positive count is lowered by one each time ShowHint shows a move.
    /// </summary>
    protected int hintOnePlay = -1;//局面当たりのヒント回数
    #region 怪しい
    protected string senkeiSendData = string.Empty;
    protected List<int> senkeiUsedIDList = new List<int>();//定跡IDを入れる
    /// <summary>
    /// Optional rule on promotion: if it rejects the non-promoting move, SelectNode promotes
    /// without asking; if it rejects the promoting move, the dialog is skipped and the piece does
    /// not promote.
    /// </summary>
    protected Func<GameProgram.Te, bool> promoteRestriction;
    /// <summary>
    /// Previous Te accepted by Move; with IsOnlineMove on, a move equal to it is rejected and
    /// reported.
    /// </summary>
    protected GameProgram.Te lastTe = new GameProgram.Te(); //2回同じ駒を受け付けないようにするため
    /// <summary>
    /// Makes the rapid-move report from Move or MoveFinish go out at most once per controller.
    /// </summary>
    private bool doubleSend = false;
    /// <summary>
    /// Same once-only rule for the reports sent by DoubleErrorSend2.
    /// </summary>
    private bool doubleSend2 = false;
    #endregion
    #region めちゃ将棋
    /// <summary>
    /// Set by MoveOnline so the next Move treats its Te as the opponent's, and cleared at the start
    /// of MoveFinish.
    /// </summary>
    protected bool getTurn = false;            //分配フェーズをクリアしたか
    protected bool myTurn = false;             //自分の手番だったらtrue
    protected bool myEnd = false;
    /// <summary>
    /// myEnd and enemyEnd record which side's move MoveFinish last completed; with IsOnlineMove on,
    /// Move and MoveFinish accept a move only when the other side's flag is set, so no side moves
    /// twice in a row.
    /// </summary>
    protected bool enemyEnd = false;

    protected Action<GameProgram.Te> hintAction;

    /// <summary>
    /// Set once this device has made a move in an online game.
    /// </summary>
    protected bool netWorkFirstMoved = false;
    protected bool onlineTimeOutResult = false;
    #endregion

    #region 定跡
    /// <summary>
    /// 11 by 11 pattern that SenkeiCheck rebuilds from a formation data row before comparing it
    /// with the board.
    /// </summary>
    public KOMAINF[][] senkeiKomaINFArray;
    private SenkeiData senkeiData = new SenkeiData();
    [SerializeField] private Text senkeiText;
    [SerializeField] private SenkeiTextCopy senkeiTextCopy;
    #endregion

    #region イベントデータ保存用
    /////////////////////////////////矢倉戦法と対振り美濃戦法のチェック(qs04084)
    protected bool isIbisha = true;
    protected bool isIbisha_Enemy = true;
    protected bool ibishaChack = false;
    protected int senkeiType = 0; //0:なし, 1:矢倉, 2:美濃
    protected int shoteType = 0; //0:通常, 1:後手振り飛車, 2:先手振り飛車
    protected int ouPositionType = 0; //0:中央確保, 1:左囲い, 2:右囲い
    /// <summary>
    /// Rook and bishop promotions made on this device's turn online, counted by EventPromoteCheck
    /// from Move.
    /// </summary>
    protected int hiPromoteCount = 0;
    protected int kakuPromoteCount = 0;
    #endregion

    #endregion

    /// <summary>
    /// base.Start must run first so the board, gameProgram and the player types exist before the
    /// lists and logs below are set up.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        Instance = this;

        // One slot per possible full turn from 0 to maxTurn.
        situationLog = new int[maxTurn + 1];
        gameStartTime = DateTime.Now;
        goAbleEffectPanels = new List<PanelNode>();
        shadowEffectPanels = new List<PanelNode>();
        // A fresh repetition table per game; SennchiteCheck adds to it and MattaCyecle takes
        // entries back off.
        gameProgram.sennichiteCheckLog = new Dictionary<ulong, int>();
        // The engine is only used in ordinary games, not in tsume puzzles or the tutorial.
        enabledShogiEngine = !TumeshogiGameController.TumeshogiMode && !TumeshogiGameController.Tutorial;
        hintOnePlay = SaveData.HintOnePlay;

        // A game that starts with no hints left shows the guard at once.
        if (hintGuard != null && hintOnePlay == 0)
        {
            hintGuard.SetActive(true);
        }

        if (hintSale1 != null)
        {
            // hintSale1 and hintSale2 are shown or hidden together, so hintSale2 must be assigned
            // whenever hintSale1 is.
            if (SaveData.SaleHint == 1)
            {
                hintSale1.SetActive(true);
                hintSale2.SetActive(true);
            }
            else
            {
                hintSale1.SetActive(false);
                hintSale2.SetActive(false);
            }
        }
    }

    protected virtual void Update()
    {
        // Runs every frame so the result dialog slides smoothly toward the position set by
        // ResultDialogMove.
        ResutlDialogMoveCheck();

        if (computingSituationText != null)
        {
            // The "evaluating" text is shown only in human versus human games while the side to
            // move's hintAI is busy. enabledShogiEngine is tested before hintAI is touched, so in
            // tsume and tutorial modes, where the hintAI entries are null, the call is never
            // reached.
            computingSituationText.SetActive(playerTypes[0] == PlayerType.Player && playerTypes[1] == PlayerType.Player && enabledShogiEngine && hintAI[gameProgram.gameSengo].IsThinking());
        }
    }

    protected override void PlayerTypeInitialize()
    {
        PlayerType senteType = ShogiSingleton.instance.gameSetting.firstPlayer;
        PlayerType goteType = ShogiSingleton.instance.gameSetting.laterPlayer;

        // Computer-versus-computer mode ignores the game settings; with the default levels sente
        // becomes (PlayerType)7 and gote (PlayerType)1.
        if (CPUvsCPUMode)
        {
            senteType = (PlayerType)CPULevel1;
            goteType = (PlayerType)CPULevel2;
        }

        playerTypes = new PlayerType[2] { senteType, goteType };
    }

    /// <summary>
    /// メンバー変数の値をセットアップする。
    /// 2回目以降の設定変更でメンバー変数の設定をやり直すメソッド。
    /// </summary>
    protected void AI_SetUp()
    {
        // SS_Init is called before any AI is created so the engine is ready when they start.
        if (enabledShogiEngine)
        {
            //SilverStarAIのエラー回避 （とりあえず、ここに書くことにした。。。）
            MLayer.Instance().SS_Init();
        }

        // Replaces the array, so calling this again drops the previous hint engines.
        hintAI = new SilverStarAI[2];
        for (int i = 0; i < 2; ++i)
        {
            // Only computer seats get an entry in aiTable; human seats keep whatever was there.
            if (playerTypes[i] != PlayerType.Player)
            {
                aiTable[i] = SingletonMonoBehaviour<AIFactory>.Instance.Create(playerTypes[i], i);
            }
            if (!TumeshogiGameController.TumeshogiMode && !TumeshogiGameController.Tutorial)
            {
                // Every seat, human or not, gets a Cpu15 engine for hints and evaluation. The as
                // cast leaves the entry null if the factory returns something other than a
                // SilverStarAI.
                hintAI[i] = SingletonMonoBehaviour<AIFactory>.Instance.Create(PlayerType.Cpu15, i) as SilverStarAI;
            }
        }
    }

    /// <summary>
    /// 初期共通ゲーム開始メソッド。
    /// </summary>
    public virtual void AI_Start()
    {
        // NextTurnStart sets startAnimatedFlg, so once play has begun this call does nothing and a
        // turn is not started twice.
        if (startAnimatedFlg == true)
        {
            return;
        }

        // A human side to move needs nothing started; a computer side begins thinking through
        // NextTurnStart.
        if (playerTypes[gameProgram.gameSengo] != PlayerType.Player)
        {
            NextTurnStart();
        }
    }

    protected override void DisplaySetUp()
    {
        base.DisplaySetUp();
    }

    //クリックされたアクションを入れる
    /// <summary>
    /// オーバーライドして駒を動かす方法を増やす。通常はこれを呼び出す。
    /// </summary>
    public virtual void SelectNode(PanelNode p, bool onlineEnemySelect = false)
    {
        // Taps are ignored after the game ends and while sente's hint engine is thinking.
        if (gameEnd || (hintAI[0] != null && hintAI[0].IsThinking()))
        {
            return;
        }

        if (animating || mattaCyecling || hintDemonStrationing)
        {
            return;
        }

        // Online, local taps on the opponent's turn are dropped; replays of the opponent's taps
        // come in with onlineEnemySelect true and pass.
        if (netPlay && IsNetworkMyTurn != true && !onlineEnemySelect)
        {
            return;
        }

        // Tapping the selected panel again cancels the selection; the cancel is forwarded online
        // so both boards stay in step.
        if (selectNode == p) //既に選択中なら
        {
            BoardRewrite();
            selectNode = null;
            TutotialJudge(1, true);
            //NetWork感染
            if (netPlay && !onlineEnemySelect)
            {
                // 0 tells EnemyKomaSelectSend the panel is on the board, not in hand.
                EnemyKomaSelectSend(p, 0);
            }
            return;
        }
        else if (selectNode != null)//既に選択中の駒を変更するなら
        {
            selectNode.FlyAnimation(false);
            TutotialJudge(1, false);
        }
        else
        {
            TutotialJudge(-1, true);
        }

        // Taps do nothing while a computer seat is to move.
        if (playerTypes[gameProgram.gameSengo] == PlayerType.Player)
        {
            if (p.goAble == true)
            {
                // A hand piece was chosen earlier, so this tap drops it on p.
                if (insertKoma != null)
                {
                    // From (0, 0) marks a drop, and HandToBoardKoma turns the hand piece into the
                    // board code for the side to move.
                    GameProgram.Te te = new GameProgram.Te(
                            new GameProgram.Pos(0, 0),
                            new GameProgram.Pos(p.dan, p.suji),
                            gameProgram.kyokumen.HandToBoardKoma(gameProgram.gameSengo, insertKoma.komaInf));
                    Move(te);
                    insertKoma = null;
                }
                else
                {
                    var selectedPos = new GameProgram.Pos(selectNode.dan, selectNode.suji);
                    var movedPos = new GameProgram.Pos(p.dan, p.suji);
                    var promoteTe = new GameProgram.Te(selectedPos, new GameProgram.Pos(p.dan, p.suji), selectNode.komaInf, true);
                    var noPromoteTe = new GameProgram.Te(selectedPos, new GameProgram.Pos(p.dan, p.suji), selectNode.komaInf, false);

                    // 強制成りならプロモートの選択無しで成る
                    if (gameProgram.kyokumen.ForcePromote(selectedPos, movedPos, selectNode.komaInf, gameProgram.gameSengo) || (promoteRestriction != null && !promoteRestriction(noPromoteTe)))
                    {
                        // Forced promotion, or a restriction that forbids staying unpromoted,
                        // skips the dialog.
                        Move(promoteTe);
                    } else {
                        // The dialog opens only when the board rules allow promotion and any
                        // restriction allows it; otherwise the piece moves unpromoted.
                        if (gameProgram.kyokumen.PromateJudge(selectedPos, movedPos, selectNode.komaInf, gameProgram.gameSengo) && (promoteRestriction == null || promoteRestriction(promoteTe))) {

                        // Old listeners are removed first, or a button would also replay the moves
                        // captured by earlier dialogs.
                        promateYesButton.onClick.RemoveAllListeners();
                        promateNoButton.onClick.RemoveAllListeners();
                        promateCancelButton.onClick.RemoveAllListeners();

                            promateYesButton.onClick.AddListener(() =>
                            {
                                Move(promoteTe);
                                promateDialog.gameObject.SetActive(false);
                            });
                            promateNoButton.onClick.AddListener(() =>
                            {
                                Move(noPromoteTe);
                                promateDialog.gameObject.SetActive(false);
                            });

                            // Cancel calls SelectNode with the still-selected panel, which takes
                            // the "already selected" path above and clears the selection.
                            promateCancelButton.onClick.AddListener(() =>
                            {
                                SelectNode(selectNode, onlineEnemySelect);
                                promateDialog.gameObject.SetActive(false);
                            });

                        promateDialog.gameObject.SetActive(true);
                    }
                        else Move(noPromoteTe);
                }
                }
            }
            else
            {
                // The tap is forwarded before it is handled, so the other side sees the same
                // selection change.
                if (netPlay && !onlineEnemySelect)
                {
                    EnemyKomaSelectSend(p, 0);
                }

                // For sente (0) a tap on an enemy piece, and for gote (1) a tap on a sente piece,
                // only clears the selection: the side to move cannot pick the opponent's pieces.
                if ((gameProgram.gameSengo % 2 == 0 && GameProgram.IsEnemy(p.komaInf) && playerTypes[gameProgram.gameSengo] == PlayerType.Player) ||
                    (gameProgram.gameSengo % 2 == 1 && GameProgram.IsSelf(p.komaInf) && playerTypes[gameProgram.gameSengo] == PlayerType.Player))//もちごまがゴミ
                {
                    BoardRewrite();
                    selectNode = null;
                    insertKoma = null;
                }
                else
                {
                    // Any pending drop is abandoned when a board panel is picked.
                    insertKoma = null;
                    selectNode = p;
                    // Hand panels and empty squares are selected without the lifted animation.
                    if (!selectNode.isHand && selectNode.komaInf != KOMAINF.EMPTY)
                    {
                        selectNode.FlyAnimation(true);
                    }

                    // Matches a legal move that starts on the selected square and ends on (h, w);
                    // SelectEffect calls it at once, while selectNode still refers to p.
                    Func<int, int, GameProgram.Te, bool> jug =
                        (int h, int w, GameProgram.Te te) =>
                        te._from == new GameProgram.Pos(selectNode.dan, selectNode.suji)
                            && h == te._to.dan
                            && w == te._to.suji;

                    SelectEffect(jug);
                }
            }
        }
    }

    /// <summary>
    /// True only online when the server flag DoubleHandtFix is 1; it turns on the turn-alternation
    /// and repeated-move checks in Move and MoveFinish.
    /// </summary>
    protected bool IsOnlineMove
    {
        get {
            bool p = false;
                if (netPlay && ServerSave.DoubleHandtFix == 1)
                {
                    p = true;
                }
            return p;
        }
    }

    /// <summary>
    /// Reports a rejected online move. spot is 1 when called from Move and 2 from MoveFinish, and
    /// the id string joins the host id, the enemy play count plus one and the play id with
    /// underscores.
    /// </summary>
    protected void DoubleErrorSend2(string message, int spot)
    {
        if (GameController.DebugMode)
        {
            Debug.Log(message);
        }

        // Only the first rejection in a game is reported.
        if (doubleSend2)
        {
            return;
        }
        doubleSend2 = true;

        GameHistory.InsertOnlineError(
           NetworkManagerCustom.GetEnemyGenerateId(),
           $"{NetworkManagerCustom.HostGenerateId}_{NetworkManagerCustom.EnemyPlayCount + 1}_{NetworkManagerCustom.PlayIdCount}",
           SaveData.UserName, 3, doubleGetType, log.Count, spot, message);
    }

    public void MoveOnline(GameProgram.Te te)
    {
        // Marks the Te as the opponent's before Move runs, so Move's turn checks treat it that
        // way.
        getTurn = true;
        doubleGetType = 1;

        Move(te);

    }

    /// <summary>
    /// Applies one move to the position and the logs; MoveFinish, run directly or after the
    /// animation, hands over the turn. Returning early at any guard leaves the board, log and turn
    /// unchanged.
    /// </summary>
    protected override void Move(GameProgram.Te te)
    {
        // With IsOnlineMove on, myTurn is true for a local move and false for one from MoveOnline.
        if (IsOnlineMove == true)
        {
            if (getTurn == true)
            {
                myTurn = false;
            }
            else
            {
                myTurn = true;
            }

            // A local move is accepted only after the opponent's last move finished (enemyEnd),
            // and a received move only after ours did (myEnd).
            if (myTurn == true)
            {
                if (enemyEnd == false)
                {
                    DoubleErrorSend2("自分2連+1", 1);
                    return;
                }
            }
            else
            {
                if (myEnd == false)
                {
                    DoubleErrorSend2("相手2連+1", 1);
                    return;
                }
            }

            // A Te equal to the previous accepted one is rejected as a duplicate.
            if (te == lastTe)
            {
                DoubleErrorSend2("同じ駒+1", 1);
                return;
            }
        }
        // Updated for every move that gets this far, online or not.
        lastTe = te;
        #region 2回打ちチェック
        if (netPlay)
        {
            //2回打ちチェック
            if (ServerSave.DoublePointSend == 1 || ServerSave.DoublePointLimit == 1)
            {
                // Any exception in the timing check is swallowed and the move goes on.
                try
                {
                    // The timestamp is updated before the comparison, so each call measures from
                    // the previous call, even one later dropped by the limit.
                    var s = (DateTime.Now - doublePointDt);
                    doublePointDt = DateTime.Now;
                    // If, for example, GetDoublePointTime were 1 second, a move 0.4 s after the
                    // previous call would count as rapid.
                    if (s.TotalSeconds < ServerSave.GetDoublePointTime)
                    {
                        if (ServerSave.DoublePointSend == 1 && doubleSend == false)
                        {
                            doubleSend = true;

                            GameHistory.InsertOnlineError(
                               NetworkManagerCustom.GetEnemyGenerateId(),
                               NetworkManagerCustom.HostGenerateId + "_" +
                               (NetworkManagerCustom.EnemyPlayCount + 1) + "_" +
                               NetworkManagerCustom.PlayIdCount,
                               SaveData.UserName, 1, doubleGetType, log.Count, 0, s.TotalSeconds.ToString());
                        }
                        // With DoublePointLimit on, a rapid move is dropped entirely.
                        if (ServerSave.DoublePointLimit == 1)
                        {
                            Debug.Log("2連打ちを制限");
                            return;
                        }
                    }
                }
                catch
                {

                }
                // Reached only when one of the two server flags is on.
                doubleGetType = 0;
            }
        }
        #endregion
        // A Te whose destination rank is 0 ends the game with the side to move losing, since
        // GameEnd's first argument is the losing side.
        if (te._to.dan == 0)
        {
            GameEnd(gameProgram.gameSengo, false);
            return;
        }
        // The captured piece returned by the position is stored in the Te, which the log and undo
        // then carry.
        te.capure = gameProgram.kyokumen.Move(gameProgram.gameSengo, te);
        // The engine is given the same move so its position stays in step with the board.
        if (enabledShogiEngine)
        {
            MLayer.Instance().AddMove(te);
        }

        // The order matters: LastOuteUpdate needs the new position, and SennchiteCheck reads
        // lastOute and hashes the position while gameSengo is still the side that moved.
        LineImageClear();
        LastOuteUpdate();
        SennchiteCheck();
        // The move is logged after the repetition check; a game ended by that check still falls
        // through, and NextTurnStart then stops because gameEnd is set.
        log.Add(te);
        OnlineKansouGameController.TagProcessSetDirect();
        // MoveFinish is not reached on this path, so online the move is sent here before the draw
        // is declared.
        if (log.Count > maxTurn)
        {
            if (netPlay && gameEnd == false)
            {
                OnlineGameController.Instance.timerAnimating = true;
                NetworkPlayer.SetMove(te, 0, IsNetworkMyTurn);
                if (IsNetworkMyTurn == true)
                {
                    netWorkFirstMoved = true;
                }
            }
            maxTurnFlg = true;
            GameEnd(-1, false);
            return;
        }
        if (netPlay)
        {
            OnlineGameController.Instance.timerAnimating = true;

            // Promotion statistics count only this device's own moves.
            if (IsNetworkMyTurn == true)
            {
                netWorkFirstMoved = true;
                //自分の手番だったらプロモーション計測
                EventPromoteCheck(te);
            }
        }
        PanelShadowReset();
        // Drops (from rank 0) and games without move animation finish at once; board moves finish
        // in the animation's callback.
        if (moveAnimation && te._from.dan != 0)
        {
            var fromPosi = panelNodeArray[te._from.dan][te._from.suji].transform;
            var toPosi = panelNodeArray[te._to.dan][te._to.suji].transform;
            StartCoroutine(MoveAnimation(te, fromPosi, toPosi, fromPosi, (GameProgram.Te t) =>
            {
                MoveFinish(t);
            }));
        }
        else
        {
            MoveFinish(te);
        }

        // Runs right after the move starts, not after its animation, so the hint guard reflects
        // the hints left for the coming turn.
        if (hintGuard != null)
        {
            if (hintOnePlay == -1)
            {
                hintGuard.SetActive(false);
            }
            else if (hintOnePlay == 0)
            {
                hintGuard.SetActive(true);
            }
            else if (hintOnePlay > 0)
            {
                hintGuard.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Completes a move: checks turn order online, updates statistics, sends the move, passes the
    /// turn to the other side and starts that side's turn.
    /// </summary>
    protected override void MoveFinish(GameProgram.Te te)
    {
        // Cleared here so the next Move counts as local unless MoveOnline sets it again.
        getTurn = false;

        // The same alternation test as in Move, repeated in case the animation let another move
        // through meanwhile.
        if (IsOnlineMove == true)
        {
            if (myTurn == true)
            {
                if (enemyEnd == false)
                {
                    DoubleErrorSend2("自分2連+2", 2);
                    return;
                }
            }
            else
            {
                if (myEnd == false)
                {
                    DoubleErrorSend2("相手2連+2", 2);
                    return;
                }
            }

            // The flags record which side completed the move; the other side may move next.
            if (myTurn == true)
            {
                myEnd = true;
                enemyEnd = false;
            }
            else
            {
                enemyEnd = true;
                myEnd = false;
            }
        }

        // The statistics below run before gameSengo flips, so they still see the mover as the side
        // to move.
        SenkeiCheck(te);

        #region イベント系ゲームデータ計測
        IbiFuriChack();
        KomaUseChack(te);
        #endregion

        #region 2回打ちチェック
        if (netPlay)
        {
            if (netPlay)
            {
                //2回打ちチェック
                if (ServerSave.DoublePointSend == 1 || ServerSave.DoublePointLimit == 1)
                {
                    try
                    {
                        // Second rapid-move check, between MoveFinish calls; it only reports (type
                        // 2) and never drops the move.
                        var s = (DateTime.Now - doublePointDt2);
                        doublePointDt2 = DateTime.Now;
                        if (s.TotalSeconds < ServerSave.GetDoublePointTime)
                        {
                            if (ServerSave.DoublePointSend == 1 && doubleSend == false)
                            {
                                doubleSend = true;

                                GameHistory.InsertOnlineError(
                                   NetworkManagerCustom.GetEnemyGenerateId(),
                                   NetworkManagerCustom.HostGenerateId + "_" +
                                   (NetworkManagerCustom.EnemyPlayCount + 1) + "_" +
                                   NetworkManagerCustom.PlayIdCount,
                                   SaveData.UserName, 2, doubleGetType, log.Count, 0, s.TotalSeconds.ToString());
                            }
                        }
                    }
                    catch
                    {

                    }
                    doubleGetType = 0;
                }
            }

            // Online, every finished move is sent; the last argument tells whether it was this
            // device's own move.
            NetworkPlayer.SetMove(te, 0, IsNetworkMyTurn);
        }
        #endregion

        // The turn-end check runs while gameSengo still names this device's side.
        if (netPlay && OnlineGameController.Instance != null && IsNetworkMyTurn)
        {
            OnlineGameController.Instance.DenshoTurnEndCheck();
        }

        // From here on gameSengo is the side that will move next.
        gameProgram.gameSengo = (gameProgram.gameSengo == 0 ? 1 : 0);
        // The new side's legal moves must be built before the checkmate test and before
        // SelectEffect uses them.
        TeBufUpdate();
        // No legal moves for the new side to move ends the game with that side losing.
        if (lastTeNum == 0)
        {
            GameEnd(gameProgram.gameSengo, false);
        }
        BoardRewrite();
        SelectNodeEffectWrite(te);
        SituationWrite();
        selectNode = null;
        // Starts the computer's thinking or shows check lines for a human; it returns at once if
        // the game ended above.
        NextTurnStart();

        // After the flip, IsNetworkMyTurn refers to the coming move, so the turn-start check runs
        // when this device moves next.
        if (netPlay && OnlineGameController.Instance != null)
        {
            OnlineGameController.Instance.InitNetTime();

            if (IsNetworkMyTurn)
            {
                OnlineGameController.Instance.DenshoTurnStartCheck();
            }
        }

        if ((bool)SoundManager.instance)
        {
            // 必ず鳴る音だけ駒を置く音
            SoundManager.instance.CallSE(1);
        }
    }

    /// <summary>
    /// Called after the position changes but before gameSengo flips, so gameSengo is the side that
    /// just moved; the king targeted is the other side's.
    /// </summary>
    protected void LastOuteUpdate()
    {
        GameProgram.Pos senteKingPosi = new GameProgram.Pos();
        GameProgram.Pos goteKingPosi = new GameProgram.Pos();
        gameProgram.kyokumen.GetKingPosi(ref senteKingPosi, ref goteKingPosi);

        // Gote (1) moving targets sente's king, sente (0) moving targets gote's.
        GameProgram.Pos targetKingPosi = gameProgram.gameSengo % 2 == 1 ?
            senteKingPosi : goteKingPosi;//チェクしてるやつの手番のキングの位置

        // GetOute gets the other side's index and its king square; its result is what
        // SennchiteCheck and OuteLine treat as the checks on the board.
        lastOute = gameProgram.kyokumen.GetOute(
            gameProgram.gameSengo == 0 ? 1 : 0, targetKingPosi);
    }

    /// <summary>
    /// Counts consecutive checks, then counts the current position in the repetition table and ends
    /// the game on its fourth occurrence.
    /// </summary>
    protected void SennchiteCheck()
    {
        // A non-empty lastOute means the move just made gave check.
        if (lastOute.Count > 0)
        {
            maxOuteCount[gameProgram.gameSengo]++;
            maxOuteCountRecode[gameProgram.gameSengo]++;

            if (netPlay)
            {
                if (IsNetworkMyTurn)
                {
                    onlineMyOuteCount++;
                }
                else
                {
                    onlineEnemyOuteCount++;
                }
            }
        }
        else
        {
            // A quiet move breaks the mover's run of consecutive checks.
            maxOuteCount[gameProgram.gameSengo] = 0;
        }
        // The hash covers the full position and the side that just moved; MattaCyecle builds the
        // same key before stepping back so it can lower the right count.
        ulong hash = ZobristHashKeyGen.Instance.generateByFullState(gameProgram.kyokumen, gameProgram.gameSengo);

        if (gameProgram.sennichiteCheckLog.ContainsKey(hash))
        {
            gameProgram.sennichiteCheckLog[hash]++;
            // The first sighting stores 1, so the fourth sighting of the same position reaches 4
            // and ends the game.
            if (4 <= gameProgram.sennichiteCheckLog[hash])
            {
                // If the repeating move gave check, the checking side (the mover) loses; otherwise
                // the game is a draw (-1).
                if (lastOute.Count > 0)
                {
                    GameEnd(gameProgram.gameSengo, false, true);
                }
                else
                {
                    GameEnd(-1, false, true);
                }
            }
        }
        else
        {
            gameProgram.sennichiteCheckLog.Add(hash, 1);
        }
    }

    /// <summary>
    /// lastTeBuf等の手数情報を更新するメソッド。
    /// </summary>
    protected virtual void TeBufUpdate()
    {
        lastTeNum = 0;
        // A new 600-entry buffer each time; MakeMoves fills it for the side to move and sets
        // lastTeNum to the count used.
        lastTeBuf = new GameProgram.Te[600];
        gameProgram.kyokumen.MakeMoves(gameProgram.gameSengo, ref lastTeNum, ref lastTeBuf);
    }

    /// <summary>
    /// 最後に移動した駒を光らせるメソッド。
    /// </summary>
    /// <param name="te"></param>
    private void SelectNodeEffectWrite(GameProgram.Te te)
    {
        // Clears the previous move's highlight before marking the new one.
        for (int i = 0; i < selectNodeList.Count; ++i)
        {
            selectNodeList[i].SelectImageActiceChenge(false);
        }
        selectNodeList = new List<PanelNode>();

        // A drop has rank 0 as its source, so only its destination is highlighted.
        if (te._from.dan != 0)//盤上で移動
        {
            panelNodeArray[te._from.dan][te._from.suji].SelectImageActiceChenge(true);
            selectNodeList.Add(panelNodeArray[te._from.dan][te._from.suji]);
        }
        panelNodeArray[te._to.dan][te._to.suji].SelectImageActiceChenge(true);
        selectNodeList.Add(panelNodeArray[te._to.dan][te._to.suji]);
    }

    /// <summary>
    /// AIが思考を開始するメソッド。
    /// </summary>
    protected virtual void NextTurnStart()
    {
        // Set even if the game has ended, so AI_Start never starts play afterwards.
        startAnimatedFlg = true;
        if (gameEnd == true)
        {
            return;
        }

            // A computer seat starts thinking in the AI_Think coroutine after its best move is
            // reset; a human seat gets the check lines instead.
            if (playerTypes[gameProgram.gameSengo] != PlayerType.Player)
            {
                aiTable[gameProgram.gameSengo].InitializeBestTe();
                StartCoroutine(AI_Think(aiTable[gameProgram.gameSengo]));
            }
            else
            {
                OuteLine();
            }

        MattaTextSet();

        // Gauge and hints exist only in ordinary games.
        if (!TumeshogiGameController.Tutorial && !TumeshogiGameController.TumeshogiMode)
        {
            //configで設定されてたら形勢ゲージを表示
            if (netPlay)
            {
                // Online, the gauge updates only when the server-driven DenshoUsing mode is off
                // and at least one move was made.
                if (OnlineGameController.Instance != null && OnlineGameController.Instance.DenshoUsing == false && log.Count != 0)
                {
                    OnShowSituation();
                }
            }
            else
            {
                if (ShogiSingleton.instance.gameSetting.situationGauge)
                {
                    OnShowSituation();
                }
            }

            if (hintText != null)
            {
                hintText.gameObject.SetActive(false);
            }
            // Old hint text and marks are removed at the start of every game turn.
            HintMarkReset();
        }
    }

    /// <summary>
    /// Moves the think meter toward progressRate percent, never below minRate percent, rising by at
    /// most 0.3 of the bar per second.
    /// </summary>
    private void UpdateProgressGauge(int progressRate, int minRate)
    {
        if (thinkMeterImage)
        {
            if (progressRate < minRate)
            {
                progressRate = minRate;
            }
            const float speed = 0.3f;
            float add = Time.deltaTime * speed;
            // Example: target 40, fill 0.10 and a 0.02 s frame give Min(0.40, 0.106) = 0.106. If
            // the fill is above the target it drops straight to the target.
            thinkMeterImage.fillAmount = Mathf.Min(progressRate / 100.0f, thinkMeterImage.fillAmount + add);
        }
    }

    /// <summary>
    /// Chooses and plays a move for a computer seat: an opening-book move when one exists,
    /// otherwise the engine's move, while filling the think meter; with the gauge on it also waits
    /// for the other side's evaluation of the result.
    /// </summary>
    private IEnumerator AI_Think(AIBase ai)
    {
        // The book is tried only for AIs other than SilverStarAI.
        yield return new WaitForSeconds(turnInterbalTime);
        //定跡の設定を可能な場合はする
        if (openingBookManager && !(ai is SilverStarAI))
        {
            // Book entries for this position, side and full turn; each entry is a sequence whose
            // first Te is played.
            var bookList = openingBookManager.GetOpeningBook(gameProgram.kyokumen, gameProgram.gameSengo, GetFullGameTurn());
            if (bookList.Count > 0)
            {
                float progress = 0;
                float thinkTime = 0.5f;
                // About a quarter second of fake thinking: progress grows at twice real time until
                // it reaches 0.5, so the fill goes from 0 to 1.
                while (progress < thinkTime)
                {
                    progress += Time.deltaTime * 2;
                    if (thinkMeterImage)
                    {
                        thinkMeterImage.fillAmount = progress / thinkTime;
                    }
                    yield return null;
                }
                int randIndex = 0;
                // Random.Range with int arguments excludes the upper bound, so only the first two
                // entries are ever chosen, each half the time.
                if (bookList.Count > 1)
                {
                    randIndex = UnityEngine.Random.Range(0, 2);
                }
                Move(bookList[randIndex][0]);
                if (thinkMeterImage)
                {
                    thinkMeterImage.fillAmount = 0;
                }
                yield break;
            }
        }

        if (thinkMeterImage)
        {
            thinkMeterImage.fillAmount = 0;
        }

        // The engine's think starts at most once, after the checks below pass.
        bool startedThink = false;
        int progressRate = 0;
        bool enabledShowSituation = enabledShogiEngine && ShogiSingleton.instance.gameSetting.situationGauge;
        // With the gauge on, the meter's first 70 percent shows the move search and the rest the
        // evaluation.
        int firstMaxProgressRate = enabledShowSituation ? 70 : 100;
        while (true)
        {
            // 一手前の形勢ゲージの評価が終わっていなかったら処理を留める
            if (!startedThink)
            {
                // Thinking waits while MLayer is still busy, for example with the previous turn's
                // evaluation.
                if (!enabledShogiEngine || !MLayer.Instance().m_fIsThinking)
                {
                    // With the gauge on, a non-SilverStarAI also waits for its own side's hint
                    // engine to return a value.
                    if (!enabledShowSituation || ai is SilverStarAI || hintAI[ai.GetTurn()].TryGetSituation(true) != null)
                    {
                        startedThink = true;
                        ai.Think(gameProgram.kyokumen);
                    }
                    yield return null;
                }
            }

            // The reported progress is only allowed to grow.
            progressRate = startedThink ? Mathf.Max(progressRate, ai.GetProgressRate()) : progressRate;
            // progressRate / 100 is integer division, so the target stays 0 (raised to the 40
            // percent floor) until progress reaches 100, then jumps to firstMaxProgressRate.
            UpdateProgressGauge(progressRate / 100 * firstMaxProgressRate, 40);

            yield return null;

            // Leaves the loop as soon as the AI reports 100.
            if (progressRate == 100) break;
        }
        GameProgram.Te bestTe = ai.GetBestMove();

        // 形勢ゲージの追加処理
        int turn = ai.GetTurn() ^ 1;
        // The move is passed to MLayer and the other side's hint engine (turn = own side ^ 1)
        // evaluates the new position; resetting progressRate makes the loop below wait for it.
        // With the gauge off it stays 100 and the move is played at once.
        if (enabledShowSituation) // 形勢表示オンなら
        {
            MLayer.Instance().AddMove(bestTe);
            // 今のボードを評価する
            hintAI[turn].TryGetSituation(true);
            progressRate = 0;
        }

        // 次に評価中のAIが評価終了するまで処理を止める。
        while (true)
        {
            // At 100 the evaluation is done and the move can be played.
            if (progressRate == 100)
            {
                if (enabledShowSituation)
                {
                    // The same MLayer call Matta makes, here for one move, before Move hands
                    // bestTe to MLayer again.
                    MLayer.Instance().SS_Mata(1, true);
                }
                // The step is taken from the frame that began the fill and reused for every frame
                // of it.
                float plusNum = Time.deltaTime * 3.0f;
                while (thinkMeterImage && thinkMeterImage.fillAmount < 1)
                {
                    thinkMeterImage.fillAmount = Mathf.Min(1, thinkMeterImage.fillAmount + plusNum);
                    yield return null;
                }
                // Played through Move, the same path a human move takes.
                Move(bestTe);
                yield return new WaitForSeconds(0.1f);
                if (thinkMeterImage)
                {
                    thinkMeterImage.fillAmount = 0;
                }
                yield break;
            }
            yield return null;
            // Progress now comes from the evaluating hint engine.
            progressRate = Mathf.Max(progressRate, hintAI[turn].GetProgressRate());
            // Again integer division: the target stays at firstMaxProgressRate (70) until the
            // evaluation reports 100, then becomes 100.
            UpdateProgressGauge(firstMaxProgressRate + (progressRate / 100 * (100 - firstMaxProgressRate)), 80);
        }
    }

    protected override void BoardRewrite()
    {
        BoardRewrite(gameProgram);
    }

    /// <summary>
    /// Redraws every square from program's board and removes all selection, move and shadow marks;
    /// derived classes can pass another GameProgram.
    /// </summary>
    protected virtual void BoardRewrite(GameProgram program)
    {
        // Ranks run from 1 to height and files from 9 down to 1; index 0 holds no square.
        for (int dan = 1; dan < GameControllerBase.height + 1; ++dan)
        {
            for (int suji = 9; suji >= 1; --suji)
            {
                //とりあえず行くことができるノードを消す
                panelNodeArray[dan][suji].SetInfo(dan, suji, program.kyokumen.Board[dan][suji], false, this);
                panelNodeArray[dan][suji].GoAbleImageActiveChenge(false, false);
                panelNodeArray[dan][suji].ShadowEffectActiveChenge(false);
                panelNodeArray[dan][suji].FlyAnimation(false);
            }
        }
        // The board-wide shadow is hidden along with the per-square marks.
        shadowBoard.gameObject.SetActive(false);//盤面の白黒タイルを消す

        goAbleEffectPanels = new List<PanelNode>();
        shadowEffectPanels = new List<PanelNode>();

        if (selectNode != null)
        {
            selectNode.FlyAnimation(false);
        }

        // The base class's TeWrite runs last, on the freshly reset board.
        TeWrite(program);
    }

    /// <summary>
    /// Marks the squares that the current selection can reach, judged by jug against lastTeBuf, and
    /// darkens the rest; any earlier marks are removed first.
    /// </summary>
    public virtual void SelectEffect(Func<int, int, GameProgram.Te, bool> jug)
    {
        // Only the panels remembered from the previous call are switched off.
        for (int i = 0; i < goAbleEffectPanels.Count; i++)
        {
            goAbleEffectPanels[i].GoAbleImageActiveChenge(false, false);
        }
        for (int i = 0; i < shadowEffectPanels.Count; i++)
        {
            shadowEffectPanels[i].ShadowEffectActiveChenge(false);
        }

        // A null selection just leaves the board without marks.
        goAbleEffectPanels = new List<PanelNode>();
        shadowEffectPanels = new List<PanelNode>();
        if (selectNode == null)
        {
            return;
        }
        // An empty selection gets no marks; the else branch resets it instead.
        if (selectNode.komaInf != KOMAINF.EMPTY)
        {
            if (ShogiSingleton.instance.gameSetting.movesMark)
            {
                //有効だったら選択されている駒以外影をつける
                //このShadowBoardは盤面のプレハブ

                if (ShogiSingleton.instance.gameSetting.goAbleMark == 0)
                {
                    // The board-wide shadow goes on only when move marks are on and goAbleMark is
                    // 0, and online only on this device's turn.
                    shadowBoard.transform.SetAsLastSibling();
                    if (!netPlay || (netPlay && IsNetworkMyTurn))
                    {
                        shadowBoard.gameObject.SetActive(true);
                    }
                }
            }

            // The selected panel is drawn above the shadow.
            selectNode.transform.SetAsLastSibling();
            for (int dan = 1; dan < GameControllerBase.height + 1; dan++)
            {
                for (int suji = 1; suji < GameControllerBase.width + 1; suji++)
                {
                    // Each square is tested against every legal move, so a square that no move
                    // reaches is darkened once per move checked.
                    for (int move = 0; move < lastTeNum; move++)
                    {
                        // The selected square itself is never marked.
                        if (panelNodeArray[dan][suji] == selectNode)
                        {
                            continue;
                        }
                        // Squares holding the mover's own pieces can never be destinations.
                        if (!GameProgram.IsSelf(gameProgram.gameSengo, panelNodeArray[dan][suji].komaInf))
                        {
                            panelNodeArray[dan][suji].FlyAnimation(false);
                            // The first matching move marks the square go-able and skips the rest
                            // of that move's test.
                            if (jug(dan, suji, lastTeBuf[move]))
                            {
                                PanelNode goAblePanel = panelNodeArray[dan][suji];
                                goAblePanel.ShadowEffectActiveChenge(false);
                                goAblePanel.GoAbleImageActiveChenge(true, gameProgram.gameSengo % 2 == 1);
                                goAblePanel.transform.SetAsLastSibling();
                                goAbleEffectPanels.Add(goAblePanel);
                                continue;
                            }
                        }
                        // goAble is read from the panel as it stands, so a square already marked
                        // go-able by an earlier move is not darkened.
                        if (!panelNodeArray[dan][suji].goAble)
                        {
                            panelNodeArray[dan][suji].ShadowEffectActiveChenge(true);
                            shadowEffectPanels.Add(panelNodeArray[dan][suji]);
                        }
                    }
                }
            }
        }
        else
        {
            // Selecting an empty panel clears the shadow and puts the panel back in place.
            shadowBoard.gameObject.SetActive(false);
            selectNode.PosiReset();
        }
    }

    /// <summary>
    /// オーバーライドして駒を動かす方法を増やす。通常はこれを呼び出す。
    /// </summary>
    /// <param name="insertK"></param>
    public virtual void InsertKoma(PanelNode insertK, bool onlineEnemySelect = false)
    {
        // Only the hand of the side to move can be used, and only by a human seat.
        if (insertK.handPlayerIndex != gameProgram.gameSengo || playerTypes[gameProgram.gameSengo] != PlayerType.Player)
        {
            return;
        }

        // Online, local taps on the opponent's turn are ignored; replays carry onlineEnemySelect
        // true.
        if (netPlay && !IsNetworkMyTurn && !onlineEnemySelect)//めこん通信
        {
            return;
        }

        // The tapped panel is kept here because insertK may be set to null below, while the
        // network still needs the panel.
        PanelNode saveSelectNode = insertK;

        // A second tap on the chosen hand piece cancels it: with insertK null, selectNode and
        // insertKoma both become null and SelectEffect only clears marks.
        if (insertKoma == insertK) //既に選択していたら
        {
            insertK.FlyAnimation(false);
            insertK = null;
            shadowBoard.gameObject.SetActive(false);
            TutotialJudge(-1, false);
        }
        else
        {
            TutotialJudge(1, false);
        }

        if (selectNode != null)
        {
            selectNode.FlyAnimation(false);
        }

        // The hand panel becomes the selection, so SelectEffect treats it like a selected board
        // piece.
        selectNode = insertK;
        if (insertK)
        {
            insertK.FlyAnimation(true);
        }

        // jug is only called when selectNode is not null, which here means insertK is not null
        // either.
        Func<int, int, GameProgram.Te, bool> jug =

            (int h, int w, GameProgram.Te te) =>
            {
                // A square qualifies when it is empty and a legal drop (source rank 0) lands there
                // with a piece whose base type equals the hand panel's piece.
                return (gameProgram.kyokumen.Board[h][w] == KOMAINF.EMPTY
                && te._to.dan == h
                && te._to.suji == w
                && GameProgram.defaultType[(int)te.koma] == insertK.komaInf
                && te._from.dan == 0
                );
            };

        SelectEffect(jug);

        insertKoma = insertK;

        //NetWork感染
        if (netPlay && !onlineEnemySelect)
        {
            // 1 tells EnemyKomaSelectSend the panel is in hand.
            EnemyKomaSelectSend(saveSelectNode, 1);
        }
    }

    /// <summary>
    /// Starts an evaluation of the current position for the gauge when allowed.
    /// </summary>
    public void OnShowSituation()
    {
        // Online, the gauge is only used when the server flag DenshoSituationUse is not 0.
        if (ServerSave.DenshoSituationUse == 0 && netPlay)
        {
            return;
        }

        if (!ShogiSingleton.instance.gameSetting.situationGauge)
        {
            return;
        }

        // index is the side to move, 0 or 1.
        int index = gameProgram.gameSengo;
        if (hintAI[index] == null)
        {
            Debug.Log("ターン " + gameProgram.gameSengo + ": ヒントAIがいない");
            // Without a hint engine the log entry is copied from the previous index, so for gote
            // entry 0 is copied into entry 1.
            if (index >= 1)
            {
                situationLog[index] = situationLog[index - 1];
            }
            return;
        }

        situationUsing = true;
        StartCoroutine(ShowSituation());
    }

    /// <summary>
    /// Polls the hint engine until it gives a value, then logs and shows it; if the game turn
    /// changes meanwhile, it logs an older value instead and shows nothing.
    /// </summary>
    private IEnumerator ShowSituation()
    {
        int currentNumMoves = GetFullGameTurn();
        // There is nothing to evaluate before the first move.
        if (currentNumMoves == 0)
        {
            yield break;
        }

        // Only in human versus human games may TryGetSituation start a new evaluation itself.
        bool runableThink = playerTypes[0] == PlayerType.Player && playerTypes[1] == PlayerType.Player;
        int situation;
        // The engine used is picked by the parity of the full turn.
        int? ret = hintAI[currentNumMoves % 2].TryGetSituation(runableThink);
        // null means no value yet; the coroutine tries again every frame.
        while (ret == null)
        {
            yield return null;
            ret = hintAI[currentNumMoves % 2].TryGetSituation(runableThink);
        }
        situation = ret.Value;

        // 評価中にターンをまたいだときは保存された最後の評価値をログにする
        if (GetFullGameTurn() != currentNumMoves)
        {
            // The turn changed while the value was being computed: the newest non-zero entry
            // before this turn is logged for it, and the gauge keeps its old value.
            print("形勢の評価中にターンをまたいだ");
            if (currentNumMoves > 0)
            {
                int lastValue = 0;
                for (int key = currentNumMoves - 1; key >= 0; --key)
                {
                    if (situationLog[key] != 0)
                    {
                        lastValue = situationLog[key];
                        break;
                    }
                }
                if (lastValue != 0)
                {
                    situationLog[currentNumMoves] = lastValue;
                }
            }
            yield break;
        }
        // The sign is fixed before logging so the log and the gauge agree.
        situation = SituationEdit(currentNumMoves, situation);
        situationLog[currentNumMoves] = situation;

        SituationGaugePrint(situation);
        situationUsing = false;
    }

    /// <summary>
    /// Flips the engine's value so its sign has one fixed meaning whatever the seats: human vs
    /// human negates on odd turns, computer vs computer on even turns, and a mixed game when the
    /// seat at currentNumMoves % 2 is a computer.
    /// </summary>
    protected int SituationEdit(int currentNumMoves, int situation)
    {
        if(playerTypes[0] == PlayerType.Player && playerTypes[1] == PlayerType.Player)
        {
            if (currentNumMoves % 2 == 1)
            {
                situation *= -1;
            }
        }
        else if(playerTypes[0] != PlayerType.Player && playerTypes[1] != PlayerType.Player)
        {
            // Example: two computers at turn 4 (even) get the value negated, at turn 5 unchanged.
            if (currentNumMoves % 2 == 0)
            {
                situation *= -1;
            }
        }
        else if(playerTypes[currentNumMoves % 2] != PlayerType.Player)
        {
            // Example: human sente and computer gote at turn 3, index 1 is the computer, so the
            // value is negated.
            situation *= -1;
        }

        return situation;
    }

    protected virtual int SituationSet(int value)
    {
        // Even full turns keep the value, odd ones negate it: 300 at turn 5 becomes -300.
        var a = (GetFullGameTurn() % 2 == 0 ? 1 : -1);
        return value * a;
    }

    protected void SituationGaugePrint(int situation)
    {
        const float width = 10000;
        // Maps -10000..10000 onto 0..1: 2000 gives 0.6 and -3000 gives 0.35.
        float rate = 0.5f + ((situation / width) * 0.5f);
        // Values below -10000 show 0.05 and above 10000 show 0.95; -10000 and 10000 themselves
        // still give 0 and 1.
        if (rate < 0)
        {
            rate = 1 / 20.0f;
        }
        if (rate > 1)
        {
            rate = (20 - 1f) / 20;
        }
        situationGaugeImage.fillAmount = rate;
        nowSituation = situation;
        if (GameController.DebugMode)
        {
            Debug.Log("評価値: " + situation);
        }
    }

    /// <summary>
    /// The callback receives the hint move instead of it being shown; ShowHint clears it after use,
    /// but it stays set if OnShowHint or ShowHint return before that.
    /// </summary>
    public void OnShowHintOnline(Action<GameProgram.Te> ha)
    {
        hintAction = ha;
        OnShowHint();
    }
    public void OnShowHint()
    {
        int index = gameProgram.gameSengo;
        if (hintAI[index] == null)
        {
            Debug.Log("ヒントAIがいない");
            return;
        }
        // A second request while the engine is thinking, or during an undo, is ignored.
        if (hintAI[index].IsThinking() || mattaCyecling)
        {
            Debug.Log("思考中");
            return;
        }
        StartCoroutine(ShowHint());
    }

    /// <summary>
    /// Asks the side to move's hint engine for its best move and shows it as text and board marks,
    /// or passes it to hintAction; it stops if the turn changes while waiting.
    /// </summary>
    private IEnumerator ShowHint()
    {
        int currentNumMoves = GetFullGameTurn();
        int currentTurn = gameProgram.gameSengo;
        // Computer seats get no hints.
        if (playerTypes[currentTurn] != PlayerType.Player)
        {
            yield break;
        }

        // Waits for a running evaluation to end first; a turn change meanwhile abandons the hint.
        while (hintAI[currentNumMoves % 2].IsThinking()) // 形勢の評価中
        {
            // 評価ボタンを押し終わる前に形勢の更新があったら操作を受け付ける
            if (GetFullGameTurn() != currentNumMoves)
            {
                yield break;
            }
            yield return null;
        }

        // The one-frame waits before and after the think give IsThinking time to report the
        // engine's state.
        hintAI[currentTurn].Think(gameProgram.kyokumen);
        yield return null;

        while (hintAI[currentTurn].IsThinking())
        {
            yield return null;
        }
        yield return null;

        // 評価ボタンを押し終わる前に形勢の更新があったかターンがまたいでいたら操作を受け付ける
        if (GetFullGameTurn() != currentNumMoves)
        {
            print("ヒント思考中にターンをまたいだ");
            yield break;
        }

        GameProgram.Te te = hintAI[currentTurn].GetBestMove();
        // A fresh list of legal moves is built only so Print can format the hint.
        GameProgram.Te[] teArray = new GameProgram.Te[600];
        int teArrayNum = 0;
        gameProgram.kyokumen.MakeMoves(gameProgram.gameSengo, ref teArrayNum, ref teArray);
        string printString = te.Print(gameProgram.gameSengo == 0 ? 1 : 0, gameProgram.kyokumen, teArray, teArrayNum);//おそい

        bool reverse = false;
        // In a game with a computer, gote's move is turned around after it is printed, so that its
        // piece matches the hand panels; the board marks are turned back again below.
        if (gameProgram.gameSengo == 1)
        {
            if (playerTypes[0] != PlayerType.Player || playerTypes[1] != PlayerType.Player)
            {
                te.Reverse();
                reverse = true;
            }
        }

        if (hintAction == null)
        {
            hintText.text = printString;
            hintText.gameObject.SetActive(true);
        }

        // An EMPTY piece means the engine found no move to suggest.
        if (te.koma == KOMAINF.EMPTY)
        {
            Debug.Log("受け無");
        }
        else
        {
            HintMarkReset();

            GameProgram.Pos from = te._from, to = te._to;
            if (reverse)
            {
                from = KyokumenUtil.ReversePos(from);
                to = KyokumenUtil.ReversePos(to);
            }

            if (hintAction == null)
            {
                HintMarkSet(from, to, te);
            }
        }

        // Unlimited (-1) and exhausted (0) counts are left alone.
        if (hintOnePlay > 0)
        {
            hintOnePlay--;
        }

        // The guard is shown after every hint; Move hides it again if hints remain or are
        // unlimited.
        if (hintGuard != null)
        {
            hintGuard.SetActive(true);
        }

        // The callback gets the move after any reversal above.
        if (hintAction != null)
        {
            hintAction(te);
            hintAction = null;
        }
    }

    /// <summary>
    /// Undoes moves until a human seat is to move again, keeping the engine in step.
    /// </summary>
    public virtual void Matta()
    {
        // Nothing to undo without moves, and not while the engine is thinking.
        if (log.Count == 0 || (enabledShogiEngine && MLayer.Instance().m_fIsThinking))
        {
            return;
        }

        // With computer sente and only its first move played there is no human move to take back.
        if (playerTypes[0] != PlayerType.Player && log.Count == 1)
        {
            return;
        }

        if (animating || mattaCyecling || hintDemonStrationing)
        {
            return;
        }

        // Undo is only offered on a human's turn.
        if (playerTypes[gameProgram.gameSengo] != PlayerType.Player)
        {
            return;
        }

        if (log.Count != 0)
        {
            MattaTextSet();
            mattaSendFlg = true;
        }

        // Two humans take back one move, a game with a computer takes back two: the computer's
        // reply and the human move before it.
        if (enabledShogiEngine)
        {
            if (playerTypes[0] == PlayerType.Player && playerTypes[1] == PlayerType.Player)
            {
                MLayer.Instance().SS_Mata(1, false);
            }
            else
            {
                MLayer.Instance().SS_Mata(2, false);
            }
        }

        // The position itself is stepped back in MattaCyecle.
        StartCoroutine(MattaCyecle());
    }

    /// <summary>
    /// Steps the game back move by move until a human seat is to move, redrawing after each step.
    /// </summary>
    private IEnumerator MattaCyecle()
    {
        mattaCyecling = true;
        LineImageClear();

        // Example: human sente against computer gote with log 2 and sente to move: the first pass
        // undoes gote's reply and continues because gote is a computer, the second undoes sente's
        // move and stops.
        while (log.Count > 0)
        {
            //ここでもhashの参照は減らせる
            gameProgram.gameSengo = (gameProgram.gameSengo == 0 ? 1 : 0);
            // gameSengo now names the side that made the move being undone, and the position is
            // still the one after it, so this key matches the one SennchiteCheck counted.
            ulong hash = ZobristHashKeyGen.Instance.generateByFullState(gameProgram.kyokumen, gameProgram.gameSengo);

            // A count already at 0 is removed; otherwise it is lowered by one, so an entry counted
            // once goes to 0 here and stays in the table.
            if (gameProgram.sennichiteCheckLog[hash] == 0)
            {
                gameProgram.sennichiteCheckLog.Remove(hash);
            }
            else
            {
                gameProgram.sennichiteCheckLog[hash]--;
            }

            GameProgram.Te te = log[log.Count - 1];

            // Takes the move off the position for the side that made it.
            gameProgram.kyokumen.Back(gameProgram.gameSengo, te);

            // The animation runs in reverse, from the destination back to the source, and the
            // coroutine waits for it.
            if (moveAnimation && te._from.dan != 0)
            {
                Transform fromPosi = panelNodeArray[te._from.dan][te._from.suji].transform;
                Transform toPosi = panelNodeArray[te._to.dan][te._to.suji].transform;

                //1/7manualアニメーションいくこま画像なくなる対策　MatchタイプのSelectNodeSE無効化と一応方法は用意
                panelNodeArray[te._from.dan][te._from.suji].goAble = false;
                Coroutine cor = StartCoroutine(MoveAnimation(te, toPosi, fromPosi, toPosi, null));
                yield return cor;
            }

            // goAble flags are cleared so the redraw shows no stale markers.
            panelNodeArray[te._to.dan][te._to.suji].goAble = false;

            BoardRewrite();
            SelectNodeEffectWrite(te);

            // The log shrinks only after the position and board are back in step.
            log.RemoveAt(log.Count - 1);
            OnlineKansouGameController.TagProcessSetDirect();
            TeBufUpdate();
            yield return new WaitForSeconds(turnInterbalTime);
            // Stops as soon as a human seat is to move.
            if (playerTypes[gameProgram.gameSengo] == PlayerType.Player)
            {
                break;
            }
        }
        // Checks and check lines are rebuilt for the restored position before the turn restarts.
        LastOuteUpdate();
        OuteLine();
        mattaCyecling = false;
        NextTurnStart();
    }

    public void OuteLine()
    {
        LineImageClear();
        // Lines are drawn only when the setting is on, a human is to move and the game is still
        // running.
        if (ShogiSingleton.instance.gameSetting.outeLinePrint &&
            playerTypes[gameProgram.gameSengo] == PlayerType.Player &&
            !gameEnd)
        {
            if (lastOute == null)
            {
                return;
            }

            // One red line per checking move, from the piece's square to its destination, 5 wide
            // and as long as the distance between the two panels.
            for (int i = 0; i < lastOute.Count; ++i)
            {
                var go = Instantiate(lineImagePrefab.gameObject) as GameObject;
                go.transform.SetParent(content);
                go.transform.localScale = boardVector;
                go.transform.SetAsLastSibling();
                var li = go.GetComponent<LineImage>();
                li.Setinfo(
                    panelNodeArray[lastOute[i]._from.dan][lastOute[i]._from.suji].transform.position,
                    panelNodeArray[lastOute[i]._to.dan][lastOute[i]._to.suji].transform.position,
                    Vector3.Distance(
                        panelNodeArray[lastOute[i]._from.dan][lastOute[i]._from.suji].transform.localPosition,
                        panelNodeArray[lastOute[i]._to.dan][lastOute[i]._to.suji].transform.localPosition),
                    5f, Color.red);
                lineImageList.Add(li);
            }
        }
    }

    private void LineImageClear()
    {
        // Destroys each object through a copy of the list; the Unity null test skips objects
        // already destroyed.
        var array = lineImageList.ToArray();
        for (int i = 0; i < array.Length; ++i)
        {
            if (array[i])
            {
                Destroy(array[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Ends the game and builds the result screen. result is the losing side (0 sente, 1 gote) or
    /// -1 for a draw; sennchite marks a repetition end and resignation a resign. Returns 0, 1 or 2
    /// for the sprite chosen, or -1 if the game had already ended.
    /// </summary>
    protected virtual int GameEnd(int result, bool resignation, bool sennchite = false)
    {
        // Either flag means an earlier call already ended the game.
        if (gameEnd)
        {
            return -1;
        }
        if (resultShownFlg)
        {
            return -1;
        }
        // Set before the screen is built so a nested call from this frame returns at once; gameEnd
        // itself is set at the end.
        resultShownFlg = true;

        if ((bool)SoundManager.instance)
        {
            SoundManager.instance.CallSE(1);
        }

        endDialog.gameObject.SetActive(true);
        // finalResult is the index into the result sprites: 0 when the local human side wins, 1
        // when it loses, 2 for a draw.
        const int SENTE_WIN = 0;
        const int GOTE_WIN = 1;
        const int DRAW = 2;
        int finalResult = -1;

        // Gote lost: by perpetual check in a repetition, by resigning, or otherwise sente wins;
        // all languages build the same text.
        if (result == 1)
        {
            switch (Language.NowLanguage)
            {
                case Language.LANGUAGE.Japanese:
                    endText.text = sennchite
                        ? (ten1String[(int)Language.NowLanguage] + goteString[(int)Language.NowLanguage] + ten2String[(int)Language.NowLanguage])
                        : resignation
                        ? goteString[(int)Language.NowLanguage] + touryouString[(int)Language.NowLanguage]
                        : senteString[(int)Language.NowLanguage] + katiString[(int)Language.NowLanguage];
                    break;
                case Language.LANGUAGE.English:
                    endText.text =
                        sennchite ? (ten1String[(int)Language.NowLanguage] + goteString[(int)Language.NowLanguage] + ten2String[(int)Language.NowLanguage])
                        : resignation ? goteString[(int)Language.NowLanguage] + touryouString[(int)Language.NowLanguage]
                        : senteString[(int)Language.NowLanguage] + katiString[(int)Language.NowLanguage];
                    break;
                case Language.LANGUAGE.Chinese:
                    if (FontManager.Incetanse != null)
                    {
                        FontManager.Incetanse.ChinieseSet(ref endText);
                    }

                    endText.text =
                        sennchite ? (ten1String[(int)Language.NowLanguage] + goteString[(int)Language.NowLanguage] + ten2String[(int)Language.NowLanguage])
                        : resignation ? goteString[(int)Language.NowLanguage] + touryouString[(int)Language.NowLanguage]
                        : senteString[(int)Language.NowLanguage] + katiString[(int)Language.NowLanguage];
                    break;
                default:
                    endText.text =
                        sennchite ? (ten1String[(int)Language.NowLanguage] + goteString[(int)Language.NowLanguage] + ten2String[(int)Language.NowLanguage])
                        : resignation ? goteString[(int)Language.NowLanguage] + touryouString[(int)Language.NowLanguage]
                        : senteString[(int)Language.NowLanguage] + katiString[(int)Language.NowLanguage];
                    break;
            }

            // Online, sente's device shows the win and gote's the loss; a time-out replaces the
            // text with "gote" plus the time-out message.
            if (netPlay)
            {
                if (NetworkManagerCustom.Instance.isSente == true)
                {
                    finalResult = SENTE_WIN;

                    if (onlineTimeOutResult == true)
                    {
                        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                        {
                            FontManager.Incetanse.ChinieseSet(ref endText);
                        }
                        endText.text =
                            (NetworkManagerCustom.Instance.isSente ?

                                 goteString[(int)Language.NowLanguage]
                                : senteString[(int)Language.NowLanguage])
                            + timeOutString[(int)Language.NowLanguage];
                    }
                }
                else
                {
                    finalResult = GOTE_WIN;

                    if (onlineTimeOutResult == true)
                    {
                        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                        {
                            FontManager.Incetanse.ChinieseSet(ref endText);
                        }
                        endText.text =
                            (NetworkManagerCustom.Instance.isSente ?
                                  senteString[(int)Language.NowLanguage]
                                : goteString[(int)Language.NowLanguage])
                            + timeOutString[(int)Language.NowLanguage];
                    }
                }
            }
            else
            {
                // Offline, the win sprite is shown when sente is a human seat; against a human
                // gote and a computer sente it is the loss.
                if (playerTypes[0] == PlayerType.Player)
                {
                    finalResult = SENTE_WIN;
                }
                else
                {
                    finalResult = GOTE_WIN;
                }
            }

        }
        else if (result == 0)
        {
            switch (Language.NowLanguage)
            {
                case Language.LANGUAGE.Japanese:
                    endText.text =
                        sennchite ? (ten1String[(int)Language.NowLanguage] + senteString[(int)Language.NowLanguage] + ten2String[(int)Language.NowLanguage])
                        : resignation ? senteString[(int)Language.NowLanguage] + touryouString[(int)Language.NowLanguage]
                        : goteString[(int)Language.NowLanguage] + katiString[(int)Language.NowLanguage];
                    break;
                case Language.LANGUAGE.English:
                    endText.text =
                        sennchite ? (ten1String[(int)Language.NowLanguage] + senteString[(int)Language.NowLanguage] + ten2String[(int)Language.NowLanguage])
                        : resignation ? senteString[(int)Language.NowLanguage] + touryouString[(int)Language.NowLanguage]
                        : goteString[(int)Language.NowLanguage] + katiString[(int)Language.NowLanguage];
                    break;
                case Language.LANGUAGE.Chinese:
                    if (FontManager.Incetanse != null)
                    {
                        FontManager.Incetanse.ChinieseSet(ref endText);
                    }

                    endText.text =
                        sennchite ? (ten1String[(int)Language.NowLanguage] + senteString[(int)Language.NowLanguage] + ten2String[(int)Language.NowLanguage])
                        : resignation ? senteString[(int)Language.NowLanguage] + touryouString[(int)Language.NowLanguage]
                        : goteString[(int)Language.NowLanguage] + katiString[(int)Language.NowLanguage];
                    break;
                default:
                    endText.text =
                        sennchite ? (ten1String[(int)Language.NowLanguage] + senteString[(int)Language.NowLanguage] + ten2String[(int)Language.NowLanguage])
                        : resignation ? senteString[(int)Language.NowLanguage] + touryouString[(int)Language.NowLanguage]
                        : goteString[(int)Language.NowLanguage] + katiString[(int)Language.NowLanguage];
                    break;
            }

            if (netPlay)
            {
                if (NetworkManagerCustom.Instance.isSente == false)
                {
                    finalResult = SENTE_WIN;

                    if (onlineTimeOutResult == true)
                    {
                        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                        {
                            FontManager.Incetanse.ChinieseSet(ref endText);
                        }

                        endText.text =
                            (NetworkManagerCustom.Instance.isSente ?
                                  goteString[(int)Language.NowLanguage]
                                : senteString[(int)Language.NowLanguage])
                        + timeOutString[(int)Language.NowLanguage];
                    }
                }
                else
                {
                    finalResult = GOTE_WIN;

                    if (onlineTimeOutResult == true)
                    {
                        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                        {
                            FontManager.Incetanse.ChinieseSet(ref endText);
                        }

                        endText.text =
                            (NetworkManagerCustom.Instance.isSente ?
                                  senteString[(int)Language.NowLanguage]
                                : goteString[(int)Language.NowLanguage])
                        + timeOutString[(int)Language.NowLanguage];
                    }
                }
            }
            else
            {
                // Mirror of the sente case: with gote a human seat, sente's loss is shown as a
                // win.
                if (playerTypes[1] == PlayerType.Player)
                {
                    finalResult = SENTE_WIN;
                }
                else
                {
                    finalResult = GOTE_WIN;
                }
            }
        }
        else
        {
            // A repetition draw uses the fixed message; any other draw is the move limit.
            if (sennchite)
            {
                if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                {
                    FontManager.Incetanse.ChinieseSet(ref endText);
                }
                endText.text = tenhikiString[(int)Language.NowLanguage];
                finalResult = DRAW;

            }
            else
            {
                switch (Language.NowLanguage)
                {
                    case Language.LANGUAGE.Japanese:
                        endText.text = maxTurn + hikiwakeString[(int)Language.NowLanguage];

                        break;
                    case Language.LANGUAGE.English:
                        endText.text = maxTurn + hikiwakeString[(int)Language.NowLanguage];
                        break;
                    case Language.LANGUAGE.Chinese:
                        if (FontManager.Incetanse != null)
                        {
                            FontManager.Incetanse.ChinieseSet(ref endText);
                        }
                        // Chinese places maxTurn inside the sentence, between the two parts.
                        endText.text = hikiwakeString[(int)Language.NowLanguage] + maxTurn + hikiwakeString2_ch;
                        break;
                    default:
                        endText.text = maxTurn + hikiwakeString[(int)Language.NowLanguage];
                        break;
                }
                finalResult = DRAW;
            }
        }

        // Only result 0 plays the win sound; losses and draws share the lose sound.
        if ((bool)SoundManager.instance)
        {
            if (finalResult == SENTE_WIN)
            {
                SoundManager.instance.CallSE((int)SEType.Result_Win);
            }
            else
            {
                SoundManager.instance.CallSE((int)SEType.Result_Lose);
            }
        }

        if (finalResult == SENTE_WIN)
        {
            gameEndWinEffect.gameObject.SetActive(true);
        }
        else
        {
            gameEndWinEffect.gameObject.SetActive(false);
        }

        // Sprite arrays are picked by language and indexed by finalResult.
        switch (Language.NowLanguage)
        {
            case Language.LANGUAGE.Japanese:
                resultMainImage.sprite = resultSprite[finalResult];

                break;
            case Language.LANGUAGE.English:
                resultMainImage.sprite = enresultSprite[finalResult];

                break;
            case Language.LANGUAGE.Chinese:
                resultMainImage.sprite = cnresultSprite[finalResult];

                break;
            default:
                resultMainImage.sprite = resultSprite[finalResult];

                break;
        }
        // A draw by move limit shows the Timeup sprite instead of the draw sprite.
        if (!sennchite && finalResult == DRAW)
        {
            // A sprite array too short for Timeup is logged as an error and the draw sprite stays.
            try
            {
                switch (Language.NowLanguage)
                {
                    case Language.LANGUAGE.Japanese:
                        resultMainImage.sprite = resultSprite[(int)ResultText.Timeup];

                        break;
                    case Language.LANGUAGE.English:
                        resultMainImage.sprite = enresultSprite[(int)ResultText.Timeup];

                        break;
                    case Language.LANGUAGE.Chinese:
                        resultMainImage.sprite = cnresultSprite[(int)ResultText.Timeup];

                        break;
                    default:
                        resultMainImage.sprite = resultSprite[(int)ResultText.Timeup];

                        break;
                }
            }
            catch
            {
                Debug.LogError("エラー");
            }
        }

        // From here on SelectNode, Resignation and the check lines see the game as finished.
        gameEnd = true;

        return finalResult;
    }

    /// <summary>
    /// Updates the undo counters and buttons; it does nothing unless all four UI objects are
    /// assigned.
    /// </summary>
    protected void MattaTextSet()
    {
        if (mattaNumText == null || mattaHaveNumText == null || mattaButtonGuard == null || mattaHaveButton == null)
        {
            return;
        }

        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref mattaNumText);
            FontManager.Incetanse.ChinieseSet(ref mattaHaveNumText);
        }
        // Both labels show the SaveData.HitHaveKey count, not mattaNum.
        mattaNumText.text = syozisuuString[(int)Language.NowLanguage] + " " + SaveData.HitHaveKey + string.Empty;
        mattaHaveNumText.text = syozisuuString[(int)Language.NowLanguage] + " " + SaveData.HitHaveKey + string.Empty;

        // The guard starts from mattaNum; each later test can only switch it on, so any one of
        // them blocks undo.
        if (mattaNum <= 0)
        {
            mattaButtonGuard.SetActive(true);
        }
        else
        {
            mattaButtonGuard.SetActive(false);
        }
        // A computer sente with one move played, or a computer gote with at most one move, leaves
        // no human move to take back.
        if (log != null && playerTypes[0] != PlayerType.Player && log.Count == 1)//先手がcpuだったら
        {
            mattaButtonGuard.SetActive(true);
        }
        if (log != null && playerTypes[1] != PlayerType.Player && log.Count <= 1)//後手がcpuだったら
        {
            mattaButtonGuard.SetActive(true);
        }
        if (gameProgram != null && playerTypes[gameProgram.gameSengo] == PlayerType.Player && log.Count < 2)//どちらかがプレイヤーで初期局面だったら
        {
            mattaButtonGuard.SetActive(true);
        }
        if (gameProgram != null && playerTypes[gameProgram.gameSengo] != PlayerType.Player)//どっちかがCpuの時に消す
        {
            mattaButtonGuard.SetActive(true);
        }

        // The second undo button is shown only while HitHaveKey is above 0.
        if (SaveData.HitHaveKey > 0)
        {
            mattaHaveButton.SetActive(true);
        }
        else
        {
            mattaHaveButton.SetActive(false);
        }
    }

    public void TouryouDialogOpen()
    {
        touryouDialog.gameObject.SetActive(true);
    }

    // 投了すると対局終了
    public void Resignation()
    {
        // Resignation is ignored when the game ended, while busy, or on a computer's turn.
        if (gameEnd)
        {
            return;
        }

        if (animating || mattaCyecling || hintDemonStrationing)
        {
            return;
        }

        if (playerTypes[gameProgram.gameSengo] != PlayerType.Player)
        {
            return;
        }

        // Online the local seat resigns: sente loses with 0, gote with 1. Offline the side to move
        // resigns.
        if (netPlay)
        {
            GameEnd(NetworkManagerCustom.Instance.isSente ? 0 : 1, true);
        }
        else
        {
            GameEnd(gameProgram.gameSengo, true);
        }
        // Called after GameEnd in both online and offline play.
        NetworkPlayer.Resign();
    }

    /// <summary>
    /// プレイヤーの操作によって更新されるメンバー変数の設定
    /// </summary>
    private void TutotialJudge(int plus, bool reverse)
    {
        // Only acts in tutorial mode with a tutorial dialog present, and only on a human turn.
        if (!TumeshogiGameController.Tutorial || TutorialTextDialog.instance == null)
        {
            return;
        }

        if (playerTypes[gameProgram.gameSengo] != PlayerType.Player)
        {
            return;
        }

        // At tutorial step 7 a reversible change counts the other way: +1 becomes -1.
        if (reverse && TutorialTextDialog.instance.tutorialCount == 7)
        {
            plus *= -1;
        }

        TutorialTextDialog.instance.MarkerObjectUpdate(plus);
    }

    public void SituationGaugeActiveSet()
    {
        if (situationGaugeRoot)
        {
            situationGaugeRoot.SetActive(ShogiSingleton.instance.gameSetting.situationGauge);
        }

        // Online the gauge is always hidden, whatever the setting.
        if (netPlay)
        {
            situationGaugeRoot.SetActive(false);
        }
    }
    #region 棋譜保存関係
    public virtual void UserKifuCheckButton()
    {
        kifuResultDialog.gameObject.SetActive(true);
    }

    public void UserKifuConfirmButton()
    {
        // Nothing can be saved before the game's record data is filled in.
        if (kifuLocalUserData == null)
        {
            Debug.Log("棋譜データが空");
            return;
        }

        // An empty title opens the warning dialog instead of saving.
        if (string.IsNullOrEmpty(kifuTitleInputField.text))
        {
            kifuResultDialogInputNull.gameObject.SetActive(true);
            return;
        }

        //棋譜保存
        if (KifuLocalUserDataManager.KifuSave(kifuLocalUserData, kifuTitleInputField.text))
        {
            // Success hides the save dialog and its button, and UserKifuSaveSuccess rearranges the
            // bottom buttons.
            kifuResultDialogSuccess.gameObject.SetActive(true);
            kifuResultDialog.gameObject.SetActive(false);
            kifuResultButton.gameObject.SetActive(false);
            UserKifuSaveSuccess();
        }
        else
        {
            // A failed save shows the "storage full" dialog.
            kifuResultDialogFull.gameObject.SetActive(true);
        }
    }

    public virtual void UserKifuSaveSuccess()
    {
        UnderButtonReposi();
    }

    public void AnimatonEnd()
    {
    }

    /// <summary>
    /// 勝敗画面の座標を変更するメソッド。リザルトボタンを押したら一瞬で勝敗画面がスライドアップスライドダウンする。
    /// しかし、インスペクタからアニメーションコンポーネントを弄ろうとすると現在の座標とアニメーションのキーの座標が
    /// 同じになってしまい、UI調整が不可能になってしまうのでReactTransform情報で直接リザルト画面の座標を変更する。
    /// </summary>
    public void ResultDialogMove()//アニメーションで動かす場合とインスペクターから見えにくくなるため脚注
    {
        // Toggles between 0 (down) and 1 (up); ResutlDialogMoveCheck moves the dialog there over
        // the next frames.
        resultDialogUp = resultDialogUp == 1 ? 0 : 1;
        if (resultDialogUp == 1)
        {
            resultHeaderShadow.gameObject.SetActive(true);
            resultBackFilter.gameObject.SetActive(false);
            resultBackFilter2.gameObject.SetActive(false);
            resultBackFilter3.gameObject.SetActive(true);
        }
        else
        {
            resultHeaderShadow.gameObject.SetActive(false);
            resultBackFilter2.gameObject.SetActive(true);
            resultBackFilter3.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Slides the end dialog toward the position chosen by ResultDialogMove; Update calls it every
    /// frame.
    /// </summary>
    protected void ResutlDialogMoveCheck()
    {
        if (resultDialogUp == 1)
        {
            // Normal games raise the dialog higher than other modes.
            float targetHeight = GameController.IsNormalGame ? 1230f : 1050f;

            var lp = endDialog.gameObject.transform.localPosition;
            // 1500 units per second, about 25 per frame at 60 fps.
            endDialog.gameObject.transform.localPosition = new Vector3(lp.x, lp.y + (1500f * Time.deltaTime), lp.z);
            // Overshooting snaps the dialog to the target height; going down it snaps to 0.
            if (endDialog.gameObject.transform.localPosition.y > targetHeight)
            {
                endDialog.gameObject.transform.localPosition = new Vector3(lp.x, targetHeight, lp.z);
            }
        }
        else
        {
            var lp = endDialog.gameObject.transform.localPosition;
            endDialog.gameObject.transform.localPosition = new Vector3(lp.x, lp.y - (1500f * Time.deltaTime), lp.z);
            if (endDialog.gameObject.transform.localPosition.y < 0)
            {
                endDialog.gameObject.transform.localPosition = new Vector3(lp.x, 0, lp.z);
            }
        }
        // resultDialogUp also indexes the button sprite, so the list needs two entries.
        resultDialogButtonImage.sprite = resultDialogButtonSpriteList[resultDialogUp];
    }
    protected void UnderButtonReposi()
    {
        // With the save button showing, bottom button set 0 is used, otherwise set 1.
        if (kifuResultButton.activeSelf)
        {
            underButtons[0].gameObject.SetActive(true);
            underButtons[1].gameObject.SetActive(false);
        }
        else
        {
            underButtons[0].gameObject.SetActive(false);
            underButtons[1].gameObject.SetActive(true);
        }
    }

    #endregion

    #region めこん通信(NetWork Panel CrickEvent Connect)

    public bool IsNetworkMyTurn
    {
        get
        {
            // True when the side to move matches this device's seat: sente (0) on the sente
            // device, gote (1) on the other.
            return (gameProgram.gameSengo == 0) == NetworkManagerCustom.Instance.isSente;
        }
    }

    /// <summary>
    /// Replays a tap received from the opponent: isHand 0 selects board panel [enemy][index],
    /// otherwise hand panel index. onlineEnemySelect true lets it past the turn guards and keeps it
    /// from being sent back.
    /// </summary>
    public void EnemyKomaSelectGet(int isHand, int enemy, int index)
    {
        if (gameEnd)
        {
            return;
        }
        if (isHand == 0)
        {
            SelectNode(panelNodeArray[enemy][index], true);
        }
        else
        {
            InsertKoma(handPanels[index], true);
        }
    }

    /// <summary>
    /// Sends a selection as isHand with two numbers: dan and suji for a board panel, or 0 and the
    /// hand index for a hand panel; an unknown panel is sent as 0, 0.
    /// </summary>
    public void EnemyKomaSelectSend(PanelNode panelNode, int isHand)
    {
        if (gameEnd)
        {
            return;
        }

        // The search below breaks out of its inner loop on a match and keeps scanning the
        // remaining ranks, leaving the first match found.
        int panelNodeDan = 0, panelNodeSuji = 0;

        if (isHand == 0)
        {
            bool finish = false;
            for (int dan = 0; dan < panelNodeArray.Length; ++dan)
            {
                if (panelNodeArray[dan] == null)
                {
                    continue;
                }

                for (int suji = 0; suji < panelNodeArray.Length; ++suji)
                {
                    if (panelNodeArray[dan][suji] == panelNode)
                    {
                        panelNodeDan = dan;
                        panelNodeSuji = suji;
                        finish = true;
                        break;
                    }
                    if (finish)
                    {
                        break;
                    }
                }
            }

        }
        else
        {
            // Hand panels are sent by their position in handPanels.
            for (int i = 0; i < handPanels.Count; ++i)
            {
                if (handPanels[i] == panelNode)
                {
                    panelNodeSuji = i;
                    break;
                }
            }
        }

        NetworkPlayer.SetEnemyKomaSelect(isHand, panelNodeDan, panelNodeSuji);
    }

    /// <summary>
    /// Online only: puts every board panel back in place, skipping missing rows and panels.
    /// </summary>
    private void PanelShadowReset()
    {
        if (!netPlay)
        {
            return;
        }
        for (int dan = 0; dan < panelNodeArray.Length; ++dan)
        {
            if (panelNodeArray[dan] == null)
            {
                continue;
            }

            for (int suji = 0; suji < panelNodeArray[dan].Length; ++suji)
            {
                if (panelNodeArray[dan][suji] == null)
                {
                    continue;
                }

                panelNodeArray[dan][suji].PosiReset();
            }
        }
    }
    #endregion

    #region イベント系ゲームデータ計測(特殊カウント)

    /// <summary>
    /// Tries to recognise a named opening formation after the local player's move and, on the first
    /// new match, shows its name and counts it in SaveData.
    /// </summary>
    private void SenkeiCheck(GameProgram.Te te)
    {

        // Runs only in debug mode or online.
        if (!GameController.DebugMode && !netPlay)
        {
            return;
        }

        bool senteTurnFormat = false;

        // Online only this device's own moves are checked; offline only moves of the seat given by
        // TaikyokuSetUpManager.senteType.
        if (netPlay)
        {
            senteTurnFormat = NetworkManagerCustom.Instance.isSente;

            if (IsNetworkMyTurn == false)
            {
                return;
            }
        }
        else
        {
            senteTurnFormat = TaikyokuSetUpManager.senteType == 0;

            // Offline the check applies when the side to move matches senteType: sente for 0, gote
            // for 1.
            var chackTurn = gameProgram.gameSengo == 0 && TaikyokuSetUpManager.senteType == 0
                         || gameProgram.gameSengo == 1 && TaikyokuSetUpManager.senteType == 1;

            if (!chackTurn)
            {
                return;
            }
        }

        char sp1 = '_';
        char sp2 = ',';

        string dataString = senkeiData.SenkeiDataString[0];
        // Row 0 of the data is skipped; each row is split on '_' into names, id, last move, turn
        // limit, side type and then one field per board row.
        for (int i = 1; i < senkeiData.SenkeiDataString.Length; i++)
        {
            dataString = senkeiData.SenkeiDataString[i];
            string[] data = dataString.Split(sp1);

            string senkeiName = data[0];
            int senkeiID = int.Parse(data[1]);
            string lastMove = data[2];       //ID=1「横歩取り3三角戦法」ターン30に3四歩(33)が行われたら
            // An empty last-move field means any move can complete the formation.
            if (!string.IsNullOrEmpty(lastMove))
            {
                string[] lastMoveString = lastMove.Split(sp2);

                // The field holds a two-digit square (file, then rank) and a piece code after a
                // comma.
                KOMAINF koma = (KOMAINF)(int.Parse(lastMoveString[1]));
                int suji = int.Parse(lastMoveString[0][0].ToString());
                int dan = int.Parse(lastMoveString[0][1].ToString());

                // Promotion adds 8 to the piece code and a result above 16 is lowered by 16: a
                // code of 20 promoted gives 28, then 12.
                int komatyuu = (int)(te.koma) + (te.promote ? 8 : 0);//成り駒変数
                if (komatyuu > 16)
                {
                    komatyuu = komatyuu - 16;
                }

                if (komatyuu != (int)koma)
                {
                    continue;
                }
                // For the sente seat the data square is mirrored: file 3, rank 4 in the data is
                // compared with file 7, rank 6.
                if (te._to.suji != (senteTurnFormat ? 10 - suji : suji))
                {
                    continue;
                }
                if (te._to.dan != (senteTurnFormat ? 10 - dan : dan))
                {
                    continue;
                }
            }

            string senkeiTurnString = data[3];       //3四歩が30手目に行われていたら
            // The formation counts only if log.Count does not exceed the row's turn limit.
            if (!string.IsNullOrEmpty(senkeiTurnString))
            {
                int limitTurn = int.Parse(senkeiTurnString);
                if (log.Count > limitTurn)
                {
                    continue;
                }
            }

            string senkeiTurnString2 = data[4];           //3四歩は先手後手どっちでも行われたらok
            int senkeiTurnType = 0;
            if (!string.IsNullOrEmpty(senkeiTurnString2))
            {
                senkeiTurnType = int.Parse(senkeiTurnString2);
            }

            //senkeiTurn == 0:先手後手違いなし(全員)
            //senkeiTurn == 1:先手のみ
            //senkeiTurn == 2:後手のみ
            if ((senkeiTurnType == 1 && senteTurnFormat == false) ||
                (senkeiTurnType == 2 && senteTurnFormat == true)
                )
            {
                continue;
            }

            // A new 11 by 11 pattern per row; rows and files 0 and 10 lie outside the 9 by 9
            // board.
            senkeiKomaINFArray = new KOMAINF[11][];
            for (int j = 0; j < 11; j++)
            {
                senkeiKomaINFArray[j] = new KOMAINF[11];
            }

            bool senkeiFlg = true;
            // Data fields 5 onward hold one comma-separated board row each, so a row needs as many
            // fields as the board has rows.
            for (int j = 0; j < gameProgram.kyokumen.Board.Length; j++)
            {
                string[] senkeiKomaSp = data[5 + j].Split(sp2);
                for (int k = 0; k < gameProgram.kyokumen.Board[j].Length; k++)
                {
                    int senkeiKomaNum = int.Parse(senkeiKomaSp[k]);
                    KOMAINF senkeiKoma;
                    // The value 29 in the data is read as KOMAINF.ENEMY.
                    if (senkeiKomaNum == 29)
                    {
                        senkeiKoma = KOMAINF.ENEMY;
                    }
                    else
                    {
                        senkeiKoma = (KOMAINF)senkeiKomaNum;
                    }
                    senkeiKomaINFArray[j][k] = senkeiKoma;
                }
            }

            for (int j = 0; j < senkeiKomaINFArray.Length; j++)
            {
                for (int k = 0; k < senkeiKomaINFArray[j].Length; k++)
                {
                    // OUT_BD and EMPTY pattern cells match anything.
                    if (senkeiKomaINFArray[j][k] == KOMAINF.OUT_BD || senkeiKomaINFArray[j][k] == KOMAINF.EMPTY)
                    {
                        continue;
                    }


                    KOMAINF senkeiKoma = senkeiKomaINFArray[j][k];
                    KOMAINF komaInf = KOMAINF.EMPTY;
                    if (senteTurnFormat)
                    {
                        komaInf = gameProgram.kyokumen.Board[j][k];
                    }
                    else
                    {
                        // For the gote seat the board is read turned 180 degrees, since 10 - j and
                        // 10 - k mirror both axes.
                        komaInf = gameProgram.kyokumen.Board[10 - j][10 - k];

                        // Piece codes switch sides by 16: 20 becomes 4 and 4 becomes 20; 0 and 16
                        // stay as they are.
                        int enemyKomaInf = (int)komaInf;
                        if (enemyKomaInf > 16)
                            enemyKomaInf = enemyKomaInf - 16;
                        else if (0 < enemyKomaInf && enemyKomaInf < 16)
                            enemyKomaInf = enemyKomaInf + 16;
                        komaInf = (KOMAINF)enemyKomaInf;
                    }
                    // An ENEMY cell is skipped when the square is empty; any other cell must equal
                    // the board exactly.
                    if (komaInf == KOMAINF.EMPTY && senkeiKoma == KOMAINF.ENEMY)
                    {
                        continue;
                    }
                    if (senkeiKoma != komaInf)
                    {
                        senkeiFlg = false;
                    }
                }
            }

            if (senkeiFlg == true)
            {
                // A formation already reported this game is skipped and the search goes on with
                // the next row.
                if (senkeiUsedIDList != null && senkeiUsedIDList.Count != 0)
                {
                    bool findSenkei = false;
                    for (int j = 0; j < senkeiUsedIDList.Count; j++)
                    {
                        if (senkeiUsedIDList[j] == senkeiID)
                        {
                            findSenkei = true;
                            break;
                        }
                    }

                    if (findSenkei)
                    {
                        continue;
                    }
                }

                // The names field holds Japanese, English and Chinese names separated by commas;
                // the shown one follows the language, while the event check always uses the first.
                string[] senkeiNames = senkeiName.Split(',');
                int id = 0;
                if (Language.NowLanguage == Language.LANGUAGE.English)
                {
                    id = 1;
                }
                else if (Language.NowLanguage == Language.LANGUAGE.Chinese)
                {
                    id = 2;
                }

                string senkeiPrint = senkeiNames[id];
                EventSenkeiCheck(senkeiNames[0]);

                Debug.Log(senkeiPrint + ": ID=" + senkeiID);

                if (senkeiText != null)
                {
                    senkeiText.text = senkeiPrint;
                    senkeiText.gameObject.SetActive(true);
                    // A copy of the text template is spawned in the same parent, position and
                    // scale to show the name.
                    if (senkeiTextCopy != null)
                    {
                        SenkeiTextCopy rootSenkeiText2 = Instantiate(senkeiTextCopy);
                        rootSenkeiText2.gameObject.transform.SetParent(senkeiTextCopy.transform.parent);
                        rootSenkeiText2.gameObject.transform.localPosition = senkeiTextCopy.gameObject.transform.localPosition;
                        rootSenkeiText2.gameObject.transform.localScale = senkeiTextCopy.gameObject.transform.localScale;
                        rootSenkeiText2.gameObject.SetActive(true);
                        rootSenkeiText2.text.text = senkeiPrint;
                    }
                }

                // The id is remembered so this formation is reported once per game.
                senkeiUsedIDList.Add(senkeiID);

                // Appends "id_movecount," to the data sent with the game.
                senkeiSendData += senkeiID + "_" + log.Count + ",";
                SaveData.SenkeiCountSaveRecord(senkeiID, SaveData.SenkeiCountLoad(senkeiID) + 1);
                // A best id of 0 is first replaced by SaveData.SenkeiBest before the comparison.
                if (SaveData.SenkeiIDBest == 0)
                {
                    SaveData.SenkeiIDBest = SaveData.SenkeiBest;
                }
                // On a tie the formation just seen becomes the best one.
                if (SaveData.SenkeiCountLoad(senkeiID) >= SaveData.SenkeiCountLoad(SaveData.SenkeiIDBest))
                {
                    SaveData.SenkeiIDBest = senkeiID;
                }
                // At most one formation is reported per move.
                break;
            }
        }
    }

    /// <summary>
    /// Online only, and once per game: records which file each side's rook stood on once pieces
    /// have been exchanged.
    /// </summary>
    private void IbiFuriChack()
    {
        // After one recording the check never runs again this game.
        if (ibishaChack)
        {
            return;
        }

        if (!netPlay)
        {
            return;
        }

        int ibisyaSuji = 0;
        bool ibisyaChack = false;
        // Finds the first square holding HI, scanning ranks and then files; with none found the
        // file stays 0.
        for (int dan = 0; dan < 11; ++dan)
        {
            for (int suji = 0; suji < 11; suji++)
            {
                if (gameProgram.kyokumen.Board[dan][suji] == KOMAINF.HI)
                {
                    ibisyaSuji = suji;
                    ibisyaChack = true;
                    break;
                }
            }

            if (ibisyaChack)
            {
                break;
            }
        }

        // HI on file 5 or lower, or missing (file 0), marks its owner as not keeping the rook on
        // its starting side.
        if (ibisyaSuji <= 5)
        {
            if (NetworkManagerCustom.Instance.isSente == true)
            {
                isIbisha = false;
            }
            else
            {
                isIbisha_Enemy = false;
            }
        }

        // The same search for EHI; a missing EHI leaves file 0, which the test below does not
        // count.
        int ibisyaEnemySuji = 0;
        bool ibisyaEnemyChack = false;
        for (int dan = 0; dan < 11; ++dan)
        {
            for (int suji = 0; suji < 11; suji++)
            {
                if (gameProgram.kyokumen.Board[dan][suji] == KOMAINF.EHI)
                {
                    ibisyaEnemySuji = suji;
                    ibisyaEnemyChack = true;
                    break;
                }
            }

            if (ibisyaEnemyChack)
            {
                break;
            }
        }

        if (ibisyaEnemySuji >= 5)
        {
            if (NetworkManagerCustom.Instance.isSente == true)
            {
                isIbisha_Enemy = false;
            }
            else
            {
                isIbisha = false;
            }
        }

        // The stats are recorded only once the game has opened: during a user event from move 15
        // on, otherwise once either hand holds a piece of kind 1 to 7 other than 6.
        bool openGame = false;
        if (UserEventManager.UserEventNow)
        {
            //15手以降は振り飛車行ったものとする
            if (log.Count >= 15)
            {
                openGame = true;
            }
        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                for (int j = 1; j <= 7; j++)
                {
                    if (j == 6)
                    {
                        continue;
                    }

                    if (gameProgram.kyokumen.Hand[i][j] != 0)
                    {
                        openGame = true;
                    }
                }
            }
        }

        if (!openGame)
        {
            return;
        }

        // Set before recording so each game adds to the statistics once.
        ibishaChack = true;

        // The sente device files its rook as slot 8 - file: file 8 goes to slot 0, file 2 to slot
        // 6, and any other file to slot 7.
        if (NetworkManagerCustom.Instance.isSente == true)
        {
            switch (ibisyaSuji)
            {
                case 8:
                    SaveData.OnlineHishaSuziRecord(0, SaveData.OnlineHishaSuziLoad(0) + 1);
                    break;
                case 7:
                    SaveData.OnlineHishaSuziRecord(1, SaveData.OnlineHishaSuziLoad(1) + 1);
                    break;
                case 6:
                    SaveData.OnlineHishaSuziRecord(2, SaveData.OnlineHishaSuziLoad(2) + 1);
                    break;
                case 5:
                    SaveData.OnlineHishaSuziRecord(3, SaveData.OnlineHishaSuziLoad(3) + 1);
                    break;
                case 4:
                    SaveData.OnlineHishaSuziRecord(4, SaveData.OnlineHishaSuziLoad(4) + 1);
                    break;
                case 3:
                    SaveData.OnlineHishaSuziRecord(5, SaveData.OnlineHishaSuziLoad(5) + 1);
                    break;
                case 2:
                    SaveData.OnlineHishaSuziRecord(6, SaveData.OnlineHishaSuziLoad(6) + 1);
                    break;
                default:
                    SaveData.OnlineHishaSuziRecord(7, SaveData.OnlineHishaSuziLoad(7) + 1);
                    break;
            }
        }

        // The gote device records EHI as slot file - 2, the same as 8 - (10 - file) after
        // mirroring: file 2 goes to slot 0, file 8 to slot 6, others to slot 7.
        if (NetworkManagerCustom.Instance.isSente == false)
        {
            switch (ibisyaEnemySuji)
            {
                case 8:
                    SaveData.OnlineHishaSuziRecord(6, SaveData.OnlineHishaSuziLoad(6) + 1);
                    break;
                case 7:
                    SaveData.OnlineHishaSuziRecord(5, SaveData.OnlineHishaSuziLoad(5) + 1);
                    break;
                case 6:
                    SaveData.OnlineHishaSuziRecord(4, SaveData.OnlineHishaSuziLoad(4) + 1);
                    break;
                case 5:
                    SaveData.OnlineHishaSuziRecord(3, SaveData.OnlineHishaSuziLoad(3) + 1);
                    break;
                case 4:
                    SaveData.OnlineHishaSuziRecord(2, SaveData.OnlineHishaSuziLoad(2) + 1);
                    break;
                case 3:
                    SaveData.OnlineHishaSuziRecord(1, SaveData.OnlineHishaSuziLoad(1) + 1);
                    break;
                case 2:
                    SaveData.OnlineHishaSuziRecord(0, SaveData.OnlineHishaSuziLoad(0) + 1);
                    break;
                default:
                    SaveData.OnlineHishaSuziRecord(7, SaveData.OnlineHishaSuziLoad(7) + 1);
                    break;
            }
        }
    }

    /// <summary>
    /// Counts this device's own moves online by piece type. For gote, 16 is taken off the piece
    /// code so both sides use indexes 0 to 15. te is a copy, so the move MoveFinish sends and logs
    /// keeps its code.
    /// </summary>
    private void KomaUseChack(GameProgram.Te te)
    {
        bool senteTurnFormat = false;

        if (netPlay)
        {
            senteTurnFormat = NetworkManagerCustom.Instance.isSente;

            if (IsNetworkMyTurn == false)
            {
                return;
            }
        }
        else
        {
            return;
        }

        // Every own move online adds to the total before the per-piece count.
        SaveData.OnlineTotleKomaUseCount++;

        //駒列挙型を0~15からにあわせる(KOMAINFに合わせて作ったデータだから変換してあげる：qs28)
        if (NetworkManagerCustom.Instance.isSente == false)
        {
            te.koma = te.koma - 16;
        }

        // Example: a gote move with code 20 is counted at index 4.
        SaveData.OnlineKomaUseCountRecord((int)te.koma, SaveData.OnlineKomaUseCountLoad((int)te.koma) + 1);
    }

    /// <summary>
    /// Toggles the board flip and rewrites the two side labels to match.
    /// </summary>
    public virtual void Flip()
    {
        FlipMode = !FlipMode;

        // orijinal starts true when the local player is sente (a human sente seat offline, the
        // sente device online) and is inverted while flipped.
        bool orijinal = (playerTypes[0] == PlayerType.Player && !netPlay) || (NetworkManagerCustom.Instance.isSente && netPlay);

        if (FlipMode == true)
        {
            orijinal = !orijinal;
        }

        // orijinal puts the sente label on entry 1 and gote on entry 0; otherwise the other way
        // round.
        if (orijinal)
        {
            if ((bool)playerSenteTextArray[1] && Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
            {
                FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[1]);
            }
            playerSenteTextArray[1].text = senteString[(int)Language.NowLanguage];
            if ((bool)playerSenteTextArray[0] && Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
            {
                FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[0]);
            }
            playerSenteTextArray[0].text = goteString[(int)Language.NowLanguage];
        }
        else
        {
            if ((bool)playerSenteTextArray[0] && Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
            {
                FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[0]);
            }
            playerSenteTextArray[0].text = senteString[(int)Language.NowLanguage];
            
            if ((bool)playerSenteTextArray[1] && Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
            {
                FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[1]);
            }
            playerSenteTextArray[1].text = goteString[(int)Language.NowLanguage];                
        }
    }

    #region 定跡名データ保存用

    private void EventSenkeiCheck(string senkeiName)
    {
        // Only the first matching formation name sets the type; later matches leave it unchanged.
        if (senkeiType == 0)
        {
            if (senkeiName.Contains("矢倉"))
            {
                senkeiType = 1;
            }
            else if (senkeiName.Contains("美濃"))
            {
                senkeiType = 2;
            }
        }
    }
    #endregion

    #region 振り飛車戦法種類保存用(qs04084)

    private void EventShoteCheck(GameProgram.Te lastTe, bool isSente)
    {
        // Looks only at the first move for sente (log.Count 1) or the second for gote (log.Count
        // 2).
        if (isSente == true && log.Count != 1)
        {
            return;
        }
        if (isSente == false && log.Count != 2)
        {
            return;
        }

        // Sente's square is mirrored so both sides use gote's view of the board.
        int suji = (isSente ? 10 - lastTe._to.suji : lastTe._to.suji);
        int dan = (isSente ? 10 - lastTe._to.dan : lastTe._to.dan);

        // The type is set only once, by the first qualifying move.
        if (shoteType == 0)
        {
            if (suji == 2 && dan == 6) //後手2筋6段目に歩を進めたら後手振り飛車
            {
                shoteType = 1;
            }
            else if (suji == 7 && dan == 6) //先手7筋6段目に歩を進めたら先手振り飛車
            {
                shoteType = 2;
            }
        }
    }
    #endregion

    #region 鯨囲い(王位置)(qs04084)

    private void EventOuPositionCheck(GameProgram.Te lastTe, bool isSente)
    {
        // Only king moves within the first 50 moves are considered; each such move overwrites the
        // last result.
        if (log.Count > 50)
        {
            return;
        }

        if (lastTe.koma != KOMAINF.OU && lastTe.koma != KOMAINF.EOU)
        {
            return;
        }

        int suji = (isSente ? 10 - lastTe._to.suji : lastTe._to.suji);
        int dan = (isSente ? 10 - lastTe._to.dan : lastTe._to.dan);

        // In mirrored terms, files 6 to 9 give type 2, files 1 to 4 give type 1, and file 5 gives
        // 0.
        if (suji >= 6)
        {
            ouPositionType = 2;
        }
        else if (suji <= 4)
        {
            ouPositionType = 1;
        }
        else
        {
            ouPositionType = 0;
        }
    }
    #endregion

    #region 飛車昇格回数保存用(qs04084)

    private void EventPromoteCheck(GameProgram.Te te)
    {
        if (te.promote == false)
        {
            return;
        }

        // Rook and bishop promotions are counted for either colour's piece codes.
        if (te.koma == KOMAINF.HI || te.koma == KOMAINF.EHI)
        {
            hiPromoteCount++;
            Debug.Log("飛車成: " + hiPromoteCount);
        }
        else if (te.koma == KOMAINF.KA || te.koma == KOMAINF.EKA)
        {
            kakuPromoteCount++;
            Debug.Log("角成: " + kakuPromoteCount);
        }
    }

    #endregion
    #endregion
}
