/*
 * Shows a paged, scrollable list of online game records for the user held in the static
 * userNameData, generateIdData and platformData, and hands one chosen game to the kifuExport
 * component for file or clipboard output. Start records that user in the static opendRireki
 * history and calls SetUp, which requests a page of records and, in its callback, builds one row
 * per record, a parallel KifuData list and the page buttons. Update hides rows that are scrolled
 * out of view. NextProblem and PreProblem destroy the rows and rerun SetUp for another page, and
 * BackScene pops opendRireki to restore an earlier user and scene. The export methods fetch the
 * moves of the row picked by KifuExport.slotNum only when asked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

using System;
using System.Collections.Generic;

using JALNEDOR.Json;

public class OnlineRecordManager : MonoBehaviour {
	/// <summary>
	/// Name shown in the header and tested by SetUp; an empty or null value means no list is
	/// requested at all.
	/// </summary>
	public static string userNameData;
	/// <summary>
	/// Compared with SaveData.GenerateId in SetUp to choose between the own-history request and the
	/// single-ID request; BackScene rewrites this and the neighbouring statics from opendRireki.
	/// </summary>
	public static string generateIdData;
	public static int platformData;

	/// <summary>
	/// Static history of opened screens that outlives scene loads. Start appends an entry for this
	/// screen, BackScene pops from the end, and TitleScene clears it.
	/// </summary>
	public static List<OnlineRecordData> opendRireki = new List<OnlineRecordData>();

	/// <summary>
	/// Handle of the most recent request; each request method overwrites it, so only the latest
	/// call is kept here.
	/// </summary>
	JsonController<OnlineRecordJson> connetion;

	[SerializeField]
	GameObject debugObj;

	[SerializeField]
	OnlineRecordItem itemOrigin;

	[SerializeField]
	RectTransform itemParent;

	/// <summary>
	/// Rows currently on screen, in display order; index i here matches index i in kifuDataList
	/// because both are appended in the same loop.
	/// </summary>
	List<OnlineRecordItem> itemList = new List<OnlineRecordItem>();

	[SerializeField]
	Text userName;

	/// <summary>
	/// Export data per row, created with an empty move list; the export methods fill in the moves
	/// of one entry just before exporting it.
	/// </summary>
	List<KifuData> kifuDataList = new List<KifuData>();

	[SerializeField]
	KifuExport kifuExport;

	[SerializeField]
	GameObject loadObj;

	[SerializeField]
	KifuDetail kifuDetail;

	[SerializeField]
	Text noneKifuDataText;

	/// <summary>
	/// Scroll origin of itemParent, captured at the end of Start; Update measures scrolling from it
	/// and the page methods reset itemParent to it.
	/// </summary>
	Vector3 itemParentStartPos = Vector3.zero;

	[SerializeField]
	public const int noVipDays = 6;
	[SerializeField]
	public const int vipDays = 90;

	/// <summary>
	/// Zero-based page index sent with each list request. It decides whether a previous button is
	/// built and where the next button is placed.
	/// </summary>
	int nowpage = 0;

	[SerializeField]
	protected GameObject buttonParent;
	/// <summary>
	/// Container row holding the page buttons; created at most once per page load and destroyed,
	/// together with the buttons parented to it, before the rows are rebuilt.
	/// </summary>
	GameObject buttonParentClone = null;

	[SerializeField]
	protected GameObject nextButton;
	GameObject nextButtonClone = null;

	[SerializeField]
	protected GameObject preButton;
	GameObject preButtonClone = null;

	[SerializeField]
	public const float oneItemSize = 250;

	[SerializeField]
	public const int canLookCount = 6;

	void Start() {

		// The current user's entry goes on the history stack with sceneType 0; BackScene treats
		// any sceneType other than 1 as the kifu playback scene.
		OnlineRecordData gakka = new OnlineRecordData(userNameData, generateIdData, platformData);
		gakka.sceneType = 0;
		opendRireki.Add(gakka);

		// SetUp runs before itemParentStartPos is captured, so the start position is the layout
		// position as it stands when Start ends.
		SetUp();
		if(debugObj != null) {
			debugObj.SetActive(GameController.DebugMode);
		}

		// Update and the page methods use this position as the zero point of scrolling.
		itemParentStartPos = itemParent.localPosition;
	}

	/// <summary>
	/// Requests one page of records for the current user and fills the list in the callback. The
	/// loading indicator is switched on here and switched off in both the success and the error
	/// callbacks. Callers that reload a page must destroy the old rows and clear itemList first, as
	/// NextProblem and PreProblem do; kifuDataList is cleared here.
	/// </summary>
	void SetUp() {

		// With no user name there is nothing to query, so only the empty message is shown and the
		// loading indicator is never turned on.
		if(string.IsNullOrEmpty(userNameData)) {
			if(noneKifuDataText != null) {
				noneKifuDataText.gameObject.SetActive(true);
			}

			return;
		}

		userName.text = userNameData;

		// Length argument of the request: 6 by default, 90 when SaveData.IsVip is set.
		int len = noVipDays;
		if(SaveData.IsVip) {
			len = vipDays;
		}

		kifuDataList.Clear();

		loadObj.SetActive(true);

		// When the shown user is the local one, the request covers every ID in the local history
		// rather than a single ID.
		if(generateIdData == SaveData.GenerateId) {

			string[] senkeiHstIDs = null;
			// A stored history is a comma-separated list, so "a,b" becomes two IDs. Without one, a
			// single entry is built as id underscore platform, e.g. generateIdData "abc" with
			// platformData 2 gives "abc_2".
			if(!string.IsNullOrEmpty(SaveData.GenerateIdHistory)) {
				//IDの履歴から
				senkeiHstIDs = SaveData.GenerateIdHistory.Split(',');
			} else {
				senkeiHstIDs = new string[]{generateIdData + "_" + platformData};
			}

			connetion = OnlineRecord.GetOnlineRecordListGenerateIDHst(senkeiHstIDs, len, nowpage, (json) => {
				if(json.onlineRecordList != null && json.onlineRecordList.Count != 0) {

					var list = json.onlineRecordList;

					// The content height fits every row, e.g. 30 records × 250 gives 7500; a
					// button row adds another 250 below.
					itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, oneItemSize * list.Count);

					for(int i = 0,max = list.Count;i < max;i++) {
						OnlineRecordItem item = Instantiate(itemOrigin);
						item.transform.parent = itemParent;
						item.transform.localScale = itemOrigin.transform.localScale;
						// Each row sits 250 below the previous one, counted from the template's
						// position, so row i is at template y minus 250 × i. The step equals
						// oneItemSize.
						item.transform.localPosition = new Vector3(itemOrigin.transform.localPosition.x, itemOrigin.transform.localPosition.y + -250 * i, itemOrigin.transform.localPosition.z);
						// SetInfo receives a 1-based index, the same number later matched against
						// KifuExport.slotNum.
						item.SetInfo (i+1,list[i]);
						itemList.Add (item);
						item.gameObject.SetActive(true);

						//出力可能対局棋譜に
						OnlineRecordDto info = list [i];
						// Only the header fields of the record are copied; the move list stays
						// empty until an export method loads the moves for this slot.
						KifuData kifudata = new KifuData(i + 1, new List<GameProgram.Te>(), info.rank_enemy, info.result, -1, info.play_time, info.play_count, info.play_order, -1, -1, info.name_enemy, info.insert_datetime.ToString(), String.Empty, 0);
						kifuDataList.Add (kifudata);
					}

					// A next button is added only when exactly 30 records came back; any shorter
					// page counts as the last one.
					if(list.Count == 30 && nextButton != null) {

						// The next and previous branches share one container. Whichever runs first
						// creates it and adds one row of height, so both buttons end up in a
						// single row.
						if(buttonParentClone == null) {

							itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, itemParent.sizeDelta.y + oneItemSize);

							buttonParentClone = Instantiate(buttonParent);
							buttonParentClone.transform.parent = itemParent;
							buttonParentClone.transform.localScale = nextButton.transform.localScale;
							// The button row is placed directly under the last record, e.g. 30
							// records put it 7500 below the template position.
							buttonParentClone.transform.localPosition = new Vector3(buttonParent.transform.localPosition.x, buttonParent.transform.localPosition.y + -250 * list.Count, buttonParent.transform.localPosition.z);
							buttonParentClone.gameObject.SetActive(true);
						}

						GameObject tempObj = Instantiate(nextButton);
						tempObj.transform.parent = buttonParentClone.transform;
						tempObj.transform.localScale = nextButton.transform.localScale;
						// On the first page there is no previous button, so the next button is
						// centred at x 0. On later pages it keeps the template x so that it sits
						// beside the previous button.
						if(nowpage == 0) {
							tempObj.transform.localPosition = new Vector3(0, nextButton.transform.localPosition.y, nextButton.transform.localPosition.z);
						} else {
							tempObj.transform.localPosition = new Vector3(nextButton.transform.localPosition.x, nextButton.transform.localPosition.y, nextButton.transform.localPosition.z);
						}
						tempObj.gameObject.SetActive(true);
						nextButtonClone = tempObj;
					}

					// A previous button appears on every page after the first, whatever the page
					// size.
					if(nowpage != 0 && preButton != null) {

						if(buttonParentClone == null) {
							itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, itemParent.sizeDelta.y + oneItemSize);

							buttonParentClone = Instantiate(buttonParent);
							buttonParentClone.transform.parent = itemParent;
							buttonParentClone.transform.localScale = nextButton.transform.localScale;
							buttonParentClone.transform.localPosition = new Vector3(buttonParent.transform.localPosition.x, buttonParent.transform.localPosition.y + -250 * list.Count, buttonParent.transform.localPosition.z);
							buttonParentClone.gameObject.SetActive(true);
						}

						GameObject tempObj = Instantiate(preButton);
						tempObj.transform.parent = buttonParentClone.transform;
						tempObj.transform.localScale = preButton.transform.localScale;
						// With fewer than 30 records there is no next button, so the previous
						// button alone is centred at x 0.
						if(list.Count < 30) {
							tempObj.transform.localPosition = new Vector3(0, preButton.transform.localPosition.y, preButton.transform.localPosition.z);
						} else {
							tempObj.transform.localPosition = new Vector3(preButton.transform.localPosition.x, preButton.transform.localPosition.y, preButton.transform.localPosition.z);
						}
						tempObj.gameObject.SetActive(true);
						preButtonClone = tempObj;
					}

				} else {
					// An empty or missing list only turns on the empty message; any rows from a
					// previous load have already been destroyed by the caller.
					if(noneKifuDataText != null) {
						noneKifuDataText.gameObject.SetActive(true);
					}
				}

				loadObj.SetActive (false);
			},() => {

				loadObj.SetActive (false);
			});

		} else {
			
			// Other users are looked up by their single ID and platform, with the same length and
			// page arguments.
			connetion = OnlineRecord.GetOnlineRecordList(generateIdData, platformData,len, nowpage, (json) => {
				if(json.onlineRecordList != null && json.onlineRecordList.Count != 0) {

					var list = json.onlineRecordList;

					itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, oneItemSize * list.Count);

					for(int i = 0,max = list.Count;i < max;i++) {
						OnlineRecordItem item = Instantiate(itemOrigin);
						item.transform.parent = itemParent;
						item.transform.localScale = itemOrigin.transform.localScale;
						item.transform.localPosition = new Vector3(itemOrigin.transform.localPosition.x, itemOrigin.transform.localPosition.y + -250 * i, itemOrigin.transform.localPosition.z);
						item.SetInfo (i+1,list[i]);
						itemList.Add (item);
						item.gameObject.SetActive(true);

						//出力可能対局棋譜に
						OnlineRecordDto info = list [i];
						KifuData kifudata = new KifuData(i + 1, new List<GameProgram.Te>(), info.rank_enemy, info.result, -1, info.play_time, info.play_count, info.play_order, -1, -1, info.name_enemy, info.insert_datetime.ToString(), String.Empty, 0);
						kifuDataList.Add (kifudata);
					}

					if(list.Count == 30 && nextButton != null) {

						if(buttonParentClone == null) {

							itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, itemParent.sizeDelta.y + oneItemSize);

							buttonParentClone = Instantiate(buttonParent);
							buttonParentClone.transform.parent = itemParent;
							buttonParentClone.transform.localScale = nextButton.transform.localScale;
							buttonParentClone.transform.localPosition = new Vector3(buttonParent.transform.localPosition.x, buttonParent.transform.localPosition.y + -250 * list.Count, buttonParent.transform.localPosition.z);
							buttonParentClone.gameObject.SetActive(true);
						}

						GameObject tempObj = Instantiate(nextButton);
						tempObj.transform.parent = buttonParentClone.transform;
						tempObj.transform.localScale = nextButton.transform.localScale;
						if(nowpage == 0) {
							tempObj.transform.localPosition = new Vector3(0, nextButton.transform.localPosition.y, nextButton.transform.localPosition.z);
						} else {
							tempObj.transform.localPosition = new Vector3(nextButton.transform.localPosition.x, nextButton.transform.localPosition.y, nextButton.transform.localPosition.z);
						}
						tempObj.gameObject.SetActive(true);
						nextButtonClone = tempObj;
					}

					if(nowpage != 0 && preButton != null) {

						if(buttonParentClone == null) {
							itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, itemParent.sizeDelta.y + oneItemSize);

							buttonParentClone = Instantiate(buttonParent);
							buttonParentClone.transform.parent = itemParent;
							buttonParentClone.transform.localScale = nextButton.transform.localScale;
							buttonParentClone.transform.localPosition = new Vector3(buttonParent.transform.localPosition.x, buttonParent.transform.localPosition.y + -250 * list.Count, buttonParent.transform.localPosition.z);
							buttonParentClone.gameObject.SetActive(true);
						}

						GameObject tempObj = Instantiate(preButton);
						tempObj.transform.parent = buttonParentClone.transform;
						tempObj.transform.localScale = preButton.transform.localScale;
						if(list.Count < 30) {
							tempObj.transform.localPosition = new Vector3(0, preButton.transform.localPosition.y, preButton.transform.localPosition.z);
						} else {
							tempObj.transform.localPosition = new Vector3(preButton.transform.localPosition.x, preButton.transform.localPosition.y, preButton.transform.localPosition.z);
						}
						tempObj.gameObject.SetActive(true);
						preButtonClone = tempObj;
					}

				} else {
					if(noneKifuDataText != null) {
						noneKifuDataText.gameObject.SetActive(true);
					}
				}

				loadObj.SetActive (false);
			},() => {

				loadObj.SetActive (false);
			});

		}
	}

	/// <summary>
	/// Culls rows outside the visible window every frame. Scrolling moves itemParent up, so the
	/// visible band of row positions moves down by the same amount. Example: scrolled 1000 from the
	/// start, upPos is 1000 − 125 = 875 and downPos is 875 + 1500 = 2375, so only rows whose local
	/// y lies between −2375 and −875 stay active. For a template at y 0, that is rows 4 to 9.
	/// </summary>
	void Update () {
		//item調整
		Vector3 parentPos = itemParent.localPosition;
		// Half of one 250-high row, so a row counts as visible once its centre crosses the edge;
		// 1500 is six rows.
		const float halfSize = 125;
		const float viewSize = 1500;
		float upPos = parentPos.y - itemParentStartPos.y - halfSize;
		float downPos = upPos + viewSize;
		if(itemList != null && itemList.Count > 0) {
			for(int i = 0,max = itemList.Count;i < max;i++) {
				// Unity's null check skips entries whose objects have been destroyed.
				if(!itemList [i]) {
					continue;
				}

				if(itemList [i].transform.localPosition.y < -downPos || itemList [i].transform.localPosition.y > -upPos) {
					itemList [i].gameObject.SetActive (false);
				} else if(!itemList [i].gameObject.activeSelf) {
					itemList [i].gameObject.SetActive (true);
				}
			}
		}
	}

    /// <summary>
    /// Leaving to the title screen drops the whole history, so a later visit starts a new stack.
    /// </summary>
    public void TitleScene() {
		opendRireki.Clear();
		SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
	} 

	/// <summary>
	/// Steps back one entry in opendRireki. With one entry or none, the history is cleared and the
	/// title scene opens. Otherwise the current entry is removed, the entry before it is copied
	/// into the statics that the next scene reads, and that entry is removed as well. For example,
	/// three entries leave only the first.
	/// </summary>
	public void BackScene() {

		if(opendRireki.Count <= 1) {

			opendRireki.Clear();
			SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
		} else {

			int moveScene = 0;

			int nowWindowCount = opendRireki.Count - 1;
			// Removes this screen's own entry, the last one appended.
			opendRireki.RemoveAt(nowWindowCount);

			nowWindowCount = opendRireki.Count - 1;
			userNameData = opendRireki [nowWindowCount].userNameData;
			generateIdData = opendRireki [nowWindowCount].generateIdData;
			platformData = opendRireki [nowWindowCount].platformData;
			// Besides the user fields, the senkei ID of the target entry is handed to
			// OnlineSenkeiManager before the scene changes.
			OnlineSenkeiManager.OpenSenkei_ID = opendRireki[nowWindowCount].senkeiID;
			moveScene = opendRireki[nowWindowCount].sceneType;
			// After its values are copied out, the target entry is dropped too, so a back step
			// removes two entries.
			opendRireki.RemoveAt(nowWindowCount);

			if(moveScene == 1) {
				//戦型図
				SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.OnlineSenkeiKifu.ToString());
			} else {
				//棋譜再生
				OnOffLineKifuManager.OnlineStart = true;
				// Any sceneType other than 1, including the 0 that Start stores, leads to kifu
				// playback with OnlineStart set.
				SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.KifuplaySetUp.ToString());
			}
		}
	}

	//--棋譜出力--
	public void ExportKif() {

		loadObj.SetActive(true);
		// KifuExport.slotNum is 1-based and indexes itemList and kifuDataList alike, e.g. slot 3
		// reads index 2 of both. The moves are fetched using that row's id and platform.
		connetion = OnlineRecord.GetOnlineRecordKifuList(itemList[KifuExport.slotNum-1].id, itemList[KifuExport.slotNum-1].data.platform, (json) => {

			// The indicator is hidden as soon as the response arrives, before parsing.
			loadObj.SetActive(false);

			if(json.onlineRecordList != null && json.onlineRecordList.Count != 0) {

				var list = json.onlineRecordList;

				// Each returned record with a non-empty move list overwrites the same slot's moves
				// and triggers a separate export. A response with two such records therefore
				// exports twice.
				for(int i = 0,max = list.Count;i < max;i++) {
					OnlineRecordDto taikyoku = list[i];

					// An empty or null parse result only logs a message, and nothing is exported
					// for that record.
					List<GameProgram.Te> te = TaikyokuLogManager.StringToKifu(taikyoku.kifu);

					if(te == null || te.Count == 0) {
						Debug.Log("手が空");
					} else {

						//出力
						kifuDataList[KifuExport.slotNum-1].kifu = te;
						// The export call takes a list, so the single selected game is wrapped in
						// a one-item list.
						var outKifu = new List<KifuData>();
						outKifu.Add(kifuDataList[KifuExport.slotNum-1]);
						kifuExport.ExportKif(outKifu);
					}
				}
			}

		},() => {
			loadObj.SetActive (false);
		});
	}

	//CSA
	public void ExportCsa() {

		loadObj.SetActive(true);
		// Same flow as ExportKif, but the result goes to the CSA exporter.
		connetion = OnlineRecord.GetOnlineRecordKifuList(itemList[KifuExport.slotNum-1].id, itemList[KifuExport.slotNum-1].data.platform, (json) => {

			loadObj.SetActive(false);

			if(json.onlineRecordList != null && json.onlineRecordList.Count != 0) {

				var list = json.onlineRecordList;

				for(int i = 0,max = list.Count;i < max;i++) {
					OnlineRecordDto taikyoku = list[i];

					List<GameProgram.Te> te = TaikyokuLogManager.StringToKifu(taikyoku.kifu);

					if(te == null || te.Count == 0) {
						Debug.Log("手が空");
					} else {

						//出力
						kifuDataList[KifuExport.slotNum-1].kifu = te;
						var outKifu = new List<KifuData>();
						outKifu.Add(kifuDataList[KifuExport.slotNum-1]);
						kifuExport.ExportCsa(outKifu);
					}
				}
			}

		},() => {
			loadObj.SetActive (false);
		});
	}

	//ｸﾘｯﾌﾟﾎﾞｰﾄﾞに貼り付け
	//棋譜
	public void ClipBoardKif() {

		loadObj.SetActive(true);
		// Same flow as ExportKif, with the KIF text sent to the clipboard.
		connetion = OnlineRecord.GetOnlineRecordKifuList(itemList[KifuExport.slotNum-1].id, itemList[KifuExport.slotNum-1].data.platform, (json) => {

			loadObj.SetActive(false);

			if(json.onlineRecordList != null && json.onlineRecordList.Count != 0) {

				var list = json.onlineRecordList;

				for(int i = 0,max = list.Count;i < max;i++) {
					OnlineRecordDto taikyoku = list[i];

					List<GameProgram.Te> te = TaikyokuLogManager.StringToKifu(taikyoku.kifu);

					if(te == null || te.Count == 0) {
						Debug.Log("手が空");
					} else {

						//出力
						kifuDataList[KifuExport.slotNum-1].kifu = te;
						var outKifu = new List<KifuData>();
						outKifu.Add(kifuDataList[KifuExport.slotNum-1]);
						kifuExport.ClipBoardKifExport(outKifu);
					}
				}
			}

		},() => {
			loadObj.SetActive (false);
		});
	}

	//Csa
	public void ClipBoardCsa() {

		loadObj.SetActive(true);
		// Same flow as ExportKif, with the CSA text sent to the clipboard.
		connetion = OnlineRecord.GetOnlineRecordKifuList(itemList[KifuExport.slotNum-1].id, itemList[KifuExport.slotNum-1].data.platform, (json) => {

			loadObj.SetActive(false);

			if(json.onlineRecordList != null && json.onlineRecordList.Count != 0) {

				var list =  json.onlineRecordList;

				for(int i = 0,max = list.Count;i < max;i++) {
					OnlineRecordDto taikyoku = list[i];

					List<GameProgram.Te> te = TaikyokuLogManager.StringToKifu(taikyoku.kifu);

					if(te == null || te.Count == 0) {
						Debug.Log("手が空");
					} else {

						//出力
						kifuDataList[KifuExport.slotNum-1].kifu = te;
						var outKifu = new List<KifuData>();
						outKifu.Add(kifuDataList[KifuExport.slotNum-1]);
						kifuExport.ClipBoardCsaExport(outKifu);
					}
				}
			}

		},() => {
			loadObj.SetActive (false);
		});
	}

	/// <summary>
	/// Starts the post-game review scene with a fixed move string parsed by
	/// TaikyokuLogManager.StringToKifu, without any network request.
	/// </summary>
	public void DebugPlayButton() {
		
		string kifuStr = "7776FU3334FU7675FU2324FU2726FU2425FU2625FU3435FU2826HI4344FU2646HI4445FU4645HI3536FU3736FU2266KA6766FU5354FU4541RY5162OU4131RY6272OU3121RY6364FU2111RY6162KI1113RY6261KI1343RY5455FU4373RY7273OU0046KA7172GI4655KA7263GI5564KA7372OU6453UM7273OU5371UM7384OU7161UM8473OU6152UM7372OU5263UM7271OU6373UM7161OU7382UM6162OU8283UM6271OU0062HI8173KE6263RY7181OU6373RY0062HI7362RY9394FU6272RY";

		OnlineKansouGameController.kifuData = new KifuData(){
			kifu = TaikyokuLogManager.StringToKifu (kifuStr),
			order = 0,
			level = 0,
			title = "f",
			result = 0,
			time = 245,
			unique = 0,
			insertDataTtime = "2017-09-26T16:40:54"
		};

		//何手目から表示するか
		OnlineKansouGameController.kifuStartTurn = 0;

		//感想戦へ
		if(OnlineKansouGameController.kifuData != null) {
			// The review scene reads the static kifuData and kifuStartTurn set just above, so both
			// must be assigned before the scene change.
			SceneChanger.SceneChangeStart (ShogiSingleton.SceneName.OnlineKansouGame.ToString ());
		}
	}

	/// <summary>
	/// Makes the detail panel visible before passing the record to it, so SetInfo runs on an active
	/// object.
	/// </summary>
	public void OpenDetail(OnlineRecordDto data) {

		kifuDetail.gameObject.SetActive(true);
		kifuDetail.SetInfo(data);
	}

	/// <summary>
	/// Goes one page forward. The scroll position is reset, the button container (with the buttons
	/// parented to it) and every row are destroyed, and then SetUp requests the new page index.
	/// </summary>
	public void NextProblem() {
		itemParent.localPosition = itemParentStartPos;
		nowpage += 1;

		if(buttonParentClone != null) {
			Destroy(buttonParentClone);
			buttonParentClone = null;
		}

		// The rows must be gone and itemList empty before SetUp, because SetUp appends to itemList
		// and numbers rows from 1 again.
		foreach(var item in itemList) {
			Destroy(item.gameObject);
		}
		itemList.Clear ();
		SetUp();
	}

	/// <summary>
	/// Mirror of NextProblem with the page index decreased; the previous button exists only when
	/// nowpage is above 0.
	/// </summary>
	public void PreProblem() {
		itemParent.localPosition = itemParentStartPos;
		nowpage -= 1;

		if(buttonParentClone != null) {
			Destroy(buttonParentClone);
			buttonParentClone = null;
		}

		foreach(var item in itemList) {
			Destroy(item.gameObject);
		}
		itemList.Clear ();
		SetUp();
	}


	[SerializeField]
	Text debugInportText;

	/// <summary>
	/// Debug lookup of one record by the numeric ID typed into debugInportText. The rows are shown
	/// with the same layout as SetUp, but nowpage is left unchanged, so the button placement
	/// follows the current page.
	/// </summary>
	public void GetOnlineRecodeListID() {

		if(buttonParentClone != null) {
			Destroy(buttonParentClone);
			buttonParentClone = null;
		}

		// The old rows and export data are removed before the request, so they are gone even if
		// the request fails.
		foreach(var item in itemList) {
			Destroy(item.gameObject);
		}
		itemList.Clear ();
		kifuDataList.Clear ();

		// int.Parse throws a FormatException on non-numeric text; the rows have already been
		// destroyed by then, and no request is sent.
		int[] new_problem_id = { int.Parse(debugInportText.text) };

		// Unlike SetUp, the loading indicator is not turned on here, although both callbacks turn
		// it off.
		connetion = OnlineRecord.GetOnlineRecordListID(new_problem_id, (json) => {

			if(json.onlineRecordList != null && json.onlineRecordList.Count != 0) {

				var list = json.onlineRecordList;

				itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, oneItemSize * list.Count);

				for(int i = 0,max = list.Count;i < max;i++) {
					OnlineRecordItem item = Instantiate(itemOrigin);
					item.transform.parent = itemParent;
					item.transform.localScale = itemOrigin.transform.localScale;
					item.transform.localPosition = new Vector3(itemOrigin.transform.localPosition.x, itemOrigin.transform.localPosition.y + -250 * i, itemOrigin.transform.localPosition.z);
					item.SetInfo (i+1,list[i]);
					itemList.Add (item);
					item.gameObject.SetActive(true);

					//出力可能対局棋譜に
					OnlineRecordDto info = list [i];
					KifuData kifudata = new KifuData(i + 1, new List<GameProgram.Te>(), info.rank_enemy, info.result, -1, info.play_time, info.play_count, info.play_order, -1, -1, info.name_enemy, info.insert_datetime.ToString(), String.Empty, 0);
					kifuDataList.Add (kifudata);
				}

				if(list.Count == 30 && nextButton != null) {

					if(buttonParentClone == null) {

						itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, itemParent.sizeDelta.y + oneItemSize);

						buttonParentClone = Instantiate(buttonParent);
						buttonParentClone.transform.parent = itemParent;
						buttonParentClone.transform.localScale = nextButton.transform.localScale;
						buttonParentClone.transform.localPosition = new Vector3(buttonParent.transform.localPosition.x, buttonParent.transform.localPosition.y + -250 * list.Count, buttonParent.transform.localPosition.z);
						buttonParentClone.gameObject.SetActive(true);
					}

					GameObject tempObj = Instantiate(nextButton);
					tempObj.transform.parent = buttonParentClone.transform;
					tempObj.transform.localScale = nextButton.transform.localScale;
					if(nowpage == 0) {
						tempObj.transform.localPosition = new Vector3(0, nextButton.transform.localPosition.y, nextButton.transform.localPosition.z);
					} else {
						tempObj.transform.localPosition = new Vector3(nextButton.transform.localPosition.x, nextButton.transform.localPosition.y, nextButton.transform.localPosition.z);
					}
					tempObj.gameObject.SetActive(true);
					nextButtonClone = tempObj;
				}

				if(nowpage != 0 && preButton != null) {

					if(buttonParentClone == null) {
						itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, itemParent.sizeDelta.y + oneItemSize);

						buttonParentClone = Instantiate(buttonParent);
						buttonParentClone.transform.parent = itemParent;
						buttonParentClone.transform.localScale = nextButton.transform.localScale;
						buttonParentClone.transform.localPosition = new Vector3(buttonParent.transform.localPosition.x, buttonParent.transform.localPosition.y + -250 * list.Count, buttonParent.transform.localPosition.z);
						buttonParentClone.gameObject.SetActive(true);
					}

					GameObject tempObj = Instantiate(preButton);
					tempObj.transform.parent = buttonParentClone.transform;
					tempObj.transform.localScale = preButton.transform.localScale;
					if(list.Count < 30) {
						tempObj.transform.localPosition = new Vector3(0, preButton.transform.localPosition.y, preButton.transform.localPosition.z);
					} else {
						tempObj.transform.localPosition = new Vector3(preButton.transform.localPosition.x, preButton.transform.localPosition.y, preButton.transform.localPosition.z);
					}
					tempObj.gameObject.SetActive(true);
					preButtonClone = tempObj;
				}

			} else {
				if(noneKifuDataText != null) {
					noneKifuDataText.gameObject.SetActive(true);
				}
			}

			loadObj.SetActive (false);
		},() => {

			loadObj.SetActive (false);
		});
	}

	/// <summary>
	/// Debug lookup by the text typed into debugInportText, sent as a play ID with player ID 0 and
	/// a third argument of 1. The same row and button layout as SetUp follows.
	/// </summary>
	public void GetOnlineRecordPlayIDOnlyList() {

		if(buttonParentClone != null) {
			Destroy(buttonParentClone);
			buttonParentClone = null;
		}

		foreach(var item in itemList) {
			Destroy(item.gameObject);
		}
		itemList.Clear ();
		kifuDataList.Clear ();

		// The text is passed as a string without parsing, so an empty field is sent as it is.
		string play_id = (debugInportText.text);
		int player_id = 0;

		connetion = OnlineRecord.GetOnlineRecordPlayIDOnlyList(play_id, player_id, 1, (json) => {

			if(json.onlineRecordList != null && json.onlineRecordList.Count != 0) {

				var list = json.onlineRecordList;

				itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, oneItemSize * list.Count);

				for(int i = 0,max = list.Count;i < max;i++) {
					OnlineRecordItem item = Instantiate(itemOrigin);
					item.transform.parent = itemParent;
					item.transform.localScale = itemOrigin.transform.localScale;
					item.transform.localPosition = new Vector3(itemOrigin.transform.localPosition.x, itemOrigin.transform.localPosition.y + -250 * i, itemOrigin.transform.localPosition.z);
					item.SetInfo (i+1,list[i]);
					itemList.Add (item);
					item.gameObject.SetActive(true);

					//出力可能対局棋譜に
					OnlineRecordDto info = list [i];
					KifuData kifudata = new KifuData(i + 1, new List<GameProgram.Te>(), info.rank_enemy, info.result, -1, info.play_time, info.play_count, info.play_order, -1, -1, info.name_enemy, info.insert_datetime.ToString(), String.Empty, 0);
					kifuDataList.Add (kifudata);
				}
				// As in SetUp, only a response of exactly 30 records gets a next button.
				if(list.Count == 30 && nextButton != null) {

					if(buttonParentClone == null) {

						itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, itemParent.sizeDelta.y + oneItemSize);

						buttonParentClone = Instantiate(buttonParent);
						buttonParentClone.transform.parent = itemParent;
						buttonParentClone.transform.localScale = nextButton.transform.localScale;
						buttonParentClone.transform.localPosition = new Vector3(buttonParent.transform.localPosition.x, buttonParent.transform.localPosition.y + -250 * list.Count, buttonParent.transform.localPosition.z);
						buttonParentClone.gameObject.SetActive(true);
					}

					GameObject tempObj = Instantiate(nextButton);
					tempObj.transform.parent = buttonParentClone.transform;
					tempObj.transform.localScale = nextButton.transform.localScale;
					if(nowpage == 0) {
						tempObj.transform.localPosition = new Vector3(0, nextButton.transform.localPosition.y, nextButton.transform.localPosition.z);
					} else {
						tempObj.transform.localPosition = new Vector3(nextButton.transform.localPosition.x, nextButton.transform.localPosition.y, nextButton.transform.localPosition.z);
					}
					tempObj.gameObject.SetActive(true);
					nextButtonClone = tempObj;
				}

				// The previous button depends on nowpage, which this debug lookup does not change.
				if(nowpage != 0 && preButton != null) {

					if(buttonParentClone == null) {
						itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, itemParent.sizeDelta.y + oneItemSize);

						buttonParentClone = Instantiate(buttonParent);
						buttonParentClone.transform.parent = itemParent;
						buttonParentClone.transform.localScale = nextButton.transform.localScale;
						buttonParentClone.transform.localPosition = new Vector3(buttonParent.transform.localPosition.x, buttonParent.transform.localPosition.y + -250 * list.Count, buttonParent.transform.localPosition.z);
						buttonParentClone.gameObject.SetActive(true);
					}

					GameObject tempObj = Instantiate(preButton);
					tempObj.transform.parent = buttonParentClone.transform;
					tempObj.transform.localScale = preButton.transform.localScale;
					if(list.Count < 30) {
						tempObj.transform.localPosition = new Vector3(0, preButton.transform.localPosition.y, preButton.transform.localPosition.z);
					} else {
						tempObj.transform.localPosition = new Vector3(preButton.transform.localPosition.x, preButton.transform.localPosition.y, preButton.transform.localPosition.z);
					}
					tempObj.gameObject.SetActive(true);
					preButtonClone = tempObj;
				}

			} else {
				if(noneKifuDataText != null) {
					noneKifuDataText.gameObject.SetActive(true);
				}
			}

			loadObj.SetActive (false);
		},() => {

			loadObj.SetActive (false);
		});
	}
}
