/*
 * Runs a shogi game on one device, either against a CPU or between two local players, on top of a
 * base move controller whose board, move log and player types it reads. On start it sets up the AI
 * and the first turn. During play it handles undo, paid for with a held key or a rewarded video,
 * and saves a short pause record when the app is backgrounded or quit. When a game ends it logs
 * the game locally and to the game-history inserts, prepares data for the review scene, and may
 * show rating dialogs. It then fills a result panel whose dropdowns write CPU level, side and
 * handicap back to save data and game settings for the next game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Script.Shogi;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;

/// <summary>
/// Extension methods that turn a 2D transform to face a point by rotating it about the z axis.
/// </summary>
public static class TransformExtensions
{
    /// <summary>
    /// Forwards to the position overload using the target's world position.
    /// </summary>
    public static void LookAt2D(this Transform self, Transform target, Vector2 forward)
    {
        LookAt2D(self, target.position, forward);
    }

    public static void LookAt2D(this Transform self, Vector3 target, Vector2 forward)
    {
        var fromTo = target - self.position;
        // Atan2 gives the angle of the vector to the target, measured from +x, in degrees; a
        // target straight above yields 90 and one to the left yields 180.
        var angleDgree = Mathf.Atan2(fromTo.y, fromTo.x) * Mathf.Rad2Deg;

        // The offset makes the sprite's own forward axis point at the target; with forward up and
        // the target above, the result is 90 - 90 = 0, so no rotation.
        var forwardDiff = GetForwardDiffPoint(forward);
        self.rotation = Quaternion.AngleAxis(angleDgree - forwardDiff, Vector3.forward);
    }
    /// <summary>
    /// Returns 90 for an up-facing sprite and 0 for right or any other vector; the vectors must
    /// match exactly.
    /// </summary>
    private static float GetForwardDiffPoint(Vector2 forward)
    {
        if (Equals(forward, Vector2.up))
        {
            return 90;
        }
        if (Equals(forward, Vector2.right))
        {
            return 0;
        }
        return 0;
    }
}

public class GameController : GameMoveController {

    /// <summary>
    /// Backed by SaveData, so the value survives scene reloads; ResultSettingInit and
    /// CPUlevelChenge keep it at 0 when a CPU level is chosen and at 1 for two players.
    /// </summary>
    public int battleType{
        set{SaveData.battleTypeOriginal = value;}
        get{return SaveData.battleTypeOriginal;}
    }
    /// <summary>
    /// Static and backed by SaveData; 0 puts the player on the sente side in BattleSetUp, and any
    /// other value puts the CPU first.
    /// </summary>
    public static int senteType{
        set{SaveData.senteTypeOriginal = value;}
        get{return SaveData.senteTypeOriginal;}
    }
    /// <summary>
    /// Static and backed by SaveData; -1 means two human players, and values of 0 and up are cast
    /// to PlayerType as the CPU strength.
    /// </summary>
    public static int cpuLevel{
        set{SaveData.cpuLevelOriginal = value;}
        get{return SaveData.cpuLevelOriginal;}
    }
    public static bool DebugMode = false;
    public static bool DataNotSend = false;
    public static bool IsNormalGame = false;
    public const int OnlineLocalVersion = 12;
    public const PlayerType HintCPULevel = PlayerType.Cpu15;//ヒントをAIにさせるレート

    [HeaderAttribute("----- Other -----")]
    [SerializeField]
    private SecondRateDialog secondRateDialog = null;
    [SerializeField]
    private GameObject kansouButton = null;
    [SerializeField]
    private RateDialog2 rateDialog2 = null;
    [SerializeField]
    private OnlineInductionDialog onlineInductionDialog = null;
    [HeaderAttribute("----- Result And Teai -----")]
    [SerializeField]
    private GameObject normalSenteText = null;
    [SerializeField]
    private GameObject teaiSenteText = null;
    [SerializeField]
    private GameObject normalGoteText = null;
    [SerializeField]
    private GameObject teaiGoteText = null;
    [SerializeField]
    private Dropdown cpuTeaiDropdown = null;
    [SerializeField]
    private Text resultCPULevelText = null;
    [SerializeField]
    private Text resultWinRateText = null;
    [SerializeField]
    private Dropdown cpuLevelDd = null;
    [SerializeField]
    private ButtonCoverNew senteTypeButtonCover = null;
    [SerializeField]
    private Image cpuCover = null;
    [SerializeField]
    private Image tebanCover = null;
    [SerializeField]
    private Text ItemDpText = null;
    
    static System.Action aas, aat;

    Action resultInterstitialAct;
    /// <summary>
    /// Built in GameEnd and handed to the review scene by KansousenMode.
    /// </summary>
    KifuData kansouKifuData;

    [SerializeField]
    GameObject rateDialog;
    /// <summary>
    /// When true, RateCheck returns false without counting the game.
    /// </summary>
    bool rateFlg = false;
    public static bool RateSelectFlg;
    float rateTimer = 1.0f;
	
	/// <summary>
	/// Separators and date format used to build the SaveData.GamePause string in GamePauseSet.
	/// </summary>
	static readonly char arraySplit = '_';
    static readonly char dataSplit = ',';
	static readonly string f = "yyyy/MM/dd HH:mm:ss";

    [SerializeField]
    GameObject hintAdMobDialog;
    
    public static bool SkipMode = false;
    public static bool situationOn = false;
    /// <summary>
    /// base.Start must run first, because the calls after it use the board, log and playerTypes it
    /// prepares; the first turn is started here only when sente is human.
    /// </summary>
    protected override void Start() {
        base.Start();
        GoogleAnalyticsLogScreen();
        AI_SetUp();
        SituationGaugeActiveSet();
        TeBufUpdate();
        if(playerTypes[0] == PlayerType.Player){
            NextTurnStart();
        }
        // The per-game undo count comes from the server value, but only while the daily video-undo
        // allowance is above zero.
        if(ServerSave.ServerVideoMattaOneDay > 0)
        {
            mattaNum = ServerSave.ServerVideoMattaOneGame;
        }
        MattaTextSet();
        resultGuard.gameObject.SetActive(false);
        // In debug skip mode the delay between turns is removed so games run as fast as possible.
        if(DebugMode && SkipMode){
            turnInterbalTime = 0;
        }
    }

    protected override void Update() {
        base.Update();
        if(turnText){
            if(Language.NowLanguage == Language.LANGUAGE.Chinese){
                if(FontManager.Incetanse != null)
                {
                    FontManager.Incetanse.ChinieseSet(ref turnText);
                }
            }
            // Rebuilt every frame from the localized label and the move count, so after 12 moves
            // it reads the label followed by ":12".
            turnText.text = turnString[(int)Language.NowLanguage] + ":" + log.Count;
        }
        // The reward callback only sets videoFlg; the undo runs here in the frame loop, and the
        // flag is cleared so one reward gives exactly one undo.
        if(videoFlg){
            VideoMatta();
            videoFlg = false;
        }
    }
    
    //待ったダイアログの表示
    public void MattaDialogJudge(){
        // When the CPU moved first and only its opening move is logged, there is no player move to
        // take back.
        if(playerTypes[0] != PlayerType.Player && log.Count == 1){
            return;
        }
        //アニメーションやってる途中
        if(animating || mattaCyecling || hintDemonStrationing){
            return;
        }
        //プレイヤーじゃない
        if(playerTypes[gameProgram.gameSengo] != PlayerType.Player){
            return;
        }
        if(log.Count == 0){
            return;
        }
        // A player holding undo keys is offered to spend one; otherwise the video-reward dialog is
        // shown instead.
        if(SaveData.HitHaveKey > 0){
            mattaHaveDialog.gameObject.SetActive(true);
        }else{
            hintAdMobDialog.gameObject.SetActive(true);
        }
    }

    public void MattaHaveUse(){
        // The guard keeps the key count from going negative; Matta still runs when it is already
        // zero.
        if(SaveData.HitHaveKey > 0){
            SaveData.HitHaveKey--;
        }
        Matta();
        mattaHaveDialog.gameObject.SetActive(false);
    }

    /// <summary>
    /// 対局が終わった時の処理
    /// </summary>
    /// <param name="result">0=>先手 1=>後手 -1=>引き分け</param>
    protected override int GameEnd(int result,bool resignation, bool sennchite = false){
        // The pause record is cleared first so a finished game is never offered for resumption.
        GamePauseDelete();
        int tempResult = base.GameEnd(result,resignation,sennchite);
        // && binds tighter than ||, so the review button is hidden either when there is no result
        // and no sennichite, or when the game is longer than the review scene allows, whatever the
        // result.
        if(tempResult == -1 && !sennchite || log.Count > KansouGameController.kansouMaxTurn){
			kansouButton.gameObject.SetActive(false);
		}
        // Any -1 result, sennichite included, stops here, before logging, sending and the result
        // panel.
        if(tempResult == -1){
			return -1;
		}
        // Play time in whole seconds; a negative value (clock moved back) or one above 99999 is
        // recorded as 0.
        TimeSpan ts = DateTime.Now - gameStartTime;
        int timeSecond = (int)ts.TotalSeconds;
        if(timeSecond < 0)
        {
            Debug.Log(timeSecond);
            timeSecond = 0;
        }
        if(timeSecond > 99999)
        {
            Debug.Log(timeSecond);
            timeSecond = 0;
        }
        // Local history is skipped in shidou mode. The entry stores the opponent's type, 0 when
        // the human is sente and 1 when gote, and the outcome for the human: 1 for a win, 0 for a
        // loss, -1 for a draw.
        if (!ShogiSingleton.instance.gameSetting.shidouMode) {
            TaikyokuLogData taikyokuLogData = new TaikyokuLogData(
                System.DateTime.Now, 
                playerTypes[0] == PlayerType.Player ? playerTypes[1] : playerTypes[0], 
                playerTypes[0] == PlayerType.Player ? 0 : 1, 
                result < 0 ? -1 :  playerTypes[result] == PlayerType.Player ? 1 : 0, 
                timeSecond,
                log.ToArray(),
                (int)(IsNormalGame ? Kyokumen.TeaiConfig : Kyokumen.TeaiName.TEAI_0_HIRATE));
            
            TaikyokuLogManager.SetKyokumenLogData(taikyokuLogData);
        }
        //********************ここからスコア計算処理***********************

        string strKifu = TaikyokuLogManager.KifuToString (log.ToArray ());
        // Result code: 0 for a normal end, 1 for resignation, 2 for sennichite; sennichite wins if
        // both flags are set.
        int resultType = 0;
        if (resignation) {
            resultType = 1;
        }
        if (sennchite) {
            resultType = 2;
        }
		int cpuLevelCommon = TaikyokuSetUpManager.cpuLevel;
		// A game between two humans is recorded with CPU level -1.
		if (playerTypes [0] == PlayerType.Player && playerTypes [1] == PlayerType.Player) {
			cpuLevelCommon = -1;
		}

		// An empty kifu (no moves) skips both history inserts, and the kifu result button is
		// hidden instead.
		if (!string.IsNullOrEmpty (strKifu)) {
            kifuLocalUserData = new KifuLocalUserData (
                1,
                SaveData.GenerateId,
                strKifu,
                cpuLevelCommon,
                tempResult,
                ShogiSingleton.instance.gameSetting.shidouMode ? 0 : 1,
                timeSecond,
                log.Count,
                TaikyokuSetUpManager.senteType,
                resultType,
                maxOuteCount[gameProgram.gameSengo % 2 == 0 ? 1 : 0],
                Application.version,
                mattaSendFlg ? 1 : 0,
                0,
                0,
                string.Empty,
                string.Empty,
                string.Empty,
                DateTime.Now.ToString(),
                DateTime.Now.ToString(),
                (int)(IsNormalGame ? Kyokumen.TeaiConfig : Kyokumen.TeaiName.TEAI_0_HIRATE)
            );
			// Joins up to three checkmate entries as rank_key_value, separated by commas. For
			// example, (5,30) and (7,12) give "1_5_30,2_7_12" with maxScore 30. maxScore starts at
			// 0, so negative values leave it at 0.
			int maxScore = 0;
			string dummyString = string.Empty;
			for (int i = 0; i < Mathf.Min( 3, checkmateList.Count ); ++i) {
				int dummyKey = (checkmateList[i].Key);
				int dummyValue = (checkmateList[i].Value);
				dummyString += ( ( i == 0 ) ? ( string.Empty ) : ( "," ) ) + ( ( i + 1 ).ToString() + "_" + dummyKey.ToString () + "_" + dummyValue.ToString () );
				maxScore = Mathf.Max (maxScore, dummyValue);
			}
            JALNEDOR.GameHistory.InsertKifu(
                strKifu,
				cpuLevelCommon,
                tempResult,
                log.Count,
                timeSecond,
                TaikyokuSetUpManager.senteType,
                resultType,
                maxOuteCount[gameProgram.gameSengo % 2 == 0 ? 1 : 0],
                mattaSendFlg ? 1 : 0,
				maxScore,
				dummyString,
				0,
				string.Empty,
                (int)(IsNormalGame ? Kyokumen.TeaiConfig : Kyokumen.TeaiName.TEAI_0_HIRATE)
            );
        }
        else
        {
            kifuResultButton.gameObject.SetActive(false);
        }
        // For the review data, resultData is the CPU's PlayerType as an int (-1 for two humans),
        // and playOut is 0 when the human plays sente and 1 otherwise.
        int resultData = 0;
        int playOut = 0;
        if (playerTypes[0] == PlayerType.Player && playerTypes[1] == PlayerType.Player)
        {
            resultData = -1;
        }
        else
        {
            if (playerTypes[0] == PlayerType.Player)
            {
                playOut = 0;
                resultData = (int)playerTypes[1];
            }
            else
            {
                playOut = 1;
                resultData = (int)playerTypes[0];
            }
        }
        kansouKifuData = new KifuData(0, log, resultData, tempResult, -1, timeSecond, log.Count, playOut, -1, -1, string.Empty, DateTime.Now.ToString(), string.Empty, (int)(IsNormalGame ? Kyokumen.TeaiConfig : Kyokumen.TeaiName.TEAI_0_HIRATE));
		// Setting gameEnd stops GamePauseSet from saving and enables KansousenMode.
		gameEnd = true;
        GamePauseDelete();
        UnderButtonReposi();
        resultGuard.gameObject.SetActive (true);
        ResultDataSend(tempResult, timeSecond, resultType);

        // RateCheck counts this game, and its result tells rateDialog2 whether a rating dialog is
        // already showing.
        bool cmRate = RateCheck(tempResult);
        rateDialog2.Initialize(tempResult == 0, !cmRate);

        onlineInductionDialog.Initialize(cpuLevelCommon,tempResult == 0);

        if(resultTimerGuard!=null)
        {
            resultTimerGuard.gameObject.SetActive(true);
        }
        hintText.gameObject.SetActive(false);

        // Must run after the game is recorded; it takes the snapshot of level and side that
        // TeaiReset later restores.
        ResultSettingInit();
        
        return tempResult;
    }

    /// <summary>
    /// Opens the review scene only after a game with at least one move, and first reverts any
    /// settings changed in the result panel.
    /// </summary>
    public void KansousenMode(){
        if(gameEnd){
			if (log != null && log.Count > 0) {
				TeaiReset ();
				KansouGameController.kifuData = kansouKifuData;
				KansouGameController.kifuStartTurn = 0;
				// Copies one situation value per logged move, so situationLog must hold at least
				// log.Count entries.
				int[] tempSituation = new int[situationLog.Length];
				for(int i = 0; i < log.Count; ++i) {
					tempSituation [i] = situationLog [i];
				}
				// The slot after the last move repeats the final value; for example, after 40
				// moves index 40 gets index 39's value.
				if (log.Count < situationLog.Length && log.Count != 0) {
					tempSituation [log.Count] = tempSituation [log.Count - 1];
				}
				KansouGameController.gameSituationLog = tempSituation;
				SceneChanger.SceneChangeStart (ShogiSingleton.SceneName.KansouGame.ToString ());
			}
        }
    }

    /// <summary>
    /// On a false result, ResultVideoJudge is scheduled with zero delay (it runs on a later frame);
    /// the stored callback runs in both cases.
    /// </summary>
    void InterstitialShowReslt(bool result){
        if(!result){
            Invoke("ResultVideoJudge",0);
        }
        resultInterstitialAct();
    }

    /// <summary>
    /// unique is the result code from GameEnd; nothing is sent while DataNotSend is set.
    /// </summary>
    void ResultDataSend(int result,int time,int unique){
		int cpuLevelCommon = TaikyokuSetUpManager.cpuLevel;
		if (playerTypes [0] == PlayerType.Player && playerTypes [1] == PlayerType.Player) {
			cpuLevelCommon = -1;
		}
		if(DataNotSend){
			return;
		}
		JALNEDOR.GameHistory.InsertGameNormal(
			cpuLevelCommon,result,log.Count,time,unique,0,
			string.Empty,
			(int)(IsNormalGame ? Kyokumen.TeaiConfig : Kyokumen.TeaiName.TEAI_0_HIRATE)
		);
    }

    public void Retry(){
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.NormalGame.ToString());
    }

    void StartSetHint(){
        
    }

    /// <summary>
    /// 常時ヒント表示ボタンが押された時に呼ばれる
    /// </summary>
    public void HintButtonActiveChenge(){
        if(!ShogiSingleton.instance.gameSetting.tacticsGameSetting.alwaysHint) {
        }
    }

    void HintPrintWrite(){
    }
    

    /// <summary>
    /// ヒント更新ボタンが押された時に呼ばれる
    /// </summary>
    public void HintInput(){
    }
	
		/// <summary>
		/// 戻った後進む手を表示する
		/// </summary>
		IEnumerator HintDemonStration(GameProgram.Te te,Action finish){
			// The flag blocks MattaDialogJudge until the demonstration ends, and is cleared only
			// after the finish callback.
			hintDemonStrationing = true;
			// Move returns the captured piece, which is kept on te so Back can put it back.
			te.capure = gameProgram.kyokumen.Move(gameProgram.gameSengo,te);
			// Moves whose source rank is 0 are not animated; the side is flipped and the board
			// redrawn directly. In the animated path the flip happens in the completion callback,
			// so BoardRewrite sees the new side.
			if(moveAnimation && te._from.dan != 0){
				var fromPosi = panelNodeArray[te._from.dan][te._from.suji].transform;
				var toPosi = panelNodeArray[te._to.dan][te._to.suji].transform;
				Coroutine coroutine = StartCoroutine(MoveAnimation(te,fromPosi,toPosi,fromPosi,(GameProgram.Te t) => {gameProgram.gameSengo = (gameProgram.gameSengo == 0) ? (1) : (0);BoardRewrite();}));
				yield return coroutine;
			}else{
				gameProgram.gameSengo = (gameProgram.gameSengo == 0) ? (1) : (0);
				BoardRewrite();
			}
			yield return new WaitForSeconds(turnInterbalTime);

			//戻す
			gameProgram.gameSengo = (gameProgram.gameSengo == 0) ? (1) : (0);
			gameProgram.kyokumen.Back(gameProgram.gameSengo,te);
			if(moveAnimation && te._from.dan != 0){
				var fromPosi = panelNodeArray[te._from.dan][te._from.suji].transform;
				var toPosi = panelNodeArray[te._to.dan][te._to.suji].transform;
				// Clears the move highlights on both squares so the restored board shows no stale
				// target.
				panelNodeArray[te._from.dan][te._from.suji].goAble = false;
				Coroutine coroutine = StartCoroutine(MoveAnimation(te,toPosi,fromPosi,toPosi,null));
				yield return coroutine;
			}
			panelNodeArray[te._to.dan][te._to.suji].goAble = false;
			BoardRewrite();
			yield return new WaitForSeconds(turnInterbalTime);
			if(finish != null){
				finish();
			}
			hintDemonStrationing = false;
		}
    
    /// <summary>
    /// リトライボタンが押された時に呼ばれる
    /// </summary>
    public void RetryButton()
    {
        // The saved handicap is applied before reloading, and the scene change waits for the
        // interstitial's close callback.
        TeaiConfirm();
        AdInterstitial.Instance.Show(() => 
        {
            SceneChanger.SceneChangeStart(Application.loadedLevelName);
        });
    }
    
    /// <summary>
    /// Goes back to the setup scene once the interstitial closes.
    /// </summary>
    public void SettingButton()
    {
        AdInterstitial.Instance.Show(() => 
        {
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.NormalTikyokuSetup.ToString());
        });
    }

    bool RateCheck(int result){
        if(rateFlg){
            return false;
        }

        // Both counters go up on every counted game, even when no dialog is shown.
        SaveData.AppRateCount++;
        SaveData.SecondAppRateCount++;
        // The first dialog appears once the count reaches the server threshold; with a threshold
        // of 5 it opens on the fifth game. Until the player answers it, the second dialog is
        // considered only when FirstAppRateFlg is 0.
        if(SaveData.AppRateFlg == 0 && SaveData.AppRateCount >= ServerSave.RateDialogShowCount){
            rateDialog.SetActive(true);
            return true;
        }else if(SaveData.FirstAppRateFlg == 0){
            return secondRateDialog.Initialize(result);
        }else{
            return false;
        }
    }

    /// <summary>
    /// Sets both flags so neither rating dialog appears again, saves, and opens the store page.
    /// </summary>
    public void RatePositive()
    {
        SaveData.AppRateFlg = 1;
        SaveData.FirstAppRateFlg = 1;
        PlayerPrefs.Save();
        rateDialog.SetActive(false);
        
        RateSelectFlg = true;
        Application.OpenURL("market://details?id=com.obveza.shogi");
    }
    
    /// <summary>
    /// Only AppRateFlg is set, so the second rating dialog can still appear later.
    /// </summary>
    public void RateNegative()
    {
        SaveData.AppRateFlg = 1;
        PlayerPrefs.Save();
        rateDialog.SetActive(false);
    }
    
    /// <summary>
    /// Resets the count, so the first dialog returns after another threshold's worth of games.
    /// </summary>
    public void RateNeutral()
    {
        SaveData.AppRateCount = 0;
        PlayerPrefs.Save();
        rateDialog.SetActive(false);
    }

    #region Pause
    /// <summary>
    /// Nothing is saved once the game has ended. The record holds the formatted date, the opponent
    /// type, the side and the result, joined by commas and ended with '_'; the move log is not
    /// written into the string.
    /// </summary>
    public void GamePauseSet(){
        if(gameEnd){
            return;
        }
        TaikyokuLogData Data = new TaikyokuLogData
            (
                System.DateTime.Now,
                playerTypes[0] == PlayerType.Player ? playerTypes[1] : playerTypes[0],
                playerTypes[0] == PlayerType.Player ? 0 : 1,
                1,
                0,
                log.ToArray(),
                0
            );
        if(string.IsNullOrEmpty(SaveData.GamePause)){
            SaveData.GamePause = string.Empty;
        }
        SaveData.GamePause = Data.date.ToString(f) + dataSplit + ((int)Data.playerType).ToString() + dataSplit + Data.sente.ToString() + dataSplit + Data.result.ToString() + arraySplit;
        PlayerPrefs.Save();
        Debug.Log(SaveData.GamePause);
    }

    /// <summary>
    /// Saved immediately so a later crash can't leave a stale pause record.
    /// </summary>
    private void GamePauseDelete(){
        SaveData.GamePause = string.Empty;
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Going to the background saves the pause record, and returning clears it.
    /// </summary>
    void OnApplicationPause(bool pause){
        if(pause){
            GamePauseSet();
        }else{
            GamePauseDelete();
        }
        return;
    }

    void OnApplicationQuit(){
        GamePauseSet();
    }
    #endregion

    /// <summary>
    /// The reward callback only sets a flag; Update performs the undo.
    /// </summary>
    public void VideoShow(){
        AdReward.Instance.RewardStart(GetItem);
    }

    bool videoFlg = false;

    public void GetItem(){
        videoFlg = true;
    }

    void VideoMatta(){
        // Both decrements are guarded so the counts stay at zero or above.
        if(mattaNum > 0){
            mattaNum--;
        }
        Matta();
        if(ServerSave.ServerVideoMattaOneDay > 0)
        {
            ServerSave.ServerVideoMattaOneDay--;
        }
        hintAdMobDialog.gameObject.SetActive(false);

        // The title array is indexed by the enum value minus 1.
        JALNEDOR.GameHistory.VideoType videoType = JALNEDOR.GameHistory.VideoType.Matta;
        JALNEDOR.GameHistory.InsertVideo(
            JALNEDOR.GameHistory.VideoTitleArray[(int)videoType-1],
            (int)videoType,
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
    /// Ends the game with the side not to move passed as the result.
    /// </summary>
    public void DebugWinButton(){
        GameEnd((gameProgram.gameSengo % 2 == 0) ? 1 : 0,false);
    }

    /// <summary>
    /// Ends the game with the side to move passed as the result.
    /// </summary>
    public void DebugLoseButton(){
        GameEnd(gameProgram.gameSengo,false);
    }
    
    /// <summary>
    /// Switches gote between CPULevel2 and a human, taking sente from the current game settings.
    /// </summary>
    public void DebugAILevelChangeButton(){
        PlayerType first = ShogiSingleton.instance.gameSetting.firstPlayer;
        PlayerType second = ShogiSingleton.instance.gameSetting.laterPlayer;
        bool IsCPU = false;
        if(playerTypes[1] == PlayerType.Player){
            second = (PlayerType)CPULevel2;
            IsCPU = true;
        }else{
            second = PlayerType.Player;
        }
        playerTypes = new PlayerType[2]{first,second};
    }
    
    /// <summary>
    /// Switches between a 0.5 second turn delay and none, then flips SkipMode.
    /// </summary>
    public void DebugSpeedChangeButton(){
        if(SkipMode){
            turnInterbalTime = 0.5f;
        }else{
            turnInterbalTime = 0;
        }
        SkipMode = !SkipMode;
    }
    
    /// <summary>
    /// Sends the current kifu mid-game, with -1 for result, time and result code.
    /// </summary>
    public void DebugKifuSend(){
        string strKifu = TaikyokuLogManager.KifuToString (log.ToArray ());
		int cpuLevelCommon = TaikyokuSetUpManager.cpuLevel;
		if (playerTypes [0] == PlayerType.Player && playerTypes [1] == PlayerType.Player) {
			cpuLevelCommon = -1;
		}
        JALNEDOR.GameHistory.InsertKifu(
            strKifu,
			cpuLevelCommon,
            -1,
            log.Count,
            -1,
            TaikyokuSetUpManager.senteType,
            -1,
            maxOuteCount[gameProgram.gameSengo % 2 == 0 ? 1 : 0],
            mattaSendFlg ? 1 : 0,
            0,
            string.Empty,
            0,
            string.Empty,
            (int)(IsNormalGame ? Kyokumen.TeaiConfig : Kyokumen.TeaiName.TEAI_0_HIRATE)
        );
    }

    void GoogleAnalyticsLogScreen(){
        string screenName = ShogiSingleton.SceneName.NormalGame.ToString();
        JALNEDOR.GoogleAnalytics.LogScreen(
            screenName
        );
    }

	/// <summary>
	/// Redraws after the base flip so the pieces match the new orientation.
	/// </summary>
	public override void Flip(){
		base.Flip ();
		BoardRewrite ();
	}

    void ResultSettingInit(){
        // Snapshot of side and level before the panel can change them; TeaiReset restores it.
        tempTeban = SaveData.senteTypeOriginal;
        tempLevel = SaveData.cpuLevelOriginal;
		CpuTeaiDropdownInit();
        RecordSet();
        if(cpuLevel >= 0){
            battleType = 0;
        }else{
            battleType = 1;
        }
        if(cpuLevelDd){
            if(Language.NowLanguage == Language.LANGUAGE.Chinese){
                if(FontManager.Incetanse != null)
                {
                    FontManager.Incetanse.ChinieseSet(ref ItemDpText);
                }
                
            }
            // Options are appended in the current language, one per entry in
            // ShogiSingleton.playerStrings.
            for(int i = 0; i < ShogiSingleton.playerStrings.Length; ++i) {
                switch (Language.NowLanguage) {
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
            // Dropdown index is cpuLevel + 1, so index 0 means two players (-1); level 3 maps to
            // index 4.
            cpuLevelDd.value = cpuLevel + 1;
            switch (Language.NowLanguage) {
                case Language.LANGUAGE.Japanese:
                    cpuLevelDd.captionText.text = ShogiSingleton.playerStrings[cpuLevelDd.value];
                    break;
                case Language.LANGUAGE.English:
                    cpuLevelDd.captionText.text = ShogiSingleton.enplayerStrings[cpuLevelDd.value];
                    break;
                case Language.LANGUAGE.Chinese:
                    if(FontManager.Incetanse != null)
                    {
                        cpuLevelDd.captionText = FontManager.Incetanse.ChinieseSetProp(cpuLevelDd.captionText);
                    }
                    cpuLevelDd.captionText.text = ShogiSingleton.cnplayerStrings[cpuLevelDd.value];
                    break;
                default:
                    cpuLevelDd.captionText.text = ShogiSingleton.playerStrings[cpuLevelDd.value];
                    break;
            }
            // The result label shows the same caption as the dropdown.
            resultCPULevelText.text = cpuLevelDd.captionText.text;
        }
        if(senteTypeButtonCover) {
            senteTypeButtonCover.Select(senteType);
        }
        BattleSetUp();
    }

    /// <summary>
    /// Inverse of the index mapping in ResultSettingInit; the turn cover shows in two-player mode
    /// when SetUpGameMode is 0.
    /// </summary>
    public void CPUlevelChenge(){
        cpuLevel = cpuLevelDd.value - 1;
        if(cpuLevel >= 0 ){
            battleType = 0;
        }else{
            battleType = 1;
        }
        tebanCover.gameObject.SetActive(battleType == 1 && SaveData.SetUpGameMode == 0);    
        BattleSetUp();
    }
    
    /// <summary>
    /// Toggles the side: 1 becomes 0, and any other value becomes 1.
    /// </summary>
    public void SenteTypeChengeNew(){
        int index = 1;
        if(senteType == 1){
            index = 0;
        }
        senteType = index;
        senteTypeButtonCover.Select(index);
        BattleSetUp();
    }

    public void SenteTypeChenge(int index){
        senteType = index;
        senteTypeButtonCover.Select(index);
        BattleSetUp();
    }

    /// <summary>
    /// Writes the chosen players into the shared game settings for the next game. SetUpGameMode 1
    /// covers both the CPU and turn controls, and two-player mode covers only the turn control.
    /// </summary>
    public void BattleSetUp()
    {
        if (battleType == 0)
        {
            if (senteType == 0)
            {
                ShogiSingleton.instance.gameSetting.firstPlayer = PlayerType.Player;
                ShogiSingleton.instance.gameSetting.laterPlayer = (PlayerType)cpuLevel;
            }
            else
            {
                ShogiSingleton.instance.gameSetting.firstPlayer = (PlayerType)cpuLevel;
                ShogiSingleton.instance.gameSetting.laterPlayer = PlayerType.Player;
            }
        }
        else
        {
            ShogiSingleton.instance.gameSetting.firstPlayer = PlayerType.Player;
            ShogiSingleton.instance.gameSetting.laterPlayer = PlayerType.Player;
        }

        if(SaveData.SetUpGameMode == 1){
            cpuCover.gameObject.SetActive(true);
            tebanCover.gameObject.SetActive(true);
        }else if(battleType == 1){
            cpuCover.gameObject.SetActive(false);
            tebanCover.gameObject.SetActive(true);
        }else{
            cpuCover.gameObject.SetActive(false);
            tebanCover.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Adds one option per TeaiName member, so Kyokumen.TeaiString must have at least that many
	/// entries; the dropdown index equals the enum value.
	/// </summary>
	void CpuTeaiDropdownInit(){
		for (int i = 0; i < Enum.GetNames (typeof(Kyokumen.TeaiName)).Length; ++i) {
			cpuTeaiDropdown.options.Add (new Dropdown.OptionData (Kyokumen.TeaiString[i]));
		}
        cpuTeaiDropdown.value = (int)Kyokumen.SaveTeaiConfig;
		cpuTeaiDropdown.captionText.text = Kyokumen.TeaiString [cpuTeaiDropdown.value];
		CpuTeaiTextSet ();
	}

	public void CpuTeaiDropdownChange(){
		Kyokumen.SaveTeaiConfig = (Kyokumen.TeaiName)cpuTeaiDropdown.value;
		CpuTeaiTextSet ();
	}

	/// <summary>
	/// Plain sente/gote labels are shown for hirate, and the handicap labels for any other setting.
	/// </summary>
	void CpuTeaiTextSet(){
		normalSenteText.gameObject.SetActive (Kyokumen.SaveTeaiConfig == Kyokumen.TeaiName.TEAI_0_HIRATE);
		teaiSenteText.gameObject.SetActive (Kyokumen.SaveTeaiConfig != Kyokumen.TeaiName.TEAI_0_HIRATE);
		normalGoteText.gameObject.SetActive (Kyokumen.SaveTeaiConfig == Kyokumen.TeaiName.TEAI_0_HIRATE);
		teaiGoteText.gameObject.SetActive (Kyokumen.SaveTeaiConfig != Kyokumen.TeaiName.TEAI_0_HIRATE);
	}

    void RecordSet(){
        // Returns without setting the win-rate text when there is no local history.
        List<TaikyokuLogData> temp = TaikyokuLogManager.GetKyokumenLogData();
        if(temp == null){
            return;
        }
        // Slot i holds level i - 1, so slot 0 is the two-player level (-1); games against humans
        // are skipped below.
        RecordData[] recordDataArray = new RecordData[ShogiSingleton.CpuLevelMax];
        for(int i = 0; i < recordDataArray.Length; ++i) {
            recordDataArray[i] = new RecordData();
            recordDataArray[i].level = i;
        }
        for(int i = 0; i < temp.Count; ++i) {
            if(temp[i].playerType == PlayerType.Player){
                continue;
            }
            int level = (int)temp[i].playerType;
            int win = temp [i].result;
            if (win == TaikyokuLogData.WIN)
            {
                recordDataArray[level + 1].win++;
            }else if (win == TaikyokuLogData.LOSE)
            {
                recordDataArray[level + 1].lose++;
            }else
            {
                recordDataArray[level + 1].draw++;
            }
        }
        for (int i = 0; i < recordDataArray.Length; ++i)
        {
            // Carried-over records stored per level (i - 1) are added to the counts from local
            // history.
            if (!String.IsNullOrEmpty(SaveData.TakeoverRecordGameLoad(i - 1)))
            {
                RecordDataJson tempData = new RecordDataJson();
                tempData = tempData.FromJSON(SaveData.TakeoverRecordGameLoad(i - 1));
                recordDataArray[i].win += tempData.win;
                recordDataArray[i].lose += tempData.lose;
                recordDataArray[i].draw += tempData.draw;
            }
        }

        // Shows games counted (wins plus losses, draws excluded), then wins and losses at the
        // current level; for example, 7 wins and 3 losses show 10, 7 and 3.
        int a = recordDataArray[cpuLevel + 1].win;
        int b = recordDataArray[cpuLevel + 1].lose;
        resultWinRateText.text = (a+b).ToString() + Localization.GetText("269") + "\u3000" + a.ToString() + Localization.GetText("22") + b.ToString() + Localization.GetText("23");
    }

    /// <summary>
    /// Applies the handicap chosen in the result panel before the next game.
    /// </summary>
    void TeaiConfirm(){
        Kyokumen.SetTeaiStatus(true,Kyokumen.SaveTeaiConfig);
    }

    /// <summary>
    /// Restores the side and level snapshot and resets the saved handicap to the current game's,
    /// dropping changes made in the result panel.
    /// </summary>
    void TeaiReset(){
        SaveData.senteTypeOriginal = tempTeban;
        SaveData.cpuLevelOriginal = tempLevel;
		Kyokumen.SaveTeaiConfig = Kyokumen.TeaiConfig;
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Snapshot of side and CPU level, taken in ResultSettingInit.
    /// </summary>
    int tempTeban;
    int tempLevel;
}
