/*
 * Shows a notice dialog at most once per run, driven by static message, number and open state set
 * before Initialize. Initialize gives up if the notice was already shown, is closed, is empty, is
 * numbered -1, or was dismissed for good. CloseButton records that permanent dismissal in
 * PlayerPrefs when the toggle is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticeManager : MonoBehaviour {

  [SerializeField]
  GameObject noticeDialog;

  [SerializeField]
  Text messageText;

  [SerializeField]
  Toggle shownToggle;

  public static string MessageString;

  public static int NoticeNumber = -1;

  public static bool IsOpen;
  public static bool Shown;

  private const string NoticeShowSave = "NoticeShowSave";

  public static void NoticeShowRecord(int noticeNum, int value) {
    // Keyed per notice number (notice 5 uses NoticeShowSave5), so a new number is shown again.
    PlayerPrefs.SetInt(NoticeShowSave + noticeNum, value);
  }

  public static int NoticeShowLoad(int noticeNum) {
    return PlayerPrefs.GetInt(NoticeShowSave + noticeNum, 0);
  }

  public void Initialize() {
    if (Shown) {
      return;
    }

    if (!IsOpen) {
      return;
    }

    if (string.IsNullOrEmpty(MessageString)) {
      return;
    }

    if(NoticeNumber == -1) {
      return;
    }

    if(NoticeShowLoad(NoticeNumber) == 1) {
      return;
    }
    messageText.text = MessageString;
    noticeDialog.gameObject.SetActive(true);
    Shown = true;
  }

  public void CloseButton() {
    if (shownToggle.isOn) {
      NoticeShowRecord(NoticeNumber, 1);
      PlayerPrefs.Save();
    }
    noticeDialog.gameObject.SetActive(false);
  }
}
