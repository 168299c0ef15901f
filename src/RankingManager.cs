/*
 * Drives the ranking screen. Start and the tab handlers all lead to RankingInitialize, which
 * clears the old rows, hides the tab for the chosen type, sets rankingTime for that type and
 * starts GenerateItem. That coroutine requests the list and discards answers that belong to a
 * superseded request. It then builds up to rankMax rows with shared ranks for equal scores, loads
 * the top three profiles and fills the player's own row from locally saved scores. The generation
 * view lists each past month since RankingStartDate, and choosing one sets rankingTime and reloads
 * with the Generation type. Static methods keep the local monthly and daily win counts, resetting
 * them when the saved period has passed and sending the ranking after a win.
 */
using JALNEDOR;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ランキングの表示マネージャー
/// </summary>
public class RankingManager : MonoBehaviour
{
    public enum RankingType
    {
        Daily,
        Month1,
        Month2,
        Generation,
    }

    /// <summary>
    /// Cap on rows built and on ranks shown for the player; a rank above it, such as the 999
    /// placeholder, displays as ---.
    /// </summary>
    private const int rankMax = 100;

    /// <summary>
    /// プレイヤーランクテキスト
    /// </summary>
    [SerializeField]
    Text userRankText;

    /// <summary>
    /// プレイヤースコアテキスト
    /// </summary>
    [SerializeField]
    Text userScoreText;

    /// <summary>
    /// プレイヤー名テキスト
    /// </summary>
    [SerializeField]
    Text userNameText;

    /// <summary>
    /// ランキング
    /// </summary>
    [SerializeField]
    RankingItem rankingItemOrigin;

    /// <summary>
    /// ランキングを表示するところ
    /// </summary>
    [SerializeField]
    GameObject rankingDialog;

    /// <summary>
    /// ロード
    /// </summary>
    [SerializeField]
    GameObject loadObj;

    /// <summary>
    /// スコアをのせる場所
    /// </summary>
    [SerializeField]
    GameObject myDatatextParent;
    /// <summary>
    /// Only the second entry is visible while a request is pending, and only the first after rows
    /// arrive, so at least two entries are needed.
    /// </summary>
    [SerializeField]
    GameObject[] rankingButton;

    /// <summary>
    /// タイプ
    /// </summary>
    public RankingType rankingType = RankingType.Daily;

    /// <summary>
    /// 日付
    /// </summary>
    public DateTime rankingTime = default(DateTime);

    /// <summary>
    /// Indexed by RankingType value; the tab of the current type is hidden and the rest are shown.
    /// </summary>
    [SerializeField]
    GameObject[] rankingTabButton;

    /// <summary>
    /// 名前入れるところ
    /// </summary>
    [SerializeField]
    InputField registerInputField;

    /// <summary>
    /// 名前登録のダイアログ
    /// </summary>
    [SerializeField]
    GameObject registerNameDialog;

    /// <summary>
    /// なし表示テキスト
    /// </summary>
    [SerializeField]
    Text noneDataText;
    /// <summary>
    /// サーバーエラー
    /// </summary>
    [SerializeField]
    Text serverErrorText;

    /// <summary>
    /// Replaced by the server list on each successful fetch; for Daily, score holds the daily count
    /// after the swap in GenerateItem.
    /// </summary>
    private List<JALNEDOR.RankingDto> rankingDataList = new List<JALNEDOR.RankingDto>();
    /// <summary>
    /// Incremented by each GenerateItem; callbacks and the wait loop compare their captured id with
    /// it, so only the newest request updates the UI.
    /// </summary>
    private int rankingRequestId = 0;
    /// <summary>
    /// Rows in the same order as rankingDataList, which the tie logic relies on; ListClear destroys
    /// and empties them.
    /// </summary>
    private List<RankingItem> rankingItemList = new List<RankingItem>();
    /// <summary>
    /// Built on the first entry to the generation view and kept afterwards.
    /// </summary>
    private List<RankingGenerationItem> rankingGenerationItemList = new List<RankingGenerationItem>();
    /// <summary>
    /// First month counted by the generation list; each item's number is its MonthDiff from this
    /// date plus one.
    /// </summary>
    private DateTime RankingStartDate = new DateTime(2018, 3, 1);

