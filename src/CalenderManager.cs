/*
 * Shows a month calendar of daily puzzle results and stamps today's entry after a clear.
 * Initialize loads localized month names, builds a fixed pool of day buttons once, and calls
 * Reflesh. Reflesh lays the selected month onto the pool, reads each day's saved result and
 * toggles the paging buttons. StampSet reopens on the current month, keeps the difficulty and
 * time, and after a short delay starts the stamp on today's button. StampFinish must come after
 * StampSet, since DailyItemGet saves those kept values as today's record and grants the reward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CalenderManager : MonoBehaviour {
  [SerializeField] private GameObject dialog = null;
  [SerializeField] private CalenderButton calenderButtonOriginal = null;

  [SerializeField] private Text nowMonthText = null;
  [SerializeField] private GameObject stampEffect = null;
  [SerializeField] private GameObject itemGetDialog = null;
  [SerializeField] private GameObject nextButton = null;
  [SerializeField] private GameObject prevButton = null;

  private string[] monthString = new string[] {};
  private List<CalenderButton> calenderButtonList = null;
  private DateTime selectDateTime = new DateTime();

  private float scoreTime = 0.0f;

  private StageSelectManager.Difficulty difficulty = StageSelectManager.Difficulty.Easy;

  /// <summary>
  /// Earliest month that can be shown and the first day whose saved results are read; days before
  /// it never look up records.
  /// </summary>
  private DateTime StartDateTime = new DateTime(2018, 8, 1);

  private void Start() {
  }

  public void Initialize(DateTime dateTime) {
    // Month names are rebuilt on every call, so a language change takes effect the next time the
    // calendar opens; Reflesh indexes this array by Month - 1.
    monthString = new string[] {
      Localization.GetText("639"),
      Localization.GetText("640"),
      Localization.GetText("641"),
      Localization.GetText("642"),
      Localization.GetText("643"),
      Localization.GetText("644"),
      Localization.GetText("645"),
      Localization.GetText("646"),
      Localization.GetText("647"),
      Localization.GetText("648"),
      Localization.GetText("649"),
      Localization.GetText("650")
    };

    gameObject.SetActive(true);
    dialog.gameObject.SetActive(true);

    selectDateTime = dateTime;
    // The pool is built only once; later calls reuse the same buttons and only refresh them.
    if (calenderButtonList == null || calenderButtonList.Count == 0) {

      // The template stays hidden and is used only as the source for clones, which share its
      // parent so they fall into the same layout.
      calenderButtonOriginal.gameObject.SetActive(false);

      calenderButtonList = new List<CalenderButton>();
      int tempWeek = 0;
      // Forty cells cover any month: at most six leading blanks plus 31 days is 37. Weekdays cycle
      // 0 to 6 starting from Sunday, so every seventh button repeats the same weekday.
      for (int i = 0; i < 40; i++) {
        CalenderButton tempButton = Instantiate(calenderButtonOriginal);
        tempButton.transform.SetParent(calenderButtonOriginal.transform.parent);
        tempButton.transform.localScale = calenderButtonOriginal.transform.localScale;
        tempButton.gameObject.SetActive(true);
        tempButton.week = (DayOfWeek)tempWeek;
        tempWeek++;
        if (tempWeek > 6) {
          tempWeek = 0;
        }
        calenderButtonList.Add(tempButton);
      }
    }
    Reflesh();
  }

  private void Reflesh()
  {
    // tempDate walks the month one day per active cell, starting from the 1st.
    DateTime tempDate = new DateTime(selectDateTime.Year, selectDateTime.Month, 1);

    bool dateOnFlag = false;
    bool lastFlag = false;
    DayOfWeek week = tempDate.DayOfWeek;

    for (int i = 0; i < calenderButtonList.Count; i++) {

      // Cells switch on at the first button whose weekday matches the 1st. Because the first seven
      // buttons cover every weekday, this always happens in the first row; earlier cells stay
      // blank.
      if (calenderButtonList[i].week == week) {
        dateOnFlag = true;
      }

      // Once the walk passes the month's last day, every remaining cell is marked as trailing and
      // the date stops advancing.
      if (tempDate.Month != selectDateTime.Month) {
        lastFlag = true;
      }

      bool clearFlag = false;
      StageSelectManager.Difficulty tempDif = StageSelectManager.Difficulty.Easy;
      float tempTime = 0.0f;

      if (tempDate >= StartDateTime) {
        // Records are keyed by year, month and day joined with underscores and no zero padding,
        // matching the key DailyItemGet writes. The value is the difficulty number and the time
        // joined by an underscore.
        string rec = SaveData.DailyTsumeLoad(tempDate.Year + "_" + tempDate.Month + "_" + tempDate.Day);
        if (!string.IsNullOrEmpty(rec)) {
          // clearFlag is set only after both parts parse, so a malformed record leaves the day
          // shown as not cleared.
          try {
            string[] temps = rec.Split('_');
            tempDif = (StageSelectManager.Difficulty)int.Parse(temps[0]);
            tempTime = float.Parse(temps[1]);
            clearFlag = true;
          } catch {
            Debug.LogError("Error");
          }
        }
      }

      // Blank and trailing cells still receive the current walk date, but they get false as their
      // first argument.
      calenderButtonList[i].Initialize(dateOnFlag && !lastFlag, tempDate, tempDate.Date == LoginTimer.NowDateTime.Date, clearFlag, tempDif, tempTime);

      if (dateOnFlag && !lastFlag) {
        tempDate = tempDate.AddDays(1);
      }
    }
    nowMonthText.text = monthString[selectDateTime.Month - 1];


    // Year and zero-padded month are joined into one number, year times 100 plus month, so months
    // compare in order: month 3 becomes 03 and sorts below month 10 of the same year.
    int tempNum = int.Parse(selectDateTime.Year.ToString() + selectDateTime.Month.ToString("00"));
    int tempStart = int.Parse(StartDateTime.Year.ToString() + StartDateTime.Month.ToString("00"));
    int tempNow = int.Parse(LoginTimer.NowDateTime.Year.ToString() + LoginTimer.NowDateTime.Month.ToString("00"));

    // Paging forward stops at the current month, and paging backward stops at the start month.
    if (tempNum >= tempNow) {
      nextButton.gameObject.SetActive(false);
    } else {
      nextButton.gameObject.SetActive(true);
    }

    if (tempNum <= tempStart) {
      prevButton.gameObject.SetActive(false);
    } else {
      prevButton.gameObject.SetActive(true);
    }
  }

  public void PageChangeButton(int page) {
    // page is a month offset. AddMonths may clamp the day, but Reflesh uses only the year and
    // month.
    selectDateTime = selectDateTime.AddMonths(page);
    Reflesh();
  }

  public void StampSet(StageSelectManager.Difficulty difficulty, float scoreTime) {
    // Reopening on the current month puts today's date into the pool before the stamp search runs.
    Initialize(LoginTimer.NowDateTime);
    this.difficulty = difficulty;
    this.scoreTime = scoreTime;
    StartCoroutine(StampEffectRoutine());

  }

  private IEnumerator StampEffectRoutine() {
    yield return new WaitForSeconds(0.5f);
    for(int i = 0; i < calenderButtonList.Count; i++) {
      // Only the first button reporting IsTodayOn gets the stamp, and the effect is moved to that
      // button's position.
      if (calenderButtonList[i].IsTodayOn) {
        calenderButtonList[i].StampStart();
        stampEffect.gameObject.transform.position = calenderButtonList[i].transform.position;
        stampEffect.gameObject.SetActive(true);
        break;
      }
    }
  }

  public void StampFinish() {
    DailyItemGet();
    itemGetDialog.SetActive(true);
    for (int i = 0; i < calenderButtonList.Count; i++) {
      if (calenderButtonList[i].IsTodayOn) {
        calenderButtonList[i].StampEnd();
        break;
      }
    }
  }

  private void DailyItemGet() {
    SaveData.Sakin += 3;
    // Writes today's result in the same key and value format that Reflesh parses, so today shows
    // as cleared on the next refresh; PlayerPrefs.Save then flushes it.
    SaveData.DailyTsumeRecord(LoginTimer.NowDateTime.Year + "_" + LoginTimer.NowDateTime.Month + "_" + LoginTimer.NowDateTime.Day, ((int)difficulty).ToString() + "_" + scoreTime.ToString());

    PlayerPrefs.Save();

    // scoreTime is cast to int here, which drops fractions: 42.9 becomes 42.
    JALNEDOR.GameHistory.InsertDailyTsume(SaveData.DailyTsumeSetting, 0, TumeshogiGameController.DailyNowTurn + 1, (int)scoreTime, 0, string.Empty, null, null);
  }
}
