/*
 * Handles an online disconnect penalty kept in SaveData. PenaltySet locks online play for some
 * hours when the current disconnect count is 8, 9 or 10. DisconnectLockJudge reports the lock and
 * clears it once the unlock time has passed. Update shows the time left, and DialogSet counts a
 * disconnect and shows one of ten localized warnings chosen by the current count.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DisconnectWarning : MonoBehaviour {
	[SerializeField]
	private GameObject disconnectWarningDialog;
	[SerializeField]
	private Text disconnectWarningText;
	[SerializeField]
	private Text onlinePenaltyRestTimeText;

	private string[] messageArray;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (onlinePenaltyRestTimeText == null) {
			return;
		}
		// The unlock time is stored as a string. An empty string is replaced by now, and a failed
		// TryParse leaves DateTime.MinValue, so both cases show the penalty as over. With 50 hours
		// left the label reads 02:02:00:00 (days:hours:minutes:seconds).
		if (SaveData.OnlineDisconnectLock == 1) 
		{
			if(String.IsNullOrEmpty(SaveData.OnlineDisconnectUnLockDate)){
				SaveData.OnlineDisconnectUnLockDate = DateTime.Now.ToString();
			}
			DateTime unlockDate = DateTime.Now;
			DateTime.TryParse (SaveData.OnlineDisconnectUnLockDate, out unlockDate);
			if (DateTime.Now >= unlockDate) {
				onlinePenaltyRestTimeText.text = "-";
				return;
			} else {
				TimeSpan sub = unlockDate - DateTime.Now;
				onlinePenaltyRestTimeText.text = sub.Days.ToString("00")+":"+sub.Hours.ToString("00")+":"+sub.Minutes.ToString("00")+":"+sub.Seconds.ToString("00");
			}
		} 
	}

	public void DialogSet(){
		messageArray = new string[]{
			Localization.GetText("327"),
			Localization.GetText("328"),
			Localization.GetText("329"),
			Localization.GetText("330"),
			Localization.GetText("331"),
			Localization.GetText("332"),
			Localization.GetText("333"),
			Localization.GetText("334"),
			Localization.GetText("335"),
			Localization.GetText("336")
		};

		SaveData.OnlineDisconnectCountAll += 1;
		// Count n picks message n-1, clamped to 0–9: a count of 0 or 1 shows the first message,
		// and 12 shows the last.
		int count = SaveData.OnlineDisconnectCountNow - 1;
		if(count <0){
			count = 0;
		} else if(count > 9){
			count = 9;
		}

		if (Language.NowLanguage == Language.LANGUAGE.Chinese &&  FontManager.Incetanse != null) {
			FontManager.Incetanse.ChinieseSet(ref disconnectWarningText);
		}
		disconnectWarningText.text = messageArray [count];

		if (disconnectWarningDialog != null) {
			disconnectWarningDialog.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Returns true while the lock is set and its unlock time is still ahead. Once that time has
	/// passed, this call clears the flag and the date, which ends the penalty.
	/// </summary>
	public static bool DisconnectLockJudge(){
		bool ban = false;

		if (SaveData.OnlineDisconnectLock == 1) 
		{
			if(String.IsNullOrEmpty(SaveData.OnlineDisconnectUnLockDate)){
				SaveData.OnlineDisconnectUnLockDate = DateTime.Now.ToString();
			}
			DateTime unlockDate = DateTime.Now;
			DateTime.TryParse (SaveData.OnlineDisconnectUnLockDate, out unlockDate);
			if (DateTime.Now >= unlockDate) {
				SaveData.OnlineDisconnectLock = 0; 
				SaveData.OnlineDisconnectUnLockDate = string.Empty;
				ban = false;
			} else {
				ban = true;
			}
		} else {
			ban = false;
		}
		return ban;
	}

	public static void PenaltySet(){
		DateTime unlockDate = DateTime.Now;
		TimeSpan timeSpan = new TimeSpan (0,0,0,0);
		// TimeSpan takes (days, hours, minutes, seconds). Counts 8, 9 and 10 lock for 50, 100 and
		// 300 hours. Any other count leaves the lock as it is.
		switch(SaveData.OnlineDisconnectCountNow){
		case 8:
			SaveData.OnlineDisconnectLock = 1; 
			timeSpan = new TimeSpan (0,50,0,0);
			unlockDate = DateTime.Now + timeSpan;
			SaveData.OnlineDisconnectUnLockDate = unlockDate.ToString ();
			break;
		case 9:
			SaveData.OnlineDisconnectLock = 1; 
			timeSpan = new TimeSpan (0,100,0,0);
			unlockDate = DateTime.Now + timeSpan;
			SaveData.OnlineDisconnectUnLockDate = unlockDate.ToString ();
			break;
		case 10:
			SaveData.OnlineDisconnectLock = 1; 
			timeSpan = new TimeSpan (0,300,0,0);
			unlockDate = DateTime.Now + timeSpan;
			SaveData.OnlineDisconnectUnLockDate = unlockDate.ToString ();
			break;
		}
		PlayerPrefs.Save ();
	}

	public void DebugPenaltyUnlock(){
		SaveData.OnlineDisconnectLock = 0;
		SaveData.OnlineDisconnectUnLockDate = string.Empty;
		SaveData.OnlineBattleLogDelete = string.Empty;
	}
}