    /// <summary>
    /// ランキングの世代のオリジナル
    /// </summary>
    [SerializeField]
    RankingGenerationItem rankingGenerationItemOrigin;

    /// <summary>
    /// 選択のスクローラーにするかどうか
    /// </summary>
    private bool isGeneration = false;

    /// <summary>
    /// ノーマルのランキング表示オブジェクト
    /// </summary>
    [SerializeField]
    GameObject scrollParentNormal;

    /// <summary>
    /// 世代別のなのでオブジェクト
    /// </summary>
    [SerializeField]
    GameObject scrollParentGenerationSelect;

    /// <summary>
    /// プロフィール表示
    /// </summary>
    [SerializeField]
    OnlineVsProfile onlineVsProfile;

    /// <summary>
    /// Panels for the first three ranked players; TopRankingAvatarSet needs at least three.
    /// </summary>
    [SerializeField]
    OnlineVsProfile[] avatarOnlineVsProfileList;

    /// <summary>
    /// Medal objects for ranks 1 to 3 on the player's own row.
    /// </summary>
    [SerializeField]
    private List<GameObject> rankGameObject;

    [SerializeField]
    private Image languageImage;

    /// <summary>
    /// ユーザースコア
    /// </summary>
    public int UserScore
    {
        get
        {
            // Daily uses the daily count; every other type, including Month2 and Generation, shows
            // the monthly count.
            int userScore = SaveData.OnlineRankingMonthlyScore;
            if (rankingType == RankingType.Daily)
            {
                userScore = SaveData.OnlineRankingDailyScore;
            }

            return userScore;
        }
    }

	private void Start ()
    {
        // The template row stays hidden; clones are activated one by one.
        rankingItemOrigin.gameObject.SetActive(false);
        userRankText.text = "---";
        userScoreText.text = "---";

        userNameText.text = SaveData.UserName;

        // Reset before the first load so the player's row shows counts for the current day and
        // month.
        RankingScoreResetCheck();

        RankingInitialize();
    }

