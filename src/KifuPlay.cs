/*
 * Replays a loaded game record move by move on the shared board controller, forward and backward,
 * with optional move animation. Start will not run without KifuPlay.kifuData and loads the setup
 * scene instead; otherwise Initialize builds the board, and playTurn counts the record moves now
 * on the board. Animated steps end in MoveFinish or TurnBackFinish. SkipToTurn uses the light step
 * methods, which push and pop log alongside playTurn and gameSengo without animation, and then
 * redraws once. turnEndAction refreshes the counter and the situation display after each kind of
 * step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class KifuPlay : GameControllerBase
{
    [SerializeField, Header("----- KifuPlay -----")]
    GameObject kifuPlayEndDialog;

    [SerializeField]
    ButtonExtention backTurnButton;
    [SerializeField]
    ButtonExtention nextTurnButton;
    [SerializeField]
    Toggle animationToggle;
    [SerializeField]
    Text turnText;
    [SerializeField]
    Text idText;
    [SerializeField]
    InputField skipTurnField;

    /// <summary>
    /// Set by the setup scene before this scene loads; being static, it keeps its value across the
    /// scene change.
    /// </summary>
    public static KifuData kifuData;
    public static int id;

    /// <summary>
    /// Number of record moves currently applied, from 0 up to kifuData.kifu.Count.
    /// </summary>
    int playTurn;

    System.Action turnEndAction;
    protected override void Start()
    {
        // Nothing below can run without a loaded record, so the setup scene is loaded and Start
        // stops here.
        if (kifuData == null)
        {
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.KifuplaySetUp.ToString());
            return;
        }
        Initialize();
        backTurnButton.onLongPress.AddListener(() =>
        {
            BackTurn();
        });
        nextTurnButton.onLongPress.AddListener(() =>
        {
            NextTurn();
        });
        // Shared refresh run after every forward, backward or skipped step; for example, after the
        // third of 120 moves the counter reads "3 / 120".
        turnEndAction = () =>
        {
            turnText.text = playTurn + " / " + kifuData.kifu.Count;

            SituationWrite();

            if (situationManager_oldVer)
            {
                situationManager_oldVer.SituationGraphWrite();
            }
        };
        idText.text = "ID : " + id;
    }

    public void Initialize()
    {
        gameProgram = new GameProgram();
        handPanels = new List<PanelNode>();
        log = new List<GameProgram.Te>();
        playerTypes = new PlayerType[2];
        // An order of 0 puts the human player in seat 0 and the record's AI level in seat 1; any
        // other order swaps the seats. kifuData.level is cast straight to PlayerType.
        if (kifuData.order == 0)
        {
            playerTypes[0] = PlayerType.Player;
            playerTypes[1] = (PlayerType)kifuData.level;
        }
        else
        {
            playerTypes[0] = (PlayerType)kifuData.level;
            playerTypes[1] = PlayerType.Player;
        }

        DisplaySetUp();
        CreateNode();
        TeWrite();
        playTurn = 0;
        turnText.text = playTurn + " / " + kifuData.kifu.Count;

        forSituationAI = SingletonMonoBehaviour<AIFactory>.Instance.GetSituationAI();
    }

    public void Retry()
    {
        // Reloading this scene runs Start again with the same static kifuData, so the replay
        // starts over from move 0.
        Application.LoadLevel(ShogiSingleton.SceneName.KifuPlay.ToString());
        SceneChanger.FadeOffFlg = true;
    }

    public void NextTurn()
    {
        if (animating)
        {
            return;
        }
        if (playTurn < kifuData.kifu.Count)
        {

            GameProgram.Te te = kifuData.kifu[playTurn];
            // If the move is flagged promote, its koma already counts as promoted, and the piece
            // on the source square does not, then 8 is taken from te.koma before moving.
            // LightNextTurn makes the same adjustment.
            if (te.promote && KyokumenUtil.IsPromoted(te.koma) && !KyokumenUtil.IsPromoted(gameProgram.kyokumen.Board[te._from.dan][te._from.suji]))
            {
                te.koma = te.koma - 8;
            }
            Move(te);
        }
        // Deactivating and then reactivating the GameObject restarts the button animator from its
        // default state.
        underButtonAnimator.gameObject.SetActive(false);
        underButtonAnimator.gameObject.SetActive(true);
    }

    protected override void MoveFinish(GameProgram.Te te)
    {
        base.MoveFinish(te);
        // Runs after the base handling of an animated forward step; reaching the last record move
        // opens the end dialog.
        playTurn++;

        turnEndAction.Invoke();

        if (playTurn >= kifuData.kifu.Count)
        {
            KifuPlayEnd();
        }
    }

    public void BackTurn()
    {
        if (animating)
        {
            return;
        }
        if (log.Count <= 0)
        {
            return;
        }
        // Stepping back from the end hides the end dialog again.
        kifuPlayEndDialog.gameObject.SetActive(false);
        BackTurning();
        underButtonAnimator.gameObject.SetActive(false);
        underButtonAnimator.gameObject.SetActive(true);
    }

    void BackTurning()
    {
        GameProgram.Te te = log[log.Count - 1];
        // gameSengo is flipped first, so Back undoes the move as the side that made it.
        gameProgram.gameSengo = gameProgram.gameSengo == 0 ? 1 : 0;
        gameProgram.kyokumen.Back(gameProgram.gameSengo, te);
        // When _from.dan is 0 there is no source square to animate, and the step finishes at once;
        // it also finishes at once whenever animation is off.
        if (moveAnimation && te._from.dan != 0)
        {
            Transform from = panelNodeArray[te._from.dan][te._from.suji].transform;
            Transform to = panelNodeArray[te._to.dan][te._to.suji].transform;
            panelNodeArray[te._from.dan][te._from.suji].goAble = false;

            StartCoroutine(MoveAnimation(te, to, from, to, TurnBackFinish));
        }
        else
        {
            TurnBackFinish(te);
        }
    }
    void TurnBackFinish(GameProgram.Te te)
    {
        // Ends both animated and immediate backward steps. The last log entry is dropped and
        // playTurn goes down by one to match.
        panelNodeArray[te._to.dan][te._to.suji].goAble = false;
        BoardRewrite();
        log.RemoveAt(log.Count - 1);
        playTurn--;
        turnEndAction.Invoke();
    }

    public void KifuPlayEnd()
    {
        kifuPlayEndDialog.gameObject.SetActive(true);
    }
    public void SkipToGameEndTurn()
    {
        SkipToTurn(kifuData.kifu.Count);
    }

    public void SkipToTurn()
    {
        string text = skipTurnField.text;
        int result = 0;
        if (int.TryParse(text, out result))
        {
            SkipToTurn(result);
        }
    }

    public void SkipToTurn(int targetTurn)
    {
        if (animating)
        {
            return;
        }
        // Animation is switched off for the whole skip and restored afterwards, so every step runs
        // synchronously inside this call.
        bool originalMoveAnimation = moveAnimation;
        moveAnimation = false;
        // Out-of-range targets are clamped: with 120 moves, 200 becomes 120 and -5 becomes 0.
        // Reaching the end this way does not open the end dialog.
        targetTurn = Mathf.Clamp(targetTurn, 0, kifuData.kifu.Count);
        while (playTurn != targetTurn)
        {
            if (playTurn < targetTurn)
            {
                LightNextTurn();
            }
            else
            {
                LightBackTurn();
            }
        }
        // The light steps change only the position data, so the board is redrawn and the display
        // refreshed once, at the end.
        BoardRewrite();
        turnEndAction.Invoke();
        moveAnimation = originalMoveAnimation;
    }

    void LightNextTurn()
    {
        if (playTurn < kifuData.kifu.Count)
        {

            GameProgram.Te te = kifuData.kifu[playTurn];
            if (te.promote && KyokumenUtil.IsPromoted(te.koma) && !KyokumenUtil.IsPromoted(gameProgram.kyokumen.Board[te._from.dan][te._from.suji]))
            {
                te.koma = te.koma - 8;
            }
            // Applies the move without animation, stores what Move returns in te.capure, and then
            // logs the move.
            te.capure = gameProgram.kyokumen.Move(gameProgram.gameSengo, te);
            log.Add(te);
            gameProgram.gameSengo = gameProgram.gameSengo == 0 ? 1 : 0;
            playTurn++;
        }
    }
    void LightBackTurn()
    {
        // An empty log leaves nothing to undo, so playTurn stays unchanged.
        if (log.Count <= 0)
        {
            return;
        }
        GameProgram.Te te = log[log.Count - 1];
        gameProgram.gameSengo = gameProgram.gameSengo == 0 ? 1 : 0;
        gameProgram.kyokumen.Back(gameProgram.gameSengo, te);
        log.RemoveAt(log.Count - 1);
        playTurn--;
    }

    public void AnimationActiveChenge()
    {
        // Driven by the toggle; the change takes effect from the next step.
        moveAnimation = animationToggle.isOn;
    }
    //-------------------------------------------------------------------

    [SerializeField]
    Animator underButtonAnimator;

    public void DebugButtonChange()
    {
        debugParent.SetActive(!debugParent.activeSelf);
    }
    //----------------------------------------------------------
}
