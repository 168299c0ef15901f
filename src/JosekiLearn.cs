using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using Stores;

public class JosekiLearn : GameControllerBase {


	[Header("----- KifuPlay -----")]
	[SerializeField]
	private GameObject kifuPlayEndDialog;

	[SerializeField]
	private ButtonExtention backTurnButton;

	[SerializeField]
	private ButtonExtention nextTurnButton;

	[SerializeField]
	private Toggle animationToggle;

	[SerializeField]
	private Text turnText;

	[SerializeField]
	private Text idText;

	[SerializeField]
	private InputField skipTurnField;

	/// <summary>
	/// Set before this scene loads. When it is null, Start sends the player back to the setup
	/// scene.
	/// </summary>
	public new static KifuData kifuData;
	public static int id;

	private int playTurn;

	private System.Action turnEndAction;

	[SerializeField]
	private Animator underButtonAnimator;

	private int firstTurnInt;
	private int lastTurnInt;

	private string titleString;
	[SerializeField]
	private Text titleText;
	[SerializeField]
	private Text messageText;
	private List<string> messageStringList = new List<string>();
	private int nowPage;

	[SerializeField]
	private GameObject dummyTextDialog;

	protected override void Start() {
		if(kifuData == null) {
			SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.JosekiLearnSetUp.ToString());
			return;
		}
		int first = 0;
		// Records on the first view of this lesson id that it has been shown, and saves right
		// away.
		if(SaveData.JosekiLearnShownLoad(kifuData.id) == 0) {
			//看板表示
			first = 1;
			SaveData.JosekiLearnShownRecord(kifuData.id,first);
			PlayerPrefs.Save();
		}
		//ゲームコントローラ生成
		Initialize();
		
		//長押し有効化
		backTurnButton.onLongPress.AddListener(() => { BackTurn(); });
		nextTurnButton.onLongPress.AddListener(() => { NextTurn(); });

		turnEndAction = () => {
			turnText.text = (playTurn-firstTurnInt).ToString() + " / " + (lastTurnInt-firstTurnInt);

			SituationWrite();
			if(situationManager_oldVer) {
				situationManager_oldVer.SituationGraphWrite();
			}
		};

		idText.text = "ID : " + id;
		firstTurnInt = kifuData.int01;
		lastTurnInt = kifuData.count;
		titleString = kifuData.string01;

		// The lesson text holds one message per page, split on '_'. The page index is the number
		// of turns past firstTurnInt.
		string[] messageArray = kifuData.string02.Split('_');
		for(int i = 0; i < messageArray.Length;i++) {
			messageStringList.Add(messageArray[i]);
		}
		
