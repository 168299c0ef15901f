/*
 * Loads the current user event from the server in Start and shares it through static fields,
 * mainly NowUserEventMaster and NowUserEventRewardList, which UserEventGameJudge reads. The fetch
 * keeps rows that are active, within their period and pass the version check. UserEventSet then
 * picks the first row in the player's language, fills the labels, pairs reward buttons with the
 * static reward table and requests the event's history. Each frame, Update redraws the time left
 * and scrolls the history ticker built by RestTimeRec.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class UserEventManager : MonoBehaviour {
	public static List<UserEventMaster> UserEventMasterList = new List<UserEventMaster>();
	public static bool UserEventShown = false;
	public static bool UserEventNow = false;
	/// <summary>
	/// Seconds left in the current event, set in UserEventSet as end minus server time. A negative
	/// value means the event has ended.
	/// </summary>
	public static double UserEventRestTimer = 1;
	public static UserEventMaster NowUserEventMaster;
	public static List<UserEventRewardMaster> NowUserEventRewardList = new List<UserEventRewardMaster> ();

	private DateTime serverTime;
	[SerializeField]
	private GameObject eventButton;
	[SerializeField]
	private ScrollRect scrollRect1;
	[SerializeField]
	private ScrollRect scrollRect2;
	[SerializeField]
	private GameObject descriptionDialog;
	[SerializeField]
	private Text descriptionTitleText;
	[SerializeField]
	private Text descriptionMessageText;
	[SerializeField]
	private Text descriptionPeriodText;
	[SerializeField]
	private Text descriptionAttentionText;
	[SerializeField]
	private GameObject consoleObject;
	[SerializeField]
	private GameObject contentDialog;
	[SerializeField]
	private Text contentWinTextTop;
	[SerializeField]
	private Text contentWinTextBottom;
	[SerializeField]
	private Text restTimeText;
	[SerializeField]
	private GameObject onlineUnlimitedMessageFrame;
	[SerializeField]
	private Text onlineUnlimitedMessageText;
	[SerializeField]
	private RectTransform commentMaskRect;
	[SerializeField]
	private RectTransform commentTextRect;

	public List<UserEventRewardItem> userEventRewardItemList = new List<UserEventRewardItem>();
	/// <summary>
	/// UserEventSet pairs entry i with userEventRewardItemList[i], so the item list must not be
	/// longer than this table. Only entries whose event_id matches the current event go into
	/// NowUserEventRewardList.
	/// </summary>
	public static List<UserEventRewardMaster> UserEventRewardMasterList = new List<UserEventRewardMaster> () {
		new UserEventRewardMaster(57, "新元号イベント", 7, 1,10 , 0, 1, "小判1枚","王手を10回される","You were checked 10 times.","你被检了10次."),
		new UserEventRewardMaster(58, "新元号イベント", 7, 1,40 , 459, 1, "脇息24","王手を40回される","You were checked 40 times.","你被检了40次."),
		new UserEventRewardMaster(59, "新元号イベント", 7, 1,75 , 0, 3, "小判３枚","王手を75回される","You were checked 75 times.","你被检了75次."),
		new UserEventRewardMaster(60, "新元号イベント", 7, 1,100 , 457, 1, "令和M","王手を100回される","You were checked 100 times.","你被检了100次."),
		new UserEventRewardMaster(61, "新元号イベント", 7, 2,10 , 0, 1, "小判1枚","王手を10回する","You checked 10 times.","你检了10次."),
		new UserEventRewardMaster(62, "新元号イベント", 7, 2,40 , 458, 1, "脇息25","王手を40回する","You checked 40 times.","你检了40次."),
		new UserEventRewardMaster(63, "新元号イベント", 7, 2,75 , 0, 3, "小判３枚","王手を75回する","You checked 75 times.","你检了75次."),
		new UserEventRewardMaster(64, "新元号イベント", 7, 2,100 , 456, 1, "令和F","王手を100回する","You checked 100 times.","你检了100次."),
	};

	private string messageString = string.Empty;
	private float commentSpeed = 1.0f;

	public static string LastMessage = "test";

	// Use this for initialization
	void Start () {
		StartCoroutine (UserEventGet ());

	}
	



	// Update is called once per frame
	void Update () {
		UserEventTimerUpdate ();
		// MoveComment runs every frame, whether or not the ticker frame is shown.
		MoveComment ();
	}

	private IEnumerator UserEventGet(){
		//DB取得
		JALNEDOR.UserEventMasterGet userEventMasterGet = new JALNEDOR.UserEventMasterGet ();
		userEventMasterGet.GetUserEventMasterList (
			json =>	{
				// Set on any successful response, even one with no events.
				UserEventShown = true;
				if(json.userEventMasterList == null || json.userEventMasterList.Count == 0){
					return;
				}

				//取得が成功したらまず日本時間を取得
				serverTime = DateTime.Parse(json.serverDateTime);
				// If the server time parses to default(DateTime), the device clock is used
				// instead.
				if(serverTime == default(DateTime)){
					serverTime = DateTime.Now;
				}
				//有効かつ期間内のイベントをキャッシュリストに登録
				UserEventMasterList = new List<UserEventMaster> ();
				for (int i = 0; i < json.userEventMasterList.Count; i++) {
					UserEventMaster uem = json.userEventMasterList [i];
					// Start and end are exclusive bounds. A row is kept only when CompareVersion
					// of app_ver against Application.version returns 0 or -1.
					if (uem.active == 1 && serverTime > uem.StartDateTime && serverTime < uem.EndDateTime) {
						//もしアプリのバージョンが一様か古いなら
						if (JALNEDOR.ApplicationExtensions.CompareVersion (uem.app_ver, Application.version) == 0 || JALNEDOR.ApplicationExtensions.CompareVersion (uem.app_ver, Application.version) == -1) {
							UserEventMasterList.Add (uem);
						}
					}
				}
				//キャッシュリスト（UserEventMasterList）から期間内のものだけを選定
				NowUserEventMaster = null;
				// NowUserEventMaster was just cleared, so UserEventSet restarts the countdown from
				// the event it picks.
				UserEventSet ();

				Debug.Log ("【イベントチェック】成功");
			}, () =>	{
				// On failure the list cached earlier is used; if none is cached, UserEventSet
				// returns at once.
				UserEventSet ();
				Debug.Log ("<color=yellow>【イベントチェック】失敗</color>");

			});
		yield break;
	}

	private static Action uu;

	/// <summary>
	/// Picks the first cached event that is active, within its period and in the current language
	/// (Japanese 1, English 2, Chinese 3). The loop stops at that match, so list order decides. If
	/// nothing matches, NowUserEventMaster keeps its previous value, and when that is null no UI is
	/// touched.
	/// </summary>
	private void UserEventSet(){
		if (UserEventMasterList == null || UserEventMasterList.Count == 0) {
			return;
		}

		for (int i = 0; i < UserEventMasterList.Count; i++) {
			UserEventMaster uem = UserEventMasterList [i];
			if (uem.active == 1 && serverTime > uem.StartDateTime && serverTime < uem.EndDateTime) {
				bool lang = false;
				if (Language.NowLanguage == Language.LANGUAGE.Japanese && uem.language == 1) {
					lang = true;
				} else if (Language.NowLanguage == Language.LANGUAGE.English && uem.language == 2) {
					lang = true;
				} else if (Language.NowLanguage == Language.LANGUAGE.Chinese && uem.language == 3) {
					lang = true;
				}
				if (lang) {
					//残り時間計算
					if (NowUserEventMaster == null) {
						UserEventNow = true;
						// The timer is set only when no event was chosen before. An end three days
						// after serverTime gives 259200 seconds.
						UserEventRestTimer = (float)(uem.EndDateTime - serverTime).TotalSeconds;
					}
					//デフォルトは一番古い
					NowUserEventMaster = uem;

					break;

				}
			}
		}
		//NowUserEventMaster が取得できていなければ終了 nullだとそれを見にいってるものが全滅する
		if (NowUserEventMaster != null) {
			//ラベル設定
			descriptionTitleText.text = NowUserEventMaster.text_title;
			descriptionMessageText.text = NowUserEventMaster.text_message;
			descriptionPeriodText.text = NowUserEventMaster.text_period;
			descriptionAttentionText.text = NowUserEventMaster.text_attention;

			if (FontManager.Incetanse != null) {
				FontManager.Incetanse.ChinieseSet (ref descriptionTitleText);
				FontManager.Incetanse.ChinieseSet (ref descriptionMessageText);
				FontManager.Incetanse.ChinieseSet (ref descriptionPeriodText);
				FontManager.Incetanse.ChinieseSet (ref descriptionAttentionText);
			}
			if (consoleObject != null) {
				consoleObject.gameObject.SetActive (false);
				consoleObject.gameObject.SetActive (true);
			}

			string winstr = "勝中";
			winstr = Localization.GetText ("296");
			// Stored progress for sub ids 1 and 2 fills the top and bottom labels, each followed
			// by the localized suffix.
			int winCount1 = SaveData.UserEventRewardLoad (NowUserEventMaster.event_id, 1);
			contentWinTextTop.text = winCount1 + winstr;

			int winCount2 = SaveData.UserEventRewardLoad (NowUserEventMaster.event_id, 2);
			contentWinTextBottom.text = winCount2 + winstr;

			if (FontManager.Incetanse != null) {
				FontManager.Incetanse.ChinieseSet (ref contentWinTextTop);
				FontManager.Incetanse.ChinieseSet (ref contentWinTextBottom);
			}

			int count = 0;
			//ボタン内容の更新
			NowUserEventRewardList = new List<UserEventRewardMaster> ();
			for (int i = 0; i < userEventRewardItemList.Count;i++) {
				UserEventRewardItem userEventRewardItem = userEventRewardItemList [i];
				UserEventRewardMaster userEventRewardMaster = UserEventRewardMasterList [i];
				// Each button gets its reward row and whether the stored count for that row's sub
				// id has reached the row's threshold.
				userEventRewardItem.Initialize (userEventRewardMaster, SaveData.UserEventRewardLoad (userEventRewardMaster.event_id, userEventRewardMaster.event_sub_id) >= userEventRewardMaster.event_sub_count);

				//今現在のイベントだったらそれをNowListに追加
				if (NowUserEventMaster.event_id == userEventRewardMaster.event_id) {
					count++;
					NowUserEventRewardList.Add (UserEventRewardMasterList [i]);
				}
			}

			//毎回スクロールをリセット
			scrollRect1.horizontalNormalizedPosition = 0;
			scrollRect2.horizontalNormalizedPosition = 0;

			//イベントリストが一つでもあったらイベントボタンをオンにする
			if (count != 0) {
				eventButton.gameObject.SetActive (true);
				//初見ならこの説明画面を開く
				if (SaveData.UserEventDescriptionShowLoad (NowUserEventMaster.event_id) == 0) {
					// The flag is saved before the dialog opens, so the description shows once per
					// event id.
					SaveData.UserEventDescriptionShowRecord (NowUserEventMaster.event_id, 1);
					PlayerPrefs.Save ();
					descriptionDialog.gameObject.SetActive (true);
				}

				//イベントヒストリー取得
				JALNEDOR.UserEventMasterGet userEventMasterGet = new JALNEDOR.UserEventMasterGet ();
				// History is always requested here, but the ticker is built only when the list is
				// not empty and ServerSave.UserEventHistoryLog is 1.
				userEventMasterGet.GetUserEventHistoryList (NowUserEventMaster.event_id,
					json =>	{
						if(json.userEventHistoryList == null || json.userEventHistoryList.Count == 0){
							Debug.Log("ヒストリー無し");
							return;
						}

						if(ServerSave.UserEventHistoryLog == 1){
							RestTimeRec(json.userEventHistoryList);
						}
						Debug.Log ("【イベントヒストリーチェック】成功");

					}, () =>	{
						Debug.Log ("<color=yellow>【イベントヒストリーチェック】失敗</color>");
					});
			}
		}
	}
	/// <summary>
	/// TimeSpan(hours, minutes, seconds) carries large second counts into days: 93784 seconds
	/// prints as 1, the localized day word, then 02:03:04.
	/// </summary>
	private void UserEventTimerUpdate(){

		if (UserEventNow) {
			TimeSpan sub = new TimeSpan (0,0,(int)UserEventRestTimer);
			string str = "日";
			str = Localization.GetText ("488");
			restTimeText.text = sub.Days + str + " " + sub.Hours.ToString("00")+":"+sub.Minutes.ToString("00")+":"+sub.Seconds.ToString("00");
			if (FontManager.Incetanse != null) {
				FontManager.Incetanse.ChinieseSet (ref restTimeText);
			}

			// A negative timer hides the button, dialogs and ticker frame and clears
			// NowUserEventMaster, so UserEventGameJudge.EventJudge returns early from then on.
			if (UserEventRestTimer < 0) {
				//終了してたら全部リセットしてボタン非表示にする
				eventButton.gameObject.SetActive (false);
				descriptionDialog.gameObject.SetActive (false);
				contentDialog.gameObject.SetActive (false);
				UserEventNow = false;
				NowUserEventMaster = null;
				onlineUnlimitedMessageFrame.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Adds one message per history entry whose item_id matches an avatar id, using that avatar's
	/// name in the current language; entries with no match are skipped. The trailing spaces keep
	/// messages apart while the text scrolls.
	/// </summary>
	private void RestTimeRec(List<UserEventHistory> userEventHistoryList){
		messageString = string.Empty;
		for (int i = 0; i < userEventHistoryList.Count; i++) {
			string userName = userEventHistoryList [i].user_name;
			string iconName = string.Empty;
			int hitcount = 0;
			for (int j = 0; j < AvatarManager.AvatarMasterList.Count; j++) {
				if (AvatarManager.AvatarMasterList [j].id == userEventHistoryList [i].item_id) {
					if (Language.NowLanguage == Language.LANGUAGE.Japanese) {
						iconName = AvatarManager.AvatarMasterList [j].name;
					} else if (Language.NowLanguage == Language.LANGUAGE.English) {
						iconName = AvatarManager.AvatarMasterList [j].nameEN;
					} else if (Language.NowLanguage == Language.LANGUAGE.Chinese) {
						iconName = AvatarManager.AvatarMasterList [j].nameCN;
					}
					hitcount++;
					break;

				}
			}

			if (hitcount == 0) {
				continue;
			}
			if (Language.NowLanguage == Language.LANGUAGE.Japanese) {
				messageString += userName + "さんが、アバター「" + iconName + "」を獲得しました！";
			} else if (Language.NowLanguage == Language.LANGUAGE.English) {
				messageString += userName + " got a " + iconName + " !";
			} else if (Language.NowLanguage == Language.LANGUAGE.Chinese) {
				messageString += userName + "得到了" + iconName + "!";
			}

			messageString += "                                          ";
		}



		onlineUnlimitedMessageText.text = messageString;
		onlineUnlimitedMessageFrame.gameObject.SetActive (true);
		if (FontManager.Incetanse != null) {
			FontManager.Incetanse.ChinieseSet (ref onlineUnlimitedMessageText);
		}
		SetupMoveComment ();
	}

	/// <summary>
	/// Scrolls the ticker only while its frame is active.
	/// </summary>
	private void OnlineUnlimitedTimerUpdate(){
		if (onlineUnlimitedMessageFrame.gameObject.activeSelf) {
			MoveComment ();
		}
	}

	/// <summary>
	/// Estimates the text width as font size × character count × 0.61, then places the text half
	/// its width plus half the mask width to the right. Font 30 with 100 characters gives 1830;
	/// with a 600-wide mask it starts at x = 915 + 300 = 1215, just outside the mask when both are
	/// centred on one point.
	/// </summary>
	private void SetupMoveComment(){
		int fontSize = onlineUnlimitedMessageText.fontSize;
		int fontCount = onlineUnlimitedMessageText.text.Length;
		commentTextRect.sizeDelta = new Vector2 (fontSize * fontCount * 0.61f, commentTextRect.sizeDelta.y);

		Vector2 maskSize = commentMaskRect.sizeDelta;

		float moveLimit = commentTextRect.sizeDelta.x / 2 + maskSize.x / 2;
		commentTextRect.transform.localPosition = new Vector3 (moveLimit, 0, 0);
	}

	/// <summary>
	/// Moves left by commentSpeed × deltaTime × 60 each frame, which is about 60 units per second
	/// at any frame rate. Once x passes -moveLimit, the text has left the mask on the left and
	/// starts again from the right.
	/// </summary>
	private void MoveComment(){
		Vector2 maskSize = commentMaskRect.sizeDelta;
		float moveLimit = commentTextRect.sizeDelta.x / 2 + maskSize.x / 2;
		float moveSpeed = commentSpeed *  (Time.deltaTime * 60) * -1;
		commentTextRect.transform.localPosition += new Vector3 (moveSpeed, 0, 0);
		if (commentTextRect.transform.localPosition.x < -moveLimit) {
			SetupMoveComment ();
		}
	}

}
