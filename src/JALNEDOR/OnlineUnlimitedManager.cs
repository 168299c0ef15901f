/*
 * Fetches the online-unlimited event list once at start for non-VIP players and picks the first
 * entry that passes four checks: it is active, it is inside its time window, it is
 * version-compatible, and it has event type 1 (any type is accepted in debug mode). The result is
 * published through the static OnlineUnlimitedNow flag and the OnlineUnlimitedRestTimer seconds,
 * where other code can read it. When that entry's message is enabled, the localized message plus a
 * remaining-time countdown is written into a text that scrolls right to left through a mask.
 * Update keeps redrawing the countdown and moving the text while the flag is set and the frame is
 * visible, and it clears both once the rest timer drops below zero. The JALNEDOR types wrap the
 * request and the JSON shape, and OnlineUnlimitedMaster turns its date strings into DateTime
 * values on each read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnlineUnlimitedManager : MonoBehaviour
{
    /// <summary>
    /// オンラインで無制限として扱うかどうか
    /// </summary>
    public static bool OnlineUnlimitedNow = false;

    /// <summary>
    /// 残り時間
    /// </summary>
    public static double OnlineUnlimitedRestTimer = 1;

    /// <summary>
    /// サーバータイム
    /// </summary>
    DateTime serverTime;

    /// <summary>
    /// メッセージ表示するもの
    /// </summary>
    [SerializeField]
    GameObject onlineUnlimitedMessageFrame;

    /// <summary>
    /// メッセージテキスト
    /// </summary>
    [SerializeField]
    Text onlineUnlimitedMessageText;

    /// <summary>
    /// コメント流すもの
    /// </summary>
    [SerializeField]
    RectTransform commentMaskRect;
    /// <summary>
    /// The moving text's rect; its width is set from the message length and it slides left inside
    /// commentMaskRect.
    /// </summary>
    [SerializeField]
    RectTransform commentTextRect;
    
    /// <summary>
    /// コメントのメッセージ
    /// </summary>
    string messageString = string.Empty;

    /// <summary>
    /// コメントの速度
    /// </summary>
    float commentSpeed = 1.0f;

	void Start ()
    {
        // Hidden until a qualifying entry with its message enabled is found.
        onlineUnlimitedMessageFrame.gameObject.SetActive(false);

        // VIP players skip the request, so OnlineUnlimitedNow keeps its current static value and
        // the frame stays hidden.
        if (SaveData.IsVip)
        {
            return;
        }

        StartCoroutine(OnlineUnlimitedGet());
    }

    /// <summary>
    /// Issues the request and ends at once; the work happens in the success callback, which scans
    /// entries in list order and stops at the first one that passes all checks.
    /// </summary>
    IEnumerator OnlineUnlimitedGet()
    {
        JALNEDOR.OnlineUnlimitedMasterGet GetClass = new JALNEDOR.OnlineUnlimitedMasterGet();

        GetClass.GetOnlineUnlimitedMasterList((json) =>
        {
            OnlineUnlimitedNow = false;
            // An empty or missing list leaves OnlineUnlimitedNow false and the frame hidden.
            if(json.list == null || json.list.Count == 0)
            {
                return;
            }
            
            serverTime = DateTime.Parse(json.serverDateTime);

            // A default (DateTime.MinValue) server time falls back to the device clock.
            if(serverTime == default(DateTime))
            {
                serverTime = System.DateTime.Now;
            }

            for (int i = 0; i < json.list.Count; i++)
            {
                var data = json.list[i];

                // Both bounds are exclusive. An entry with an empty end_dateTime reads as
                // DateTime.MinValue, so the server time is always past it and the entry is
                // skipped; an empty start_dateTime places no lower bound.
                if (data.active != 1 || serverTime <= data.StartDateTime || serverTime >= data.EndDateTime)
                {
                    continue;
                }

                // Skips the entry when comparing data.app_ver against the running app version
                // returns any value other than 0 or -1.
                if((JALNEDOR.ApplicationExtensions.CompareVersion(data.app_ver, Application.version) != 0) && (JALNEDOR.ApplicationExtensions.CompareVersion(data.app_ver, Application.version) != -1))
                {
                    continue;
                }

                // Event types other than 1 are only taken in debug mode.
                if(data.event_type != 1 && GameController.DebugMode == false)
                {
                    continue;
                }

                onlineUnlimitedMessageFrame.gameObject.SetActive(true);

                // Languages other than these three keep whatever messageString held before, which
                // is empty on the first match.
                if (Language.NowLanguage == Language.LANGUAGE.Japanese)
                {
                    messageString = data.message_jp;
                }
                else if (Language.NowLanguage == Language.LANGUAGE.English)
                {
                    messageString = data.message_en;
                }
                else if (Language.NowLanguage == Language.LANGUAGE.Chinese)
                {
                    messageString = data.message_cn;
                }

                OnlineUnlimitedNow = true;

                // 残り時間をだす
                OnlineUnlimitedRestTimer = (float)(data.EndDateTime - serverTime).TotalSeconds;

                if (data.message_active == 1)
                {
                    // RestTimeRec must run before SetupMoveComment, because the text width is
                    // derived from the full text including the countdown.
                    RestTimeRec();
                    SetupMoveComment();
                    onlineUnlimitedMessageFrame.gameObject.SetActive(true);
                }
                else
                {
                    // With the message disabled the flag still stays true, but Update stops at its
                    // activeSelf check, so neither the countdown text nor the end check runs.
                    onlineUnlimitedMessageFrame.gameObject.SetActive(false);
                }
               
                break;
            }

            Debug.Log("【オンライン無制限チェック】成功");
        }, 
        () => 
        {
            Debug.Log("<color=yellow>【オンライン無制限チェック】失敗</color>");
        });

        yield break;
    }

    /// <summary>
    /// 残り時間の記録
    /// </summary>
    void RestTimeRec()
    {
        // 残り
        TimeSpan restTimeSpan = new System.TimeSpan(0, 0, (int)OnlineUnlimitedRestTimer);

        string dayString = "日";
        // The literal is replaced by the localized word for key 488.
        dayString = Localization.GetText("488");

        // Languages other than these three fall back to a single space.
        string remainingString = " ";
        if(Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            remainingString = " 終了まであと、";
        }
        else if(Language.NowLanguage == Language.LANGUAGE.English) //英語
        {
            remainingString = " Remaining time : ";
        }
        else if(Language.NowLanguage == Language.LANGUAGE.Chinese) //中国語
        {
            remainingString = " 剩余时间:";
        }

        onlineUnlimitedMessageText.text = messageString + remainingString + restTimeSpan.Days + dayString + " " + restTimeSpan.Hours.ToString("00") + ":" + restTimeSpan.Minutes.ToString("00") + ":" + restTimeSpan.Seconds.ToString("00");
        // FontManager is only asked to adjust the text when its instance exists.
        if (FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref onlineUnlimitedMessageText);
        }
    }

    void Update ()
    {
        OnlineUnlimitedTimerUpdate();
    }

    /// <summary>
    /// オンライン無制限のタイマーを進める
    /// </summary>
    void OnlineUnlimitedTimerUpdate()
    {
        // No active event, or a hidden frame, stops all per-frame work.
        if (!OnlineUnlimitedNow)
        {
            return;
        }

        if (!onlineUnlimitedMessageFrame.gameObject.activeSelf)
        {
            return;
        }

        // 残り時間表示
        RestTimeRec();

        // 終了削除
        if (OnlineUnlimitedRestTimer < 0)
        {
            // Hiding the frame and clearing the flag makes later frames return early, though the
            // text is still moved once more this frame.
            onlineUnlimitedMessageFrame.gameObject.SetActive(false);

            OnlineUnlimitedNow = false;
        }

        // メッセージ移動
        MoveComment();
    }

    /// <summary>
    /// コメント流す設定
    /// </summary>
    void SetupMoveComment()
    {
        // Width is estimated as font size times character count, e.g. size 30 and 20 characters
        // gives 600.
        int fontsize = onlineUnlimitedMessageText.fontSize;
        int messageCount = onlineUnlimitedMessageText.text.Length;

        commentTextRect.sizeDelta = new Vector2(fontsize * messageCount,commentTextRect.sizeDelta.y);

        // textWidthのぶんみぎに移動
        Vector2 maskRectSize = commentMaskRect.sizeDelta;

        // Start x is half the text width plus half the mask width; with 600 and an 800 mask that
        // is 700, which puts the text just beyond the mask's right side when both are centred.
        float amount = commentTextRect.sizeDelta.x / 2;
        amount += maskRectSize.x / 2;

        commentTextRect.transform.localPosition = new Vector3(amount, 0, 0);
    }

    /// <summary>
    /// コメントの移動
    /// </summary>
    void MoveComment()
    {
        Vector2 maskRectSize = commentMaskRect.sizeDelta;

        float left = commentTextRect.sizeDelta.x / 2;
        left += maskRectSize.x / 2;

        // Negative so the text moves left; at commentSpeed 1 it travels 60 units per second at any
        // frame rate.
        float amount = commentSpeed * Time.deltaTime * 60 * -1;

        commentTextRect.transform.localPosition += new Vector3(amount, 0, 0);

        // 左から遠くにいったらまた動き開始
        if (commentTextRect.transform.localPosition.x < -left)
        {
            // Once x passes the negative of the same half-width sum (e.g. -700), the width is
            // recomputed from the current text and the text is placed back at the right.
            SetupMoveComment();
        }
    }
}


namespace JALNEDOR
{
    /// <summary>
    /// Hands the OnlineUnlimitedMaster endpoint URL and both callbacks to a JsonController; the
    /// caller ignores the returned controller.
    /// </summary>
    public class OnlineUnlimitedMasterGet
    {
        /// <summary>
        /// オンライン無制限マスター取得
        /// </summary>
        public JALNEDOR.Json.JsonController<OnlineUnlimitedMasterJson> GetOnlineUnlimitedMasterList(Action<OnlineUnlimitedMasterJson> success, Action failure)
        {
            return new JALNEDOR.Json.JsonController<OnlineUnlimitedMasterJson>(Url.OnlineUnlimitedMaster("GetOnlineUnlimitedMaster"),
                success, failure);
        }
    }

    [Serializable]
    public class OnlineUnlimitedMasterJson : Json.JsonBase
    {
        /// <summary>
        /// Entries in server order; OnlineUnlimitedManager uses the first one that qualifies.
        /// </summary>
        public List<OnlineUnlimitedMaster> list;
    }
}

/// <summary>
/// One event row as serialized; the manager compares active, message_active and event_type against
/// 1, and the times stay strings until read through the properties.
/// </summary>
[Serializable]
public class OnlineUnlimitedMaster
{

    public int id;
    public int active;
    public int message_active;
    public string event_name;
    public int event_type;

    public string message_jp;
    public string message_en;
    public string message_cn;

    public string start_dateTime;
    public string end_dateTime;
    public string app_ver;

    /// <summary>
    /// Parsed on every read; null or empty text yields DateTime.MinValue.
    /// </summary>
    public System.DateTime StartDateTime
    {
        get
        {
            var dt = new DateTime();

            if(string.IsNullOrEmpty(start_dateTime) == false)
            {
                dt = System.DateTime.Parse(start_dateTime);
            }

            return dt;
        }
    }
    /// <summary>
    /// Same rule as StartDateTime: null or empty text gives DateTime.MinValue.
    /// </summary>
    public System.DateTime EndDateTime
    {
        get
        {
            var dt = new DateTime();

            if (string.IsNullOrEmpty(end_dateTime) == false)
            {
                dt = System.DateTime.Parse(end_dateTime);
            }

            return dt; ;
        }
    }

    public OnlineUnlimitedMaster(int id, int active,int message_active, string event_name, int event_type, string message_jp, string message_en, string message_cn, string start_dateTime, string end_dateTime,string app_ver)
    {
        this.id = id;
        this.active = active;
        this.message_active = message_active;
        this.event_name = event_name;
        this.event_type = event_type;
        this.message_jp = message_jp;
        this.message_en = message_en;
        this.message_cn = message_cn;
        this.start_dateTime = start_dateTime;
        this.end_dateTime = end_dateTime;
        this.app_ver = app_ver;
    }
}