		titleText.text = titleString;
		MessageChange();
		// Replays the moves up to the lesson's starting turn without animation, so the counter
		// shows 0 there.
		SkipToTurn(firstTurnInt);
		turnText.text = (playTurn-firstTurnInt).ToString() + " / " + (lastTurnInt-firstTurnInt);
	}


	private void Update() {
		//下ボタンのアニメーション
		if(Input.GetMouseButtonDown(0)) {
			underButtonAnimator.gameObject.SetActive(false);
			underButtonAnimator.gameObject.SetActive(true);
		}
	}
	
	//ゲーム始めに起動するメソッド
	public void Initialize() {
		gameProgram = new GameProgram();
		handPanels = new List<PanelNode> ();
		log = new List<GameProgram.Te>();
		if(kifuData.order == 0) {
			playerTypes = new PlayerType[] {PlayerType.Player,(PlayerType)kifuData.level};
		} else {
			playerTypes = new PlayerType[] {(PlayerType)kifuData.level,PlayerType.Player};
		}
		DisplaySetUp();
		CreateNode ();
		TeWrite();
		playTurn = 0;
		turnText.text = (playTurn-firstTurnInt).ToString() + " / " + (lastTurnInt-firstTurnInt);

		forSituationAI = SingletonMonoBehaviour<AIFactory>.Instance.GetSituationAI();
	}

	//最初からやり直すボタン
	public void Retry() {
		Application.LoadLevel(ShogiSingleton.SceneName.JosekiLearn.ToString());
		SceneChanger.FadeOffFlg = true;
	}

	public void NextTurn() {
		if(animating) {
			return;
		}

		if(playTurn < lastTurnInt) {
			GameProgram.Te nte = kifuData.kifu[playTurn];

						//生成した時の駒を成るアニメーション
			if(nte.promote && KyokumenUtil.IsPromoted(nte.koma) && !KyokumenUtil.IsPromoted(gameProgram.kyokumen.Board[nte._from.dan][nte._from.suji])) {
				nte.koma -= 8;
			}
			Move(nte);
		}

		underButtonAnimator.gameObject.SetActive (false);
		underButtonAnimator.gameObject.SetActive (true);
	}

	protected override void MoveFinish(GameProgram.Te te) {
		base.MoveFinish(te);

		playTurn++;
		MessageChange();
		turnEndAction();
		if(playTurn >= lastTurnInt) {
			KifuPlayEnd();
		}
	}

	public void BackTurn() {
		if(animating) {
			return;
		}
		// Never steps back past the lesson's starting turn.
		if(playTurn - firstTurnInt <= 0) {
			return;
		}
		kifuPlayEndDialog.gameObject.SetActive(false);
		BackTurning();

		underButtonAnimator.gameObject.SetActive (false);
		underButtonAnimator.gameObject.SetActive (true);
	}
	
	private void BackTurning() {
		GameProgram.Te tbt = log [log.Count - 1];
		
		// Flips the side to move first, because Back takes the side that made the move being
		// undone.
		gameProgram.gameSengo = gameProgram.gameSengo == 0 ? 1 : 0;
		gameProgram.kyokumen.Back (gameProgram.gameSengo, tbt);

		// A move with _from.dan of 0 has no source square to animate from, so it is undone
		// straight away.
		if(moveAnimation && tbt._from.dan != 0) {
			var toVec = panelNodeArray[tbt._to.dan][tbt._to.suji].transform;
			var fromVec = panelNodeArray[tbt._from.dan][tbt._from.suji].transform;
			panelNodeArray[tbt._from.dan][tbt._from.suji].goAble = false;
			StartCoroutine(MoveAnimation (tbt,toVec,fromVec,toVec,TurnBackFinish));
		} else {
			TurnBackFinish(tbt);
		}

	}
	
	private void TurnBackFinish(GameProgram.Te te) {
		panelNodeArray [te._to.dan] [te._to.suji].goAble = false;
		BoardRewrite();

		log.RemoveAt (log.Count - 1);
		playTurn--;
		MessageChange();
		turnEndAction();
	}
	
	public void KifuPlayEnd() {
		kifuPlayEndDialog.gameObject.SetActive (true);
	}
	
	// ゲーム終了のターンまで飛ばす
	public void SkipToGameEndTurn() {
		SkipToTurn(lastTurnInt);
	}

	// インプットフィールドで指定したターンまで飛ばす
	public void SkipToTurn() {
		string value = skipTurnField.text;
		int num = 0;
		if (Int32.TryParse (value,out num)) {
			SkipToTurn (num);
		}
	}

	// 指定したターンまで飛ばす
	public void SkipToTurn(int targetTurn) {
		// Turning animation off makes each NextTurn and BackTurn finish at once, so playTurn
		// changes inside the loop.
		if (animating) {
			return;
		}

		var before = moveAnimation;
		moveAnimation = false;

		// The target is limited to the lesson, firstTurnInt to lastTurnInt: BackTurn stops at firstTurnInt.
		targetTurn = Mathf.Clamp (targetTurn, firstTurnInt, lastTurnInt);
		while (playTurn != targetTurn) {
			if (playTurn < targetTurn) {
				NextTurn();
			}
			else {
				BackTurn ();
			}
		}
		moveAnimation = before;
	}

	public void AnimationActiveChenge() {
		moveAnimation = animationToggle.isOn;
	}
	
	public void DebugButtonChange() {
		debugParent.SetActive (!debugParent.activeSelf);
	}
	
	public void JosekiSetUpScene() {
		SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.JosekiLearnSetUp.ToString());
	}
	
	private void MessageChange() {
		nowPage = playTurn-firstTurnInt;
		// Pages outside the message list leave the last text in place.
		if(nowPage < 0 || nowPage > messageStringList.Count - 1) {
			return;
		}
		int now = nowPage;

		messageText.text = messageStringList[now];
		// A page holding only "＠" hides the message box and shows the dummy dialog in its place.
		if(messageText.text == "＠") {
			messageText.text = string.Empty;
			messageText.transform.parent.gameObject.SetActive(false);
			dummyTextDialog.gameObject.SetActive(true);
		
		} else {
			messageText.transform.parent.gameObject.SetActive(true);
			dummyTextDialog.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns the nearest earlier message that isn't "＠", or empty if there is none.
	/// </summary>
	private string MessageSkip(int now) {
		if(0 > now-1) {
			return string.Empty;
		}
		if(messageStringList[now-1] == "＠") {
			return MessageSkip(now-1);
		}
		return messageStringList[now-1];
	}
	
}
