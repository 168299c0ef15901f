/*
 * Runs a Unity shogi board screen: it builds a 9×9 grid of panel nodes from the game program's
 * position, lays out each player's pieces in hand from a reusable pool, animates moves and
 * searches for and shows checkmate sequences. Start creates the GameProgram, move log and hand
 * pool, then sets the player labels, builds the nodes and draws the hands, in that order. A move
 * goes through Move, which updates the position and the log, then an optional animation coroutine.
 * MoveFinish then switches gameSengo and BoardRewrite redraws every node from the position. The
 * checkmate search plays moves on the same shared position and undoes each one with Back, so the
 * board is unchanged when the search returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The virtual setup, move and redraw methods are the points a derived controller can replace.
/// SettingDialogActive also checks this instance against GameController and TumeshogiGameController
/// to decide whether the Escape key may open the settings dialog.
/// </summary>
public class GameControllerBase : MonoBehaviour
{
    #region Inspector
    /// <summary>
    /// Activated in OnEnable to match GameController.DebugMode; nothing happens when it is not
    /// assigned.
    /// </summary>
    [Header("----- Debug!! -----")]
    [SerializeField] protected GameObject debugParent;

    [Header("----- GameControllerBase -----")]
    /// <summary> パネルノードプレハブ </summary>
    [SerializeField] protected PanelNode panelNodePrefab;

    /// <summary> ボード一つ一つのコンテンツ </summary>
    [SerializeField] protected Transform content;
    /// <summary> 手駒のコンテンツ配列 </summary>
    [SerializeField] protected Transform[] teContents;

    /// <summary> 返されてないダイアログ </summary>
    [SerializeField] protected GameObject endDialog;
    /// <summary> リザルトの画像 </summary>
    [SerializeField] protected Image resultMainImage;

    /// <summary> 駒・玉の画像 </summary>
    public Sprite[] komaSprite;
    public Sprite[] enkomaSprite;
    #endregion Inspector

    #region Access the field
    /// <summary>
    /// Jagged array indexed [dan][suji]. CreateNode fills only rows 1..9 and columns 1..9, so row
    /// 0, row 10 and the entries at suji 0 and 10 stay null and must never be read.
    /// </summary>
    protected PanelNode[][] panelNodeArray;

    /// <summary>
    /// Holds the position (kyokumen) and the side to move (gameSengo, 0 or 1). Move changes it
    /// permanently, and GetCheckmate changes it only for the length of the search.
    /// </summary>
    public GameProgram gameProgram;

    /// <summary>
    /// Pool of hand panels shared by both players. TeWrite grows it when more are needed, but it
    /// never shrinks; unused entries are hidden instead.
    /// </summary>
    protected List<PanelNode> handPanels;

    /// <summary>
    /// DisplaySetUp scales this root by boardVector, so a scale of (-1,-1,1) mirrors both axes and
    /// turns the whole board 180 degrees.
    /// </summary>
    [SerializeField] protected Transform boardRoot;

    /// <summary> 棋譜ログリスト </summary>
    protected List<GameProgram.Te> log;

    /// <summary> 盤面ベクトル </summary>
    [HideInInspector] public Vector3 boardVector;

    /// <summary> アニメーションフラグ </summary>
    protected bool animating;

    /// <summary> Player or AI </summary>
    [SerializeField] protected Text vsText;
    [SerializeField] protected Text vsLevelText;

    /// <summary>(32)局面推測AI</summary>
    public AI1 forSituationAI;
    /// <summary>
    /// Both situation methods below do nothing when this field is not assigned.
    /// </summary>
    [SerializeField] protected SituationManager_Oldver situationManager_oldVer;

    /// <summary>
    /// Created as a PNSSolver the first time GetCheckmate runs, and reused by every later search.
    /// </summary>
    protected CheckmateExplorer checkmateExplorer;
    [SerializeField] Text checkmateText;
    [SerializeField] protected GameObject checkmateDialog;
    [SerializeField] protected AnimationDialog settingDialog;

    [SerializeField] protected Text debugMyCPULevelText;

    [HideInInspector] public bool answerUseFlg;
    /// <summary>
    /// Switched on while an answer search is pending, and switched off by GetCheckmateText once the
    /// result dialog is filled.
    /// </summary>
    [SerializeField] protected GameObject answerThinkFilter;

    /// <summary>
    /// AnswerdJudge makes exactly one of these two icons active.
    /// </summary>
    [SerializeField] protected GameObject answeredIcon;
    [SerializeField] protected GameObject noAnsweredIcon;

    public bool FlipMode;

    /// <summary>
    /// When set, DisplaySetUp takes the board orientation from NetworkManagerCustom.isSente instead
    /// of playerTypes[0], and MoveAnimation always uses 0.1 s.
    /// </summary>
    public bool netPlay;
    public bool netWaiting;
    #endregion Access the field

    #region Defined by private
    /// <summary>
    /// Board coordinates are 1-based: dan (rows) and suji (columns) both run from 1 to 9.
    /// </summary>
    protected static int width = 9;
    protected static int height = 9;

    /// <summary>
    /// A node's local position is these spacings multiplied by its coordinates; for example, suji
    /// 9, dan 1 sits at (990, 100).
    /// </summary>
    [SerializeField] protected float interbalX = 110.0f;
    [SerializeField] protected float interbalY = 100.0f;

    /// <summary>
    /// When false, Move skips the coroutine and calls MoveFinish at once. Drops (from dan 0) skip
    /// it in every case.
    /// </summary>
    protected bool moveAnimation = true;
    /// <summary>
    /// Overwritten at the start of each MoveAnimation from the speed setting and netPlay.
    /// </summary>
    protected float movaAnimationTime = 0.1f;
    protected float turnInterbalTime = 0.5f;
    #endregion Defined by private

    /// <summary>駒の動かせるマスにつけるマーク保存用</summary>
    List<PanelNode> hintMarkList = new List<PanelNode>();

    /// <summary>今回の指し手につけるマーク保存用</summary>
    List<PanelNode> denshoMarkList = new List<PanelNode>();

    /// <summary>
    /// Index 0 is the first player and index 1 the second. A value other than PlayerType.Player is
    /// treated as a CPU, and its int value plus one indexes the ShogiSingleton level strings.
    /// </summary>
    [HideInInspector] public PlayerType[] playerTypes = new PlayerType[2];
    [SerializeField] protected Text[] playerSenteTextArray = new Text[2];
    protected AIBase[] aiTable = new AIBase[2];
    /// <summary>
    /// Each localized table has one entry per language and is indexed by (int)Language.NowLanguage,
    /// so its order must match the LANGUAGE enum.
    /// </summary>
    protected string[] playerNameString = { "プレイヤー", "Player", "玩家" };
    protected string[] aiteString = { "対戦相手", "Opponent", "对战对手" };
    protected string[] senteString = { "先手", "Black", "先手" };
    protected string[] goteString = { "後手", "White", "后手" };
    protected string[] tuminasiString = { "詰みはありません", "There is no checkmate.", "没有将死" };

    // == ゲーム進捗 ==
    public int gameTurn {
        // Equals the number of moves logged by Move. It can only be read after Start has created
        // log.
        get { return this.log.Count; }
    }

    #region Standard Method

    void Awake()
    {
        // Unused assets are released and a garbage collection forced when the object wakes, before
        // Start builds the board.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    void OnEnable()
    {
        if (debugParent)
        {
            debugParent.SetActive(GameController.DebugMode);
        }
        // The handler is added on every enable and removed again in OnDisable.
        EscapeManager.instance.escapeAction += SettingDialogActive;
    }

    void OnDisable()
    {
        // The check stops OnDisable from throwing when no EscapeManager instance exists at that
        // moment.
        if (EscapeManager.instance != null)
        {
            EscapeManager.instance.escapeAction -= SettingDialogActive;
        }
    }

    // Use this for initialization
    protected virtual void Start()
    {
        // The call order matters. gameProgram must exist before CreateNode and TeWrite read its
        // position, PlayerTypeInitialize must fill playerTypes before DisplaySetUp reads them, and
        // DisplaySetUp may swap teContents before TeWrite puts hand panels under them.
        FlipMode = false;
        gameProgram = new GameProgram();
        handPanels = new List<PanelNode>();
        log = new List<GameProgram.Te>();
        PlayerTypeInitialize();
        DisplaySetUp();
        CreateNode();
        TeWrite();
        forSituationAI = SingletonMonoBehaviour<AIFactory>.Instance.GetSituationAI();
    }
    #endregion Standard Method

    /// <summary>
    /// playerTypeの初期設定
    /// </summary>
    protected virtual void PlayerTypeInitialize() {
        // Replaces the whole array with the first and second player types from the shared game
        // settings.
        playerTypes = new[] { ShogiSingleton.instance.gameSetting.firstPlayer, ShogiSingleton.instance.gameSetting.laterPlayer };
    }

    static int CompareByDepth(KeyValuePair<int, int> lhs, KeyValuePair<int, int> rhs)
    {
        // Returns rhs minus lhs, which sorts by Value in descending order. For example, (10,3) and
        // (4,7) sort as (4,7) then (10,3). List.Sort is not stable, so entries with equal depth
        // may change their relative order.
        return rhs.Value - lhs.Value;
    }

    /// <param name="startMoveCount">詰め開始点の手数</param>
    /// <param name="checkmateDepth">詰めの手数</param>
    public void AddCheckmate(int startMoveCount, int checkmateDepth)
    {
        // Every add sorts the list again, so it stays ordered longest mate first; duplicate pairs
        // are kept.
        checkmateList.Add(new KeyValuePair<int, int>(startMoveCount, checkmateDepth));
        checkmateList.Sort(CompareByDepth);
    }

    /// <summary>
    /// Key is the move count where a mate starts, and Value is the mate's length in moves.
    /// </summary>
    protected List<KeyValuePair<int, int>> checkmateList = new List<KeyValuePair<int, int>>();
    /**********************/
    /*** Some Methods   ***/
    /**********************/

    protected virtual void DisplaySetUp() // 誰がやるのか分類しているだけ
    {
        // Because && binds tighter than ||, this is true when an offline human plays first, or
        // when an online player is first to move. An offline game where only the second player is
        // human gives false.
        bool SenteCPUor = playerTypes[0] == PlayerType.Player && !netPlay || //先手プレイヤー
               NetworkManagerCustom.Instance.isSente && netPlay;                //後手の機能は先手プレイヤー

        // In this branch, label 1 gets the first-player text, label 0 gets the second-player text,
        // and the opponent shown is playerTypes[1]. The else branch swaps the labels and describes
        // playerTypes[0].
        if (SenteCPUor)
        {
            // The Chinese font is applied to a label before its text is set, and only when a
            // FontManager instance exists.
            if (playerSenteTextArray[1] && Language.NowLanguage == Language.LANGUAGE.Chinese &&
                FontManager.Incetanse != null)
            {
                FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[1]);
            }
            playerSenteTextArray[1].text = senteString[(int) Language.NowLanguage];
            if (playerSenteTextArray[0] && Language.NowLanguage == Language.LANGUAGE.Chinese &&
                FontManager.Incetanse != null)
            {
                FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[0]);
            }
            playerSenteTextArray[0].text = goteString[(int)Language.NowLanguage];
            if (vsText && vsLevelText)
            {
                if (playerTypes[1] == PlayerType.Player)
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
                    if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                    {
                        FontManager.Incetanse.ChinieseSet(ref vsText);
                    }

                    // The CPU marker goes on a second line under the opponent caption.
                    vsText.text = aiteString[(int)Language.NowLanguage] + "\nCPU";

                    switch (Language.NowLanguage)
                    {
                        case Language.LANGUAGE.Japanese:
                            // The level tables are offset by one from PlayerType values; a player
                            // type with int value 2 reads entry 3.
                            vsLevelText.text = ShogiSingleton.playerStrings[(int)playerTypes[1] + 1];
                            break;
                        case Language.LANGUAGE.English:
                            vsLevelText.text = ShogiSingleton.enplayerStrings[(int)playerTypes[1] + 1];
                            break;
                        case Language.LANGUAGE.Chinese:
                            if (FontManager.Incetanse != null){
                                FontManager.Incetanse.ChinieseSet(ref vsLevelText);
                            }
                            vsLevelText.text = ShogiSingleton.cnplayerStrings[(int)playerTypes[1] + 1];
                            break;
                        default:
                            vsLevelText.text = ShogiSingleton.playerStrings[(int)playerTypes[1] + 1];
                            break;
                    }
                }
            }
        }

        else
        {
            if (playerSenteTextArray[0] && Language.NowLanguage == Language.LANGUAGE.Chinese &&
                FontManager.Incetanse != null)
            {
                FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[0]);
            }
            playerSenteTextArray[0].text = senteString[(int)Language.NowLanguage];
            if (playerSenteTextArray[1] && Language.NowLanguage == Language.LANGUAGE.Chinese &&
                FontManager.Incetanse != null)
            {
                FontManager.Incetanse.ChinieseSet(ref playerSenteTextArray[1]);
            }
            playerSenteTextArray[1].text = goteString[(int)Language.NowLanguage];
            if (vsText && vsLevelText)
            {
                if (playerTypes[0] == PlayerType.Player)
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
                    {
                        FontManager.Incetanse.ChinieseSet(ref vsText);
                    }

                    vsText.text = aiteString[(int) Language.NowLanguage] + "\nCPU";

                    switch (Language.NowLanguage)
                    {
                        case Language.LANGUAGE.Japanese:
                            vsLevelText.text = ShogiSingleton.playerStrings[(int)playerTypes[0] + 1];
                            break;
                        case Language.LANGUAGE.English:
                            vsLevelText.text = ShogiSingleton.enplayerStrings[(int)playerTypes[0] + 1];
                            break;
                        case Language.LANGUAGE.Chinese:
                            if (FontManager.Incetanse != null)
                            {
                                FontManager.Incetanse.ChinieseSet(ref vsLevelText);
                            }
                            vsLevelText.text = ShogiSingleton.cnplayerStrings[(int)playerTypes[0] + 1];
                            break;
                        default:
                            vsLevelText.text = ShogiSingleton.playerStrings[(int)playerTypes[0] + 1];
                            break;
                    }
                }
            }
        }
        if (SenteCPUor)
        {
            boardVector = new Vector3(1.0f, 1.0f, 1.0f);
        }
        else
        {
            // Mirroring both axes shows the board from the other side.
            boardVector = new Vector3(-1.0f, -1.0f, 1.0f);

            // The two hand areas are swapped in place so each side's pieces in hand follow the
            // turned board. Calling this branch a second time would swap them back.
            Transform tmp_trs = teContents[0];
            teContents[0] = teContents[1];
            teContents[1] = tmp_trs;
        }
        boardRoot.localScale = boardVector;

        // In debug mode, the CPU level label also shows GameMoveController.CPULevel2.
        if (GameController.DebugMode && debugMyCPULevelText != null)
        {
            //先後判断
            debugMyCPULevelText.text = "後手(手前)CPUレベル : " + GameMoveController.CPULevel2;
        }
    }

    /// <summary>
    /// Panelノードの作成
    /// </summary>
    protected void CreateNode()
    {
        // Builds the grid from the controller's own game program.
        CreateNode(this.gameProgram);
    }

    /// <summary>
    /// Panelノードの作成
    /// </summary>
    protected void CreateNode(GameProgram program)
    {
        //0番目は手駒用
        panelNodeArray = new PanelNode[height + 2][];

        // Only rows 1..height are created; rows 0 and height+1 stay null.
        for (int dan = 1; dan < height + 1; dan++)
        {
            panelNodeArray[dan] = new PanelNode[width + 2];

            // Columns are created from 9 down to 1, which sets the sibling order. The position
            // comes from suji alone, so the layout does not depend on this order.
            for (int suji = width; suji >= 1; suji--)
            {
                GameObject obj = Instantiate(panelNodePrefab.gameObject);
                var node = obj.GetComponent<PanelNode>();
                node.gameObject.SetActive(true);
                panelNodeArray[dan][suji] = node;
                // The false flag marks a board square; TeWrite passes true for hand panels.
                panelNodeArray[dan][suji].SetInfo(dan, suji, program.kyokumen.Board[dan][suji], false, this);

                node.transform.SetParent(content);
                node.transform.localScale = Vector3.one;
                node.transform.localPosition = new Vector3(interbalX * suji, interbalY * dan, 0);
            }
        }
    }

    /// <summary> 手駒の個数表示 </summary>
    protected void TeWrite()
    {
        TeWrite(gameProgram);
    }

    /// <summary> 手駒の個数表示 </summary>
    protected void TeWrite(GameProgram program)
    {
        // index counts panels across both players, so the pool is shared. For example, if the
        // first player holds two kinds and the second holds one, the panels used are 0 and 1, then
        // 2.
        int index = 0;

        //先手・後手の手駒表示
        for (int gote = 0; gote < 2; gote++)
        {
            // The horizontal offset restarts at zero for each player's hand area.
            float intervalX = 0;
            for (int koma = 1; koma <= 7; koma++)
            {
                var value = program.kyokumen.Hand[gote][koma];

                if (value > 0)
                {
                    PanelNode panel = null;
                    // The pool grows only when this kind needs a panel past its current end.
                    if (handPanels.Count < index + 1)
                    {
                        var obj = Instantiate(panelNodePrefab.gameObject);
                        panel = obj.GetComponent<PanelNode>();
                        handPanels.Add(panel);
                    }
                    else
                    {
                        panel = handPanels[index];
                    }

                    if (panel != null)
                    {
                        // A reused panel's animation and position state are reset before it gets
                        // new data.
                        panel.FlyAnimation(false);
                        panel.PosiReset();
                        panel.SetInfo(0, 0, (KOMAINF)koma, true, this);

                        panel.handPlayerIndex = gote;
                        panel.transform.SetParent(teContents[gote]);
                        panel.transform.localScale = Vector3.one;
                        // The sibling order follows the pool index, so within each parent the
                        // panels keep the order in which kinds are shown.
                        panel.transform.SetSiblingIndex(index);
                        panel.transform.localPosition = new Vector3(intervalX, 0, 0);

                        // A count of one shows no number; larger counts show the number.
                        if (value == 1)
                            panel.SetNumberText(string.Empty);
                        else
                            panel.SetNumberText(value.ToString());

                        index++;
                    }
                }
                // Spacing advances only for kinds that are held, so shown kinds pack left with no
                // gaps. Holding kinds 1 and 4 puts them at x = 0 and x = 90.
                if (program.kyokumen.Hand[gote][koma] > 0)
                {
                    intervalX += 90;
                }
            }
        }

        // Leftover pooled panels are hidden rather than destroyed, so they can be reused later.
        // SetInfo sets a reused panel active again when it is needed.
        for (int i = index; i < handPanels.Count; i++)
        {
            handPanels[i].FlyAnimation(false);
            handPanels[i].PosiReset();
            handPanels[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 指し手のアニメーション
    /// </summary>
    protected IEnumerator MoveAnimation(GameProgram.Te te, Transform fromPosi, Transform toPosi, Transform activeOff, System.Action<GameProgram.Te> finish)
    {
        // The flag stays true for the whole coroutine and is cleared before the finish callback
        // runs.
        animating = true;
        //動く駒を生成
        var obj = Instantiate(panelNodeArray[te._from.dan][te._from.suji].gameObject);
        var node = obj.GetComponent<PanelNode>();
        node.gameObject.SetActive(true);

        node.SetInfo(te._from.dan, te._from.suji, te.koma, false, this);
        node.transform.SetParent(content);
        node.transform.localScale = Vector3.one;
        // Making it the last sibling draws the moving piece above every square.
        node.transform.SetAsLastSibling();
        node.transform.position = fromPosi.position;

        var fr = fromPosi.position;
        var to = toPosi.position;

        Vector3 activeOffPosi = activeOff.position; //off にする駒の座標を記録
        // The hidden node is moved far off screen instead of deactivated, and its recorded
        // position is put back after the loop.
        activeOff.transform.position = new Vector3(99999, 99999, 0);

        float time = 0;

        // A moveSpeed of 0 gives 0.1 s, any other value gives 0.25 s, and network play always uses
        // 0.1 s.
        movaAnimationTime = ShogiSingleton.instance.gameSetting.moveSpeed == 0 ? 0.1f : 0.25f;
        if (this.netPlay) movaAnimationTime = 0.1f;

        float timeMax = movaAnimationTime;
        // One step runs per frame. On the last frame time / timeMax can go past 1, but
        // Vector3.Lerp clamps it, so the clone ends exactly on the target.
        while (time < timeMax)
        {
            time += Time.deltaTime;

            node.transform.position = Vector3.Lerp(fr, to, time / timeMax);

            yield return null;
        }
        Destroy(node.gameObject);

        //駒の場所をリセットして駒を戻す
        activeOff.transform.position = activeOffPosi; 
        // The source and target nodes are set back to the positions recorded before the loop.
        fromPosi.transform.position = fr;
        toPosi.transform.position = to;

        animating = false;

        // The callback is optional; Move passes MoveFinish here.
        if (finish != null)
            finish(te);
    }

    /// <summary> 指し手をゲームロジックに送り、ボードを更新するメソッド </summary>
    protected virtual void Move(GameProgram.Te te)
    {
        //ゲームロジックを動かす
        te.capure = gameProgram.kyokumen.Move(this.gameProgram.gameSengo, te);

        // 棋譜にログを残しておく
        log.Add(te);

        //指し手のアニメーションスタート
        if (moveAnimation && te._from.dan != 0)
        {
            // The position has already changed at this point, but the panels still show the old
            // state until BoardRewrite runs in MoveFinish. The source node is passed as both the
            // start and the node to hide.
            var fromPosi = panelNodeArray[te._from.dan][te._from.suji].transform;
            var toPosi = panelNodeArray[te._to.dan][te._to.suji].transform;
            this.StartCoroutine(this.MoveAnimation(te, fromPosi, toPosi, fromPosi, (t) => MoveFinish(t)));
        }
        else
        {
            // Drops, and moves when animation is off, finish at once with no delay.
            MoveFinish(te);
        }
    }

    /// <summary> 指し手アニメーション終了後に行う処理 </summary>
    protected virtual void MoveFinish(GameProgram.Te te)
    {
        //callSE
        if (SoundManager.instance)
        {
            // The sound effect is played only when a SoundManager instance exists.
            SoundManager.instance.CallSE(1);
        }

        //先手後手交代
        this.gameProgram.gameSengo = (this.gameProgram.gameSengo == 0) ? 1 : 0;

        // The side flips only after any animation, so gameSengo still names the moving side while
        // the piece flies. The full redraw then shows the new position.
        this.BoardRewrite();
    }

    /// <summary>ボードを再描画する</summary>
    protected virtual void BoardRewrite()
    {
        for (int dan = 1; dan < height + 1; dan++)
        {
            for (int suji = width; suji >= 1; suji--)
            {
                // Every square is set again from the position, so captured and moved pieces appear
                // correctly whatever the animation left behind.
                panelNodeArray[dan][suji].SetInfo(dan, suji, gameProgram.kyokumen.Board[dan][suji], false, this);
            }
        }
        TeWrite();
    }

    #region Situation Graph
    /// <summary>局面のゲージを更新する</summary>
    protected virtual void SituationWrite()
    {
        if (situationManager_oldVer != null)
        {
            situationManager_oldVer.SituationWrite();
        }
    }
    /// <summary>局面のグラフ画面を表示する(ボタン用メソッド)</summary>
    public void SituationGraphDialogOpen()
    {
        if (situationManager_oldVer != null)
        {
            situationManager_oldVer.SituationGraphDialogOpen();
        }
    }
    #endregion

    /// <summary>有手数を返す</summary>
    public virtual int GetFullGameTurn()
    {
        // Unlike gameTurn, this returns 0 instead of throwing when log is null.
        return log != null ? log.Count : 0;
    }

    /// <summary>詰み手順を探索して表示する</summary>
    public virtual System.Collections.Generic.List<GameProgram.Te> GetCheckmateText(int depthMax = 5)
    {
        string text = string.Empty;
        var tumiStringList = new List<string>();
        var tumiTeList = new List<GameProgram.Te>();
        // The search starts at depth 0 with a default Pos as the previous square for the first
        // move's notation.
        this.GetCheckmate(0, depthMax, new GameProgram.Pos(), tumiStringList, tumiTeList);
        for (int i = 0; i < tumiStringList.Count; i++)
        {
            // The moves are joined with two spaces, and a trailing separator is left at the end.
            text = text + tumiStringList[i] + "  ";
        }
        // An empty result means no mate was found within depthMax, so the localized "no checkmate"
        // text is shown instead.
        if (string.IsNullOrEmpty(text))
        {
            text = tuminasiString[(int)Language.NowLanguage];
        }
        if (checkmateText && Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref checkmateText);
        }
        checkmateText.text = text;

        if (checkmateDialog)
        {
            checkmateDialog.gameObject.SetActive(true);
        }

        if (answerThinkFilter)
        {
            answerThinkFilter.SetActive(false); //フィルター解除
        }

        // Returns the moves in the order they are played, alternating attack and defense.
        return tumiTeList;
    }

    /// <summary>指定の手数まで詰み手順を探索する</summary>
    protected void GetCheckmate(int depth, int depthMax, GameProgram.Pos lastPos, List<string> tumiStringList, List<GameProgram.Te> tumiTeList)
    {
        if (depth >= depthMax)
        {
            return;
        }

        if (this.checkmateExplorer == null)
        {
            this.checkmateExplorer = new PNSSolver();
        }

        // The solver is asked for a mate within the remaining depth from the current position and
        // side to move. A positive result is the length it found.
        int result = this.checkmateExplorer.ComputeCheckmate(this.gameProgram.gameSengo, this.gameProgram.kyokumen, depthMax - depth, 0, true);
        // At the top level, a mate shorter than the limit lowers depthMax so the sequence stops at
        // the mate. For example, with limit 5 and result 3: attack (depth 1), defense (depth 2),
        // recursion, attack (depth 3), and then no defense because 3 is not below 3.
        if (depth == 0 && result > 0 && result < depthMax)
        {
            depthMax = result;
        }

        if (result > 0)
        {
            GameProgram.Te att = this.checkmateExplorer.GetAttackTe();
            // Moves for the side about to play are generated before the move is made, and Print
            // receives this list with its count num.
            GameProgram.Te[] te = new GameProgram.Te[600];
            int num = 0;
            this.gameProgram.kyokumen.MakeMoves(this.gameProgram.gameSengo, ref num, ref te);
            // The captured piece is stored in the move so Back can put it back later.
            att.capure = this.gameProgram.kyokumen.Move(this.gameProgram.gameSengo, att);
            this.gameProgram.gameSengo = ((this.gameProgram.gameSengo == 0) ? 1 : 0);
            depth++;
            // Print is called after the move, with the new side to move and the square of the
            // previous move.
            tumiStringList.Add(att.Print(this.gameProgram.gameSengo, this.gameProgram.kyokumen, te, num, lastPos));
            lastPos = att._to;
            tumiTeList.Add(att);
            if (depth < depthMax)
            {
                // The defense comes from the same solver state that produced the attack.
                GameProgram.Te def = this.checkmateExplorer.GetDefenseTe();
                te = new GameProgram.Te[600];
                num = 0;
                this.gameProgram.kyokumen.MakeMoves(this.gameProgram.gameSengo, ref num, ref te);
                def.capure = this.gameProgram.kyokumen.Move(this.gameProgram.gameSengo, def);
                this.gameProgram.gameSengo = ((this.gameProgram.gameSengo == 0) ? 1 : 0);
                depth++;
                tumiStringList.Add(def.Print(this.gameProgram.gameSengo, this.gameProgram.kyokumen, te, num, lastPos));
                lastPos = def._to;
                tumiTeList.Add(def);
                this.GetCheckmate(depth, depthMax, lastPos, tumiStringList, tumiTeList);
                // The side is switched back first, so Back receives the side that made the
                // defense.
                this.gameProgram.gameSengo = ((this.gameProgram.gameSengo == 0) ? 1 : 0);
                this.gameProgram.kyokumen.Back(this.gameProgram.gameSengo, def);
            }
            // Undoing the attack last puts the position and gameSengo back exactly as they were
            // when this call started.
            this.gameProgram.gameSengo = ((this.gameProgram.gameSengo == 0) ? 1 : 0);
            this.gameProgram.kyokumen.Back(this.gameProgram.gameSengo, att);
        }
    }

    /// <summary> タイトルに戻る </summary>
    public void Title()
    {
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
    }

    public void KifuSetUpScene()
    {
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.KifuplaySetUp.ToString());
    }

    /// <summary>
    /// Registered as the Escape action in OnEnable, this opens or closes the settings dialog.
    /// Nothing happens after a game has ended or during the tsume tutorial.
    /// </summary>
    void SettingDialogActive()
    {
        //通常対戦
        if (this is GameController)
        {
            var gameController = this as GameController;
            if (gameController.gameEnd) return; //通常対戦で駒が動かせないならダイアログを開かない
        }
        //詰将棋
        if (this is TumeshogiGameController)
        {
            var gameController = this as TumeshogiGameController;
            if (gameController.gameEnd) return; //詰将棋で駒が動かせないならダイアログを開かない
            if (TumeshogiGameController.Tutorial) return;
        }
        if (settingDialog != null)
        {
            if (settingDialog.open)
            {
                settingDialog.Close();
            }
            else
            {
                settingDialog.Open();
            }
        }
    }

    public void AnswerShowStartDailyTsumeCustom()
    {
        // Moves left in the problem: startTurn plus te_num minus the moves already played. With 0,
        // 5 and 2 moves played, the search depth is 3.
        var restTeTume = TumeshogiGameController.tumeshogiData.startTurn + TumeshogiGameController.tumeshogiData.te_num - gameTurn;
        Debug.Log("!!!!!!!! 答えの検索範囲 " + restTeTume);
        if (restTeTume <= 0) return;

        // GetCheckmateText switches this filter off again when the answer is ready.
        answerThinkFilter.SetActive(true);

        this.StartCoroutine(AnswerShow(restTeTume));
    }

    public void AnswerShowStart()
    {
        var restTeTume = TumeshogiGameController.tumeshogiData.startTurn + TumeshogiGameController.tumeshogiData.te_num - gameTurn;
        Debug.Log("!!!!!!!! 答えの検索範囲 " + restTeTume);
        if (restTeTume <= 0) return;

        // Unlike the daily custom variant, this one records that the answer was viewed (value 1),
        // saves PlayerPrefs, and updates the icons before searching.
        SaveData.AnswerStageRecord(TumeshogiGameController.StageNumber, 1);
        PlayerPrefs.Save();
        AnswerdJudge();

        answerThinkFilter.SetActive(true);

        this.StartCoroutine(AnswerShow(restTeTume));
    }

    IEnumerator AnswerShow(int restTeTume)
    {
        // The search below runs inside a single frame, so the filter is visible during this 0.2 s
        // wait before it starts.
        yield return new WaitForSeconds(0.2f);
        GetCheckmateText(restTeTume);
    }

    /// <summary> 答えを見たかどうかでアイコンを切り替える </summary>
    protected bool AnswerdJudge()
    {
        // A stored value of 1 means the answer for this stage has been viewed.
        if(SaveData.AnswerStageLoad(TumeshogiGameController.StageNumber)==1)
        {
            answeredIcon.gameObject.SetActive(true);
            noAnsweredIcon.gameObject.SetActive(false);
            return true;
        }
        else
        {
            answeredIcon.gameObject.SetActive(false);
            noAnsweredIcon.gameObject.SetActive(true);
            return false;
        }
    }

    /// <summary> 駒の移動できる場所にマークを表示する </summary>
    protected void HintMarkSet(GameProgram.Pos fr, GameProgram.Pos to, GameProgram.Te te)
    {
        //打ちの場所
        if (fr.dan == 0 || fr.dan == 10)
        {
            // A dan of 0 or 10 means a drop, so the mark goes on the first active hand panel of
            // the side to move that holds the same piece.
            for (int i = 0; i < handPanels.Count; i++)
            {
                if (handPanels[i].gameObject.activeSelf && handPanels[i].isHand && handPanels[i].handPlayerIndex == gameProgram.gameSengo && handPanels[i].komaInf == te.koma)
                {
                    handPanels[i].HintMarkChenge(true);
                    hintMarkList.Add(handPanels[i]);
                    break;
                }
            }
        }
        else
        {
            // For a board move, the source square is marked. The destination is marked below in
            // both cases.
            panelNodeArray[fr.dan][fr.suji].HintMarkChenge(true);
            hintMarkList.Add(panelNodeArray[fr.dan][fr.suji]);
        }

        //指し手の移動先
        panelNodeArray[to.dan][to.suji].HintMarkChenge(true);
        hintMarkList.Add(panelNodeArray[to.dan][to.suji]);
    }

    /// <summary> 駒の移動できる場所につけたマークをリセットする </summary>
    protected void HintMarkReset()
    {
        if (hintMarkList != null)
        {
            for (int i = 0; i < hintMarkList.Count; i++)
            {
                hintMarkList[i].HintMarkChenge(false);
            }
        }

        // The list is replaced after clearing, so each reset starts an empty set of marked panels.
        hintMarkList = new List<PanelNode>();
    }

    /// <summary> 指し手の場所に棋譜用のマークを表示する </summary>
    protected void DenshoMarkSet(GameProgram.Pos fr, GameProgram.Pos to, GameProgram.Te te)
    {
        //打ちの場所
        if (fr.dan == 0)
        {
            for (int i = 0; i < handPanels.Count; i++)
            {

                KOMAINF komaInf = te.koma;
                // When the second player is to move, the hand panel is matched against te.koma
                // passed through KyokumenUtil.SwitchOwner. HintMarkSet compares te.koma directly.
                if (gameProgram.gameSengo == 1) komaInf = KyokumenUtil.SwitchOwner(komaInf);

                if (handPanels[i].gameObject.activeSelf && handPanels[i].isHand && handPanels[i].handPlayerIndex == gameProgram.gameSengo && handPanels[i].komaInf == komaInf)
                {
                    if (gameProgram.gameSengo == 1) te.koma = KyokumenUtil.SwitchOwner(komaInf);
                    // The last argument is true only for a hand panel; the second is true only for
                    // the destination square.
                    handPanels[i].DenshoMarkChenge(true, false, te, true);
                    denshoMarkList.Add(handPanels[i]);
                    break;
                }
            }
        }
        else
        {
            panelNodeArray[fr.dan][fr.suji].DenshoMarkChenge(true, false, te, false);
            denshoMarkList.Add(panelNodeArray[fr.dan][fr.suji]);
        }

        //指し手の移動先
        panelNodeArray[to.dan][to.suji].DenshoMarkChenge(true, true, te, false);
        denshoMarkList.Add(panelNodeArray[to.dan][to.suji]);
    }

    /// <summary> 指し手の場所につけた棋譜用のマークをリセットする </summary>
    protected void DenshoMarkReset()
    {
        if (denshoMarkList != null)
        {
            for (int i = 0; i < denshoMarkList.Count; i++)
            {
                // Marks are cleared by passing a default Te along with both flags off.
                denshoMarkList[i].DenshoMarkChenge(false, false, new GameProgram.Te(), false);
            }
        }

        denshoMarkList = new List<PanelNode>();
    }

    protected GameProgram.Te DenshoCapureTeResearch(GameProgram.Te te)
    {
        // The piece is read from the destination square of the current position. Before the move
        // is applied, this gives the piece about to be captured; after it, it gives the moved
        // piece itself. A value already set is left unchanged.
        if (te.capure == KOMAINF.NONE)
            te.capure = gameProgram.kyokumen.Board[te._to.dan][te._to.suji];
        return te;
    }
}