    /// <summary>
    /// 生成
    /// </summary>
    private IEnumerator GenerateItem()
    {
        bool finish = false;
        // Captures a new id so that older callbacks still in flight can tell they are stale.
        int requestId = ++rankingRequestId;

        loadObj.SetActive(true);
        myDatatextParent.SetActive(false);

        foreach (var item in rankingButton)
        {
            item.SetActive(false);
        }
        rankingButton[1].SetActive(true);

        // Passes 1 as the second argument for Daily and 0 for the other types, with rankingTime
        // selecting the period.
        JALNEDOR.Ranking.GetRankingList(rankingTime, rankingType == RankingType.Daily ? 1 : 0, (json) =>
        {
            if (requestId != rankingRequestId)
            {
                return;
            }

            // なしデータ
            if (json.rankingList == null || json.rankingList.Count == 0)
            {
                // 999 exceeds rankMax, so the player's rank shows as ---; loadObj is hidden once
                // the wait loop sees finish.
                SetUserText(999);

                finish = true;
                noneDataText.gameObject.SetActive(true);
                return;
            }

            foreach (var item in rankingButton)
            {
                item.SetActive(false);
            }
            rankingButton[0].SetActive(true);

            // アイテム表示
            rankingDataList = json.rankingList;

            // トップランキングのアバターを設定
            TopRankingAvatarSet();

            // 日間の場合はスコアを日間をスコアにする
            var listCount = rankingDataList.Count;
            // For Daily, the monthly total moves to score_month and score takes the daily count,
            // so both the display and the tie comparison below use daily wins.
            if (rankingType == RankingType.Daily)
            {
                for (int i = 0; i < listCount; i++)
                {
                    if (rankingDataList[i] != null)
                    {
                        rankingDataList[i].score_month = rankingDataList[i].score;
                        rankingDataList[i].score = rankingDataList[i].score_daily;
                    }
                }
            }

            int userScore = UserScore;

            // Stays 999 when the player is not among the first rankMax entries.
            int rank = 999; // ユニークなので順位999
            int maxCount = rankingDataList.Count;
            if (maxCount > rankMax)
            {
                maxCount = rankMax;
            }
            // Equal scores share the previous row's rank and the next distinct score takes its
            // position, e.g. scores 10, 10, 8 give ranks 1, 1, 3. This reads rankingItemList[i -
            // 1], which matches index i - 1 because ListClear emptied the list before this
            // request.
            for (int i = 0; i < maxCount; i++)
            {
                RankingItem ms = Instantiate(rankingItemOrigin);
                // Cloned rows go under the template's parent and copy its local scale.
                ms.transform.SetParent(rankingItemOrigin.transform.parent);
                ms.transform.localScale = rankingItemOrigin.transform.localScale;
                ms.gameObject.SetActive(true);
                if (i > 0)
                {
                    if (rankingDataList[i].score == rankingDataList[i - 1].score)
                    {
                        ms.SetInfo(rankingItemList[i - 1].rank, rankingDataList[i]);

                        if(rankingDataList[i].generate_id == SaveData.GenerateId)
                        {
                            rank = rankingItemList[i - 1].rank;
                        }
                    }
                    else
                    {
                        ms.SetInfo(i + 1, rankingDataList[i]);

                        if (rankingDataList[i].generate_id == SaveData.GenerateId)
                        {
                            rank = i + 1;
                        }
                    }
                }
                else
                {
                    ms.SetInfo(i + 1, rankingDataList[i]);

                    if (rankingDataList[i].generate_id == SaveData.GenerateId)
                    {
                        rank = i + 1;
                    }
                }

                rankingItemList.Add(ms);
            }

            SetUserText(rank);

            finish = true;
            noneDataText.gameObject.SetActive(false);
            serverErrorText.gameObject.SetActive(false);
        }, 
        () =>
        {
            if (requestId != rankingRequestId)
            {
                return;
            }

            // A failed request also shows the placeholder rank, plus the server error text.
            SetUserText(999);

            finish = true;
            serverErrorText.gameObject.SetActive(true);
        });

        // If a newer request starts while this one waits, this coroutine exits without hiding
        // loadObj and leaves that to the newer one.
        while (finish == false)
        {
            if (requestId != rankingRequestId)
            {
                yield break;
            }
            yield return null;
        }

        loadObj.SetActive(false);
    }

