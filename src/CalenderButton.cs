/*
 * Drives one day cell of a calendar. Initialize either hides the cell or fills in its parts: the
 * day number, today's marker, a clear time tinted by difficulty and the stamp icon. StampStart and
 * StampEnd then toggle the stamp icons in turn. IsTodayOn reports whether the cell is both shown
 * and marked as today.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CalenderButton : MonoBehaviour {
    [SerializeField]
    private GameObject objectParent;

    [SerializeField]
    private Text dateText;        //日付テキスト

    [SerializeField]
    private GameObject nowDateIcon;       //現在日付

    [SerializeField]
    private Text timeText;        //クリアタイム
    [SerializeField]
    private GameObject stampedIcon;          //スタンプ欄
    [SerializeField]
    private GameObject stampedEffectIcon;

    public System.DayOfWeek week;

    /// <summary>
    /// These are the clear-time text colours, picked by the integer value of the Difficulty
    /// argument, so that value must lie between 0 and 3.
    /// </summary>
    List<Color> colorList = new List<Color>
    {
        new Color(0.74117647058823528f, 0.792156862745098f, 0.81960784313725488f),
        new Color(0.63921568627450975f, 0.68627450980392157f, 0.87058823529411766f),
        new Color(0.75686274509803919f, 0.90196078431372551f, 0.44313725490196076f),
        new Color(0.94901960784313721f, 0.67450980392156867f, 0.44313725490196076f)
    };

    List<Color> colorDayList = new List<Color>
    {
        Color.white,
        Color.gray
    };

    private bool isNowDate;
    private bool isOn;

    public bool IsTodayOn
    {
        get { return isNowDate && isOn; }
    }

    public void Initialize(
        bool isOn = false,
        System.DateTime dateTime = new System.DateTime(),
        bool isNowDate = false,
        bool isClear = false,
        StageSelectManager.Difficulty difficulty = StageSelectManager.Difficulty.Easy,
        float clearTime = 0
        )
    {
        this.isNowDate = isNowDate;
        this.isOn = isOn;

        // A hidden cell only records the two flags, and its texts and icons keep whatever an
        // earlier call set.
        if (!isOn)
        {
            objectParent.gameObject.SetActive(false);
            return;
        }

        objectParent.gameObject.SetActive(true);

        dateText.text = dateTime.Day.ToString();   //日付入力
        // Cleared days show the number in white and other days in gray.
        if (isClear)
        {
            dateText.color = colorDayList[0];
        }
        else
        {
            dateText.color = colorDayList[1];
        }
        nowDateIcon.gameObject.SetActive(isNowDate);

        // The clear time is cut to whole seconds before formatting, so 125.7 becomes 125 and reads
        // "02:05".
        int time = (int)clearTime;

        System.TimeSpan timeSpan = new System.TimeSpan(0, 0, time);
        timeText.text = timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");  //クリアタイム
        timeText.color = colorList[(int)difficulty];
        timeText.gameObject.SetActive(isClear);
        stampedIcon.gameObject.SetActive(isClear);
        // The effect icon always starts hidden here, and only StampEnd shows it.
        stampedEffectIcon.gameObject.SetActive(false);
    }

    public void StampStart()
    {
        stampedIcon.gameObject.SetActive(false);
    }

    public void StampEnd()
    {
        stampedEffectIcon.gameObject.SetActive(true);
    }
}
