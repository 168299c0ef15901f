/*
 * After a game, adds the game's count to the stored progress for the current event's sub id and
 * grants each reward whose threshold was just crossed. Granted rewards are queued, and RewardNext
 * shows them one dialog at a time. It reads UserEventManager.NowUserEventMaster and
 * NowUserEventRewardList, so it does nothing until an event is loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserEventGameJudge : MonoBehaviour {
	[SerializeField]
	private GameObject eventRewardGetDialog;
	[SerializeField]
	private UserEventRewardItem userEventRewardItem;
	private int judgeCount;
	private int rewardDialogOpenCount;
	/// <summary>
	/// Collects rewards from every EventJudge call on this component and is never cleared;
	/// rewardDialogOpenCount indexes into it.
	/// </summary>
	private List<UserEventRewardMaster> userEventRewardMasterList = new List<UserEventRewardMaster> ();

	public void EventJudge(bool win, int event_type,int event_sub_id,int count){
		if (UserEventManager.NowUserEventMaster == null) {
			return;
		} 

		if ( UserEventManager.NowUserEventRewardList == null || UserEventManager.NowUserEventRewardList.Count == 0 ) {
			return;
		} 

		//event_typeの種類　イベント名が変わるごとに増やす
		if(event_type == 1){
			Debug.Log ("居飛車振り飛車:"+ event_sub_id);
		} else if(event_type == 2){
			Debug.Log ("矢倉_美濃:"+ event_sub_id);
		} else if(event_type == 3){
			Debug.Log ("初手:"+ event_sub_id);
		} else if(event_type == 4){
			Debug.Log ("王の位置:"+ event_sub_id);
		} else if(event_type == 5){
			Debug.Log ("飛車_角 成:"+ event_sub_id);
		} else if(event_type == 6){
			Debug.Log ("王手_被王手:"+ event_sub_id);
		} else {
			return;
		}

		// Losses stop here, except for types 5 and 6, which count whether the game was won or
		// lost.
		if (!win && !(event_type == 5 || event_type == 6)) {
			Debug.Log ("イベント敗北");
			return;
		} 

		//最初のカウント
		int start = SaveData.UserEventRewardLoad (UserEventManager.NowUserEventMaster.event_id, event_sub_id);
		//記録していく
		SaveData.UserEventRewardRecord (UserEventManager.NowUserEventMaster.event_id, event_sub_id, start + count);
		//記録後のカウント
		int result = SaveData.UserEventRewardLoad (UserEventManager.NowUserEventMaster.event_id, event_sub_id);

		//カウントが変わっていなければ終了
		if (start == result) {
			return;
		}

		//カウントにイベントリストをかけ合わせる
		for (int i = 0; i < UserEventManager.NowUserEventRewardList.Count; i++) {
			// A threshold is granted once, when start < threshold <= result. With start 35 and
			// count 10 the result is 45, so the 40 reward is granted, while 10 was granted earlier
			// and 75 is not reached yet.
			UserEventRewardMaster userEventReward = UserEventManager.NowUserEventRewardList [i];
			//サブイベントIDが一致　かつ　条件カウントが記録前カウントより大きく記録後カウントより小さいか同じ
			if (userEventReward.event_sub_id == event_sub_id
				&& userEventReward.event_sub_count > start
				&& userEventReward.event_sub_count <= result)
			{
				// item_id 0 and -1 add item_num to a currency. Any other id is looked up in
				// AvatarManager.AvatarMasterList and recorded through OnlineIconBuyRecord. An id
				// with no match grants nothing but is still logged and queued.
				if (userEventReward.item_id == 0) { //ダイヤだったら
					SaveData.Diamond += userEventReward.item_num;
				} else if (userEventReward.item_id == -1) { //伝書だったら
					SaveData.Densho += userEventReward.item_num;
				} else { //アバターだったら
					for (int j = 0; j < AvatarManager.AvatarMasterList.Count; j++) {

						if (AvatarManager.AvatarMasterList [j].id == userEventReward.item_id) {
							AvatarMaster avatarMaster = AvatarManager.AvatarMasterList [j];
							SaveData.OnlineIconBuyRecord ((int)avatarMaster.category,avatarMaster.categoryID,1);
							break;
						}
					}
				}

				JALNEDOR.GameHistory.InsertUserEvent (userEventReward.event_id,userEventReward.event_sub_id,userEventReward.event_sub_count,userEventReward.item_id,userEventReward.item_num,userEventReward.item_name);
				Debug.Log ("アイテムゲット: " + userEventReward.item_name);
				//アラートを出すための要素番号
				userEventRewardMasterList.Add (userEventReward);
				continue;
			} 

		}

		//アラートは変化があったときのみ表示　以降は手動
		if (judgeCount == 0) {
			// Only the first call on this component opens the dialog by itself. A first call that
			// grants nothing still advances judgeCount, so later rewards wait for RewardNext.
			if (userEventRewardMasterList != null && userEventRewardMasterList.Count > 0) {
				RewardNext ();
			}
		}
		judgeCount++;
	}

	/// <summary>
	/// Hides the dialog, shows the next queued reward if one is left, and advances the index even
	/// past the end, so calls after the last reward only close the dialog.
	/// </summary>
	public void RewardNext(){
		eventRewardGetDialog.SetActive (false);

		//報酬が残っていれば、毎回次の報酬を更新
		if (userEventRewardMasterList.Count > rewardDialogOpenCount) {
			userEventRewardItem.Initialize (userEventRewardMasterList [rewardDialogOpenCount],false);
			eventRewardGetDialog.SetActive (true);
		}
		rewardDialogOpenCount++;
	}
}