    /// <summary>
    /// ユーザーの順位と得点を表示する
    /// </summary>
    void SetUserText(int rank)
    {
        myDatatextParent.SetActive(true);
        // Any rank above rankMax, including 999, becomes ---.
        if (rank > rankMax)
        {
            userRankText.text = "---";
        }
        else
        {
            userRankText.text = rank.ToString() + "位";
            if (Language.NowLanguage == Language.LANGUAGE.English)//英語
            {
                if (rank == 1)
                {
                    userRankText.text = rank.ToString() + "st";
                }
                else if (rank == 2)
                {
                    userRankText.text = rank.ToString() + "nd";
                }
                else
                {
                    userRankText.text = rank.ToString() + "th";
                }
            }
        }
        // The score comes from local saved data through UserScore, not from the server list.
        userScoreText.text = UserScore.ToString("N0") + "勝";
        if (Language.NowLanguage == Language.LANGUAGE.English)//英語
        {
            userScoreText.text = UserScore.ToString("N0") + "wins";
        }

        userNameText.text = SaveData.UserName;

        // Same medal rule as the list rows: ranks 1 to 3 swap the number for a medal.
        if (rank == 1)
        {
            rankGameObject[0].gameObject.SetActive(true);
            rankGameObject[1].gameObject.SetActive(false);
            rankGameObject[2].gameObject.SetActive(false);
            userRankText.gameObject.SetActive(false);
        }
        else if (rank == 2)
        {
            rankGameObject[0].gameObject.SetActive(false);
            rankGameObject[1].gameObject.SetActive(true);
            rankGameObject[2].gameObject.SetActive(false);
            userRankText.gameObject.SetActive(false);
        }
        else if (rank == 3)
        {
            rankGameObject[0].gameObject.SetActive(false);
            rankGameObject[1].gameObject.SetActive(false);
            rankGameObject[2].gameObject.SetActive(true);
            userRankText.gameObject.SetActive(false);
        }
        else
        {
            rankGameObject[0].gameObject.SetActive(false);
            rankGameObject[1].gameObject.SetActive(false);
            rankGameObject[2].gameObject.SetActive(false);
            userRankText.gameObject.SetActive(true);
        }

        // LOCALE
        // 国旗
        if (string.IsNullOrEmpty(Application.systemLanguage.ToString()))
        {
            languageImage.gameObject.SetActive(false);
        }
        else
        {
            Sprite sprite = null;
            for (int i = 0; i < rankingItemOrigin.languageSpriteList.Count; i++)
            {
                if (Application.systemLanguage.ToString() == rankingItemOrigin.languageSpriteList[i].name)
                {
                    sprite = rankingItemOrigin.languageSpriteList[i];
                    break;
                }
            }

            if (sprite == null)
            {
                languageImage.gameObject.SetActive(false);
            }
            else
            {
                languageImage.sprite = sprite;
                languageImage.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// リスト初期化
    /// </summary>
    void ListClear()
    {
        // Destroys only the clones; the template is not in this list.
        foreach (var item in rankingItemList)
        {
            Destroy(item.gameObject);
        }

        rankingItemList.Clear();

        rankingDataList.Clear();
    }

    /// <summary>
    /// ランキングタイプ変更時
    /// </summary>
    public void RankingChange(int type)
    {
        // type is a RankingType index from a UI button: 0 Daily, 1 Month1, 2 Month2, 3 Generation.
        rankingType = (RankingType)type;

        RankingInitialize();
    }

    /// <summary>
    /// ランキング初期化
    /// </summary>
    public void RankingInitialize()
    {
        // Always returns to the normal list view, including when reloading for a chosen generation
        // month.
        isGeneration = false;
        GenerationCheck();

        noneDataText.gameObject.SetActive(false);
        serverErrorText.gameObject.SetActive(false);

        // Clearing before GenerateItem keeps rankingItemList aligned with the next data list.
        ListClear();

        for (int i = 0; i < rankingTabButton.Length; i++)
        {
            if ((int)rankingType == i)
            {
                rankingTabButton[i].gameObject.SetActive(false);
            }
            else
            {
                rankingTabButton[i].gameObject.SetActive(true);
            }
        }

        // Daily and Month1 use the current login time, Month2 uses one month earlier, and
        // Generation keeps the month set by GenerationTimeSet.
        switch (rankingType)
        {
            case RankingType.Daily:
                rankingTime = LoginTimer.NowDateTime;
                break;
            case RankingType.Month1:
                rankingTime = LoginTimer.NowDateTime;
                break;
            case RankingType.Month2:
                rankingTime = LoginTimer.NowDateTime;
                rankingTime = rankingTime.AddMonths(-1);
                break;
            case RankingType.Generation:
                break;
        }

        StartCoroutine(GenerateItem());
    }

    /// <summary>
    /// 名前登録ボタン
    /// </summary>
    public void NameRegistration()
    {
        // An empty name is ignored and the dialog stays open.
        if (registerInputField.text.Length > 0)
        {
            // Saved locally first; the server copy is only updated when a generate id exists, and
            // a successful update reloads the list.
            SaveData.UserName = registerInputField.text;
            PlayerPrefs.Save();

            registerNameDialog.SetActive(false);

            // 世代IDが登録済みなら更新処理
			if(string.IsNullOrEmpty (SaveData.GenerateId) == false)
			{
                // オンラインランキングのアップデート
				JALNEDOR.Ranking.UpDateRankingNameList ((json) =>
                    {
                        // 再度再取得して表示更新
                        RankingInitialize ();
                    }, null);

                // ユーザー情報アップデート
				Online.UpdateAll ();
			}
        }
    }

    /// <summary>
    /// スコアの記録をします
    /// スコアをプラスしてデータを送る
    /// </summary>
    public static void RankingScorePlusCheck(bool win)
    {
        // With sending disabled nothing happens, not even the local count or the date reset.
        if(ServerSave.RankingSendSetting == 0)
        {
            return;
        }

        // ランキングスコアリセット
        RankingScoreResetCheck();

        // スコアをインクリメントして記録
        if(win)
        {
            // The reset check runs first, so a win in a new period starts from zero: a monthly 40
            // from last month becomes 0 and then 1. Losses change no counts.
            SaveData.OnlineRankingMonthlyScore++;
            SaveData.OnlineRankingDailyScore++;
            PlayerPrefs.Save();

            // The send takes no callbacks; without a generate id the win is only kept locally.
            if (string.IsNullOrEmpty(SaveData.GenerateId)== false)
            {
                // ランキング送信
                // すでに生成しているidはある前提
                JALNEDOR.Ranking.InsertRankingList(null, null);
            }
        }
    }

    /// <summary>
    /// 日にち確認してランキングスコアをリセット
    /// </summary>
    public static void RankingScoreResetCheck()
    {
        // オンラインランキング記録日が書いていない場合現在時刻を記録
        if (string.IsNullOrEmpty(SaveData.OnlineRankingMonthlyDateTime))
        {
            // Missing dates are seeded with the current time, so a fresh install gets no reset on
            // this call.
            SaveData.OnlineRankingMonthlyDateTime = LoginTimer.NowDateTime.ToString();
        }

        if (string.IsNullOrEmpty(SaveData.OnlineRankingDailyDateTime))
        {
            SaveData.OnlineRankingDailyDateTime = LoginTimer.NowDateTime.ToString();
        }

        // 月間スコアリセット
        var onlineRankingMonthlyDateTime = new DateTime();
        // A value DateTime.Parse cannot read leaves DateTime.MinValue, which forces a reset below.
        try
        {
            onlineRankingMonthlyDateTime = DateTime.Parse(SaveData.OnlineRankingMonthlyDateTime);
        }
        catch
        {
            Debug.LogError("変換エラー");
        }
        // The year followed by the two-digit month gives a number that grows across year ends:
        // month 12 of year N is N*100+12 and month 1 of year N+1 is N*100+101. MinValue gives 101.
        var onlineRankingMonthlyDateString = onlineRankingMonthlyDateTime.Year.ToString() + onlineRankingMonthlyDateTime.Month.ToString("00");
        var onlineRankingMonthlyDateInt = int.Parse(onlineRankingMonthlyDateString);
        var onlineRankingMonthlyDateString2 = LoginTimer.NowDateTime.Year.ToString() + LoginTimer.NowDateTime.Month.ToString("00");
        var onlineRankingMonthlyDateInt2 = int.Parse(onlineRankingMonthlyDateString2);

		// Only a later month resets; a device clock moved back keeps the score.
		if (onlineRankingMonthlyDateInt2 > onlineRankingMonthlyDateInt)
		{
			SaveData.OnlineRankingMonthlyScore = 0;
			SaveData.OnlineRankingMonthlyDateTime = LoginTimer.NowDateTime.ToString ();
			Debug.Log ("月 スコアリセット");
		}

        // 日間スコアリセット
        var oneRankingDailyDateTime = new DateTime();
        try
        {
            oneRankingDailyDateTime = DateTime.Parse(SaveData.OnlineRankingDailyDateTime);
        }
        catch
        {
            Debug.LogError("変換エラー");
        }
        // Compares calendar days only, so any time on a later day resets and other times on the
        // same day do not.
        var onlineRankingDailyDate = oneRankingDailyDateTime.Date;
        var onlineRankingDailyDateNow = LoginTimer.NowDateTime.Date;

		if (onlineRankingDailyDateNow > onlineRankingDailyDate)
		{
			SaveData.OnlineRankingDailyScore = 0;
			SaveData.OnlineRankingDailyDateTime = LoginTimer.NowDateTime.ToString ();
			Debug.Log ("日 スコアリセット");
		}

        // Saves whether or not anything changed.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 世代ボタン
    /// </summary>
    public void RankingGenerationChangeButton()
    {
        // Sets Generation before GenerationCheck so the month selector is shown and the Generation
        // tab is hidden.
        isGeneration = true;
        rankingType = RankingType.Generation;
        GenerationCheck();

        noneDataText.gameObject.SetActive(false);
        serverErrorText.gameObject.SetActive(false);

        // 設定世代生成
        DateTime dateTimeNow = LoginTimer.NowDateTime;

        // Month items are created only on the first visit; later visits reuse them with the months
        // they were created for.
        if(rankingGenerationItemList == null || rankingGenerationItemList.Count == 0)
        {
            rankingGenerationItemOrigin.gameObject.SetActive(false);

            // Walks back one month at a time, newest first, and leaves out the current month.
            // Three months after RankingStartDate's month gives items numbered 3, 2 and 1 for the
            // three months before now; MonthDiff then reaches 0 and the loop stops.
            while (MonthDiff(dateTimeNow, RankingStartDate) > 0 && dateTimeNow > RankingStartDate)
            {
                dateTimeNow = dateTimeNow.AddMonths(-1);

                RankingGenerationItem rankingGenerationItem = Instantiate(rankingGenerationItemOrigin);
                rankingGenerationItem.transform.SetParent(rankingGenerationItemOrigin.transform.parent);
                rankingGenerationItem.transform.localScale = rankingGenerationItemOrigin.transform.localScale;
                rankingGenerationItem.gameObject.SetActive(true);

                rankingGenerationItem.SetInfo(MonthDiff(dateTimeNow, RankingStartDate) + 1, dateTimeNow);

                rankingGenerationItemList.Add(rankingGenerationItem);
            }
        }

        // There are no items when the current month is RankingStartDate's month or earlier.
        if (rankingGenerationItemList == null || rankingGenerationItemList.Count == 0)
        {
            noneDataText.gameObject.SetActive(true);
        }

        for (int i = 0; i < rankingTabButton.Length; i++)
        {
            if ((int)rankingType == i)
            {
                rankingTabButton[i].gameObject.SetActive(false);
            }
            else
            {
                rankingTabButton[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 世代で過去ランキングをみる場合に時間設定する
    /// </summary>
    public void GenerationTimeSet(DateTime dateTime)
    {
        // rankingType is already Generation here, so RankingInitialize keeps this time and reloads
        // the list for that month.
        rankingTime = dateTime;

        RankingInitialize();
    }

    /// <summary>
    /// 該当日時が当月から何か月前なのか取得
    /// </summary>
    public int MonthDiff(DateTime dTime1, DateTime dTime2)
    {
        // Counts calendar month boundaries in either argument order and ignores days: month 11 of
        // year N and month 2 of year N+1 give 2 + 12 - 11 = 3.
        int iMonth = 0;
        DateTime dTimeST = DateTime.MinValue;
        DateTime dTimeEN = DateTime.MaxValue;

        if (dTime1 < dTime2)
        {
            dTimeST = dTime1;
            dTimeEN = dTime2;
        }
        else
        {
            dTimeST = dTime2;
            dTimeEN = dTime1;
        }

        iMonth = (int)dTimeEN.Month + ((dTimeEN.Year - dTimeST.Year) * 12) - (int)dTimeST.Month;

        return iMonth;
    }

    /// <summary>
    /// 世代ランキング表示してるかどうか
    /// </summary>
    private void GenerationCheck()
    {
        // 各表示オブジェクトのon,off
        scrollParentNormal.gameObject.SetActive(isGeneration == false);
        // Exactly one of the two scroll areas is visible.
        scrollParentGenerationSelect.gameObject.SetActive(isGeneration == true);
    }

    /// <summary>
    /// プロフイールをひらく(プレイヤー情報)
    /// </summary>
    public void ProfileOpenButtonUser()
    {
        // Does nothing until the player has a generate id.
        if(string.IsNullOrEmpty(SaveData.GenerateId) == false)
        {
            StartCoroutine(ProfileOpenRoutine(SaveData.GenerateId, onlineVsProfile));
        }
    }

    /// <summary>
    /// プロフイールをひらく
    /// </summary>
    public void ProfileOpenButton(string generate_id)
    {
        StartCoroutine(ProfileOpenRoutine(generate_id, onlineVsProfile));
    }

    /// <summary>
    /// プロフイールをひらく
    /// </summary>
    private IEnumerator ProfileOpenRoutine(string generate_id,OnlineVsProfile ovp)
    {
        // There is no request id here, so several profile loads can run at once, each writing only
        // to the panel it was given.
        loadObj.SetActive(false);

        noneDataText.gameObject.SetActive(false);
        serverErrorText.gameObject.SetActive(false);

        bool finish = false;

        JALNEDOR.Ranking.GetUserProfileList(generate_id, (json) =>
        {
            // 該当のIDがない場合無視
            if (json.userList == null || json.userList.Count == 0 || json.userList[0] == null)
            {
                // An unknown id leaves the panel as it was.
                finish = true;
                return;
            }

            // Copies the profile fields into an OnlineDto for the panel's Initialize call.
            OnlineDto dto = new OnlineDto();
            var user = json.userList[0];

            dto.id = user.id;
            dto.generate_id = user.generate_id;
            dto.name = user.name;
            dto.rank = user.rank;
            dto.rate = user.rate;
            dto.count_all = user.count_all;
            dto.count_win = user.count_win;
            dto.win_consective = user.win_consective;
            dto.tactics = user.tactics;
            dto.log_battle = user.log_battle;
            dto.icon = user.icon;

            ovp.Initialize(dto, -1, false, false);
            ovp.gameObject.SetActive(true);

            finish = true;

            noneDataText.gameObject.SetActive(false);
            serverErrorText.gameObject.SetActive(false);
        }, 
        () =>
        {
            // A failed request only ends the wait, and nothing is shown.
            finish = true;
        });

        while (finish == false)
        {
            yield return null;
        }

        loadObj.SetActive(false);
    }

    /// <summary>
    /// トップランカーのアバターを設定
    /// </summary>
    private void TopRankingAvatarSet()
    {
        if (rankingDataList == null)
        {
            return;
        }

        // Hides all avatar panels first, so a shorter new list leaves no old top players visible.
        for (int i = 0; i < avatarOnlineVsProfileList.Length; i++)
        {
            avatarOnlineVsProfileList[i].gameObject.SetActive(false);
        }

        // Starts up to three independent profile fetches, one for each available top entry.
        if (rankingDataList.Count > 0)
        {
            StartCoroutine(ProfileOpenRoutine(rankingDataList[0].generate_id, avatarOnlineVsProfileList[0]));
        }

        if (rankingDataList.Count > 1)
        {
            StartCoroutine(ProfileOpenRoutine(rankingDataList[1].generate_id, avatarOnlineVsProfileList[1]));
        }

        if(rankingDataList.Count > 2)
        {
            StartCoroutine(ProfileOpenRoutine(rankingDataList[2].generate_id, avatarOnlineVsProfileList[2]));
        }
    }

    /// <summary>
    /// タイトルに戻る
    /// </summary>
    public void TitleButton()
    {
        // Switches to the Title scene by the enum value's name.
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString ());
    }

}
