/*
 * Shows the local player's online record after a match and animates the change. Initialize fills
 * the card from SaveData but displays the pre-match rank and rate passed in, builds history rows
 * from the saved log, hides the last row and starts ResultTextCoroutine. The coroutine reveals
 * that row and shows the rate difference. It then steps the displayed rate toward
 * SaveData.OnlineRate one frame at a time, and swaps in the new rank label with an animation if it
 * changed. onlineRate, ratePlus and rateChangeInt carry values from Initialize into the coroutine.
 * In friend mode the object disables itself, both on enable and in Initialize.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class ResultMyPage : MonoBehaviour {
    [SerializeField] private MyPageData myPageDataPrefab;
    [SerializeField] private Text userNameText;
    [SerializeField] private Text userRankText;
    [SerializeField] private Text userRateText;
    [SerializeField] private Text userBattleWinCountText;
    [SerializeField] private Text userWinParcentText;
    [SerializeField] private Text userWinConsectiveText;
    [SerializeField] private PlayHistory playHistoryOriginal;

    private List<PlayHistory> playHistoryList;
    [SerializeField] private Image iconOriginal;
    private List<Image> iconImageList;

    int onlineRank;
    int onlineRate;

    private PlayHistory lastPlayHistory;


    bool ratePlus;
    int rateChangeInt;
    [SerializeField] private Text plusRateText;
    [SerializeField] private Text plusRateAdjustText;
    private AvatarItem avatarItem;

    private void OnEnable()
    {
        if(NetworkManagerCustom.FriendMode)
        {
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// SaveData.OnlineRate is treated as the new rate, so oldRate 1500 with a saved 1530 gives
    /// rateChangeInt 30.
    /// </summary>
    public void Initialize(int oldRank, int oldRate)
    {
        if (NetworkManagerCustom.FriendMode)
        {
            this.gameObject.SetActive(false);
            return;
        }
        rateChangeInt = SaveData.OnlineRate - oldRate;
        string nameString = SaveData.UserName;
        onlineRank = oldRank;
        onlineRate = oldRate;
        int countAll = SaveData.OnlineCountAll;
        int countWin = SaveData.OnlineCountWin;
        int winConsective = SaveData.OnlineWinConsective;
        string battleLog = SaveData.OnlineBattleLog;
        string iconString = SaveData.OnlineIcon;

        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref userRateText);
            FontManager.Incetanse.ChinieseSet(ref userBattleWinCountText);
            FontManager.Incetanse.ChinieseSet(ref userWinParcentText);
        }

        userNameText.text = nameString;
        FontManager.Incetanse.ChinieseSet(ref userRankText);
        // The label starts at the old rank; the coroutine compares against this text to decide
        // whether to play the rank animation.
        userRankText.text = (Language.NowLanguage == Language.LANGUAGE.Japanese) ? MyPageData.RankMaster[onlineRank].rankString : MyPageData.RankMaster[onlineRank].rankStringEN;
        FontManager.Incetanse.ChinieseSet(ref userRateText);
        string rateString = "レート ";

        rateString = Localization.GetText("268");

        userRateText.text = rateString + onlineRate;
        FontManager.Incetanse.ChinieseSet(ref userBattleWinCountText);
        string battleString = "戦";
        battleString = Localization.GetText("269");

        string winString = "勝";
        winString = Localization.GetText("270");

        userBattleWinCountText.text = countAll + battleString + " " + countWin + winString;

        FontManager.Incetanse.ChinieseSet(ref userWinParcentText);
        string winParcentString = "勝率";
        winParcentString = Localization.GetText("91").Replace("\n", " ") + " ";

        // Truncates like the profile card; 0/0 gives NaN, so both counts being 0 is forced to 0.
        int winParcent = (int)(((float)countWin / (float)countAll) * 100f);
        if (countWin == 0 && countAll == 0)
        {
            winParcent = 0;
        }

        userWinParcentText.text = winParcentString + winParcent + "%";

        if (winConsective > 0)
        {
            userWinConsectiveText.text = winConsective.ToString();
            userWinConsectiveText.gameObject.SetActive(true);
        }
        else
        {
            userWinConsectiveText.gameObject.SetActive(false);
        }

        if (!string.IsNullOrEmpty(battleLog))
        {
            // Rows are built only while the list is null or empty, so a second call on the same
            // object keeps the earlier rows.
            if (playHistoryList == null || playHistoryList.Count == 0)
            {
                playHistoryList = new List<PlayHistory>();
                char style = ',';
                char underBar = '_';
                string[] spritStrings = battleLog.Split(style);
                for (int i = 0; i < spritStrings.Length; i++)
                {
                    if (string.IsNullOrEmpty(spritStrings[i]))
                    {
                        continue;
                    }
                    string[] strings = spritStrings[i].Split(underBar);
                    int rankId = int.Parse(strings[0]);
                    int result = int.Parse(strings[1].ToString());
                    PlayHistory ph = Instantiate(playHistoryOriginal);
                    ph.transform.parent = playHistoryOriginal.transform.parent;
                    ph.transform.localScale = playHistoryOriginal.transform.localScale;
                    ph.transform.localPosition = new Vector3(playHistoryOriginal.transform.localPosition.x, playHistoryOriginal.transform.localPosition.y, playHistoryOriginal.transform.localPosition.z);
                    string rankString = (Language.NowLanguage == Language.LANGUAGE.Japanese) ? MyPageData.RankMaster[rankId].rankString : MyPageData.RankMaster[rankId].rankStringEN;
                    ph.Initialize(rankString, result);
                    ph.gameObject.SetActive(true);
                    ph.name = i.ToString();

                    playHistoryList.Add(ph);
                    // Ends on the last non-empty log entry; that row is hidden below until the
                    // coroutine reveals it.
                    lastPlayHistory = ph;
                }

            }
        }

        lastPlayHistory.gameObject.SetActive(false);

        // The avatar is built once per object. Both sides of the name and icon check come from
        // SaveData, so the saved sex type is the one loaded.
        if (avatarItem == null)
        {
            string userIconString = string.Empty;
            int sexType = 1;
            if(nameString == SaveData.UserName && iconString == SaveData.OnlineIcon)
            {
                userIconString = SaveData.OnlineIcon;
                sexType = SaveData.OnlineIconSexType;
            }
            else
            {
                userIconString = iconString;
                sexType = 1;
            }
            AvatarData loadAvatarData = AvatarManager.AvatarLoad(userIconString, sexType);
            AvatarItem ai = Instantiate(myPageDataPrefab.avatarItem);
            ai.transform.parent = iconOriginal.transform.parent;
            ai.transform.localScale = myPageDataPrefab.avatarItem.transform.localScale * 0.95f;
            ai.transform.localPosition = iconOriginal.transform.localPosition;
            ai.Initialize(loadAvatarData, true, true);
            ai.gameObject.SetActive(true);

            avatarItem = ai;
        }

        // A starting rate at or above OnlineMaster.MaxRate is coloured blue (RGB 1, 34, 255).
        if (onlineRate >= OnlineMaster.MaxRate)
        {
            userRateText.color = new Color(1/255f, 34/255f, 255/255f, 1);
        }

        // Equal rates take the rising branch. There, 1500 toward 1500 steps to 1501, is clamped
        // back to 1500 and ends the loop on its first pass.
        if (SaveData.OnlineRate >= onlineRate)
        {
            ratePlus = true;
        }
        else
        {
            ratePlus = false;
        }

        // Unity cannot start a coroutine on an inactive GameObject, so the animation is skipped
        // when this object is inactive.
        if (this.gameObject.activeSelf)
        {
            StartCoroutine(ResultTextCoroutine());
        }
	}

    IEnumerator ResultTextCoroutine()
    {
        yield return new WaitForSeconds(1f);
        lastPlayHistory.gameObject.SetActive(true);
        lastPlayHistory.GetComponent<Animator>().enabled = true;

        lastPlayHistory.transform.parent.gameObject.SetActive(false);
        lastPlayHistory.transform.parent.gameObject.SetActive(true);

        if(rateChangeInt >= 0)
        {
            plusRateText.text = "+" + rateChangeInt.ToString();
            plusRateText.color = new Color(1 / 255f, 34 / 255f, 255 / 255f, 1);
            // A gain of 100 or more is split into a base gain and the OnlineMaster bonus. For
            // example, +150 with 10 games played shows +50 and a bonus label of +100.
            if (rateChangeInt >= 100)
            {
                int startint = rateChangeInt - OnlineMaster.RateAdjustmentPoint(SaveData.OnlineCountAll);
                plusRateText.text = "+" + startint.ToString();
                plusRateAdjustText.text = Localization.GetText("323")+"+"+OnlineMaster.RateAdjustmentPoint(SaveData.OnlineCountAll).ToString();
                if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
                {
                    FontManager.Incetanse.ChinieseSet(ref plusRateAdjustText);
                }
                plusRateAdjustText.gameObject.SetActive(true);
            }
        }
        else
        {
            plusRateText.text = rateChangeInt.ToString();
            plusRateText.color = new Color(255 / 255f, 1 / 255f, 1 / 255f, 1);
        }
        plusRateText.gameObject.SetActive(true);

        // Rising steps are 50 while at least 100 short, 10 while at least 20 short, and otherwise
        // 1, so no step jumps past the target before reaching it. For example, 1500 toward 1630
        // goes 1550, then tens to 1620, then ones to 1630; the next step overshoots, is clamped,
        // and the loop ends. Falling steps are 1 per frame and stop just below the target. In both
        // cases the last rate shown is the target.
        while (true)
        {
            if (ratePlus)
            {
                if (SaveData.OnlineRate >= (onlineRate + 100))
                {
                    onlineRate = onlineRate + 50;
                }
                else if (SaveData.OnlineRate >= (onlineRate + 20))
                {
                    onlineRate = onlineRate + 10;
                }
                else
                {
                    onlineRate++;
                }
                if (SaveData.OnlineRate < onlineRate)
                {
                    onlineRate = SaveData.OnlineRate;
                    break;
                }
            }
            else
            {
                onlineRate--;
                if (SaveData.OnlineRate > onlineRate)
                {
                    break;
                }
            }
            FontManager.Incetanse.ChinieseSet(ref userRateText);
            string rateString = "レート ";

            rateString = Localization.GetText("268");

            if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
            {
                FontManager.Incetanse.ChinieseSet(ref userRateText);
            }

            userRateText.text = rateString + onlineRate;
            yield return null;
        }

        // Uses the saved new rate, so reaching MaxRate during this match also turns the label
        // blue.
        if(SaveData.OnlineRate >= OnlineMaster.MaxRate)
        {
            userRateText.color = new Color(1 / 255f, 34 / 255f, 255 / 255f, 1);
        }

        FontManager.Incetanse.ChinieseSet(ref userRankText);
        string newRankString = (Language.NowLanguage == Language.LANGUAGE.Japanese) ? MyPageData.RankMaster[SaveData.OnlineRank].rankString : MyPageData.RankMaster[SaveData.OnlineRank].rankStringEN;
        // The Animator on the label's parent is enabled only when the new rank text differs from
        // the old one.
        if (userRankText.text != newRankString)
        {
            userRankText.text = newRankString;
            userRankText.transform.parent.GetComponent<Animator>().enabled = true;
        }
        
        yield return new WaitForSeconds(2f);

    }
}
