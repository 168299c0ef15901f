/*
 * Fills a player profile card from an OnlineDto. It shows the name, a rank label from
 * MyPageData.RankMaster (Japanese, or English for any other language), rate, match and win counts,
 * win percentage and win streak. It also shows recent results cloned from a PlayHistory template,
 * an avatar cloned from the MyPageData prefab, an optional CustomRank badge and a favoured tactic
 * from SenkeiData. Initialize can run repeatedly on one card: playHistoryList and avatarItem carry
 * the previous rows and avatar, which are destroyed before new ones are built. A null dto gives a
 * blank name, rank index 0 and zero stats.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class OnlineVsProfile : MonoBehaviour
{
    [SerializeField] private MyPageData myPageDataPrefab;
    [SerializeField] private Text userNameText;
    [SerializeField] private Text userRankText;
    [SerializeField] private Text userRateText;
    [SerializeField] private Text userBattleWinCountText;
    [SerializeField] private Text userWinParcentText;
    [SerializeField] private Text userWinConsectiveText;
    //得意戦法
    [SerializeField] private Text tacticsText;
    [SerializeField] private PlayHistory playHistoryOriginal;
    private List<PlayHistory> playHistoryList;
    [SerializeField] private Image iconOriginal;
    private List<Image> iconImageList;
    [SerializeField] private CustomRank customRank;
    private AvatarItem avatarItem;

    /// <summary>
    /// An oldRank other than -1 replaces dto.rank for both the label and CustomRank. first and
    /// resultDialog choose the avatar's scale, position and the flags passed to
    /// AvatarItem.Initialize.
    /// </summary>
    public void Initialize(OnlineDto dto, int oldRank = -1, bool first = false,bool resultDialog = false)
    {
        string nameString = string.Empty;
        int rankInt = 0;
        int rateInt = 0;
        int countAll = 0;
        int countWin = 0;
        int winConsective = 0;
        string battleLog = string.Empty;
        string iconString = string.Empty;
        int tactics = 0;
        if (dto != null)
        {
            nameString = dto.name;
            rankInt = dto.rank;
            if(oldRank != -1)
            {
                rankInt = oldRank;
            }
            rateInt = dto.rate;
            countAll = dto.count_all;
            countWin = dto.count_win;
            winConsective = dto.win_consective;
            battleLog = dto.log_battle;
            iconString = dto.icon;
            tactics = dto.tactics;
        }

        userNameText.text = nameString;

        if(FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref userRankText);
        }

        // rankInt indexes RankMaster directly, so it must lie inside the list.
        userRankText.text = (Language.NowLanguage == Language.LANGUAGE.Japanese) ? MyPageData.RankMaster[rankInt].rankString : MyPageData.RankMaster[rankInt].rankStringEN;

        if (FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref userRateText);
        }
        string rateString = "レート ";

        rateString = Localization.GetText("268");

        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref userRateText);
        }

        userRateText.text = rateString + rateInt;

        if (FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref userBattleWinCountText);
        }
        string battleString = "戦";
        battleString = Localization.GetText("269");

        string winString = "勝";
        winString = Localization.GetText("270");

        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref userBattleWinCountText);
        }

        // For example, countAll 12 and countWin 7 give "12", the match label, " 7", then the win
        // label.
        userBattleWinCountText.text = countAll + battleString + " " + countWin + winString;

        if (FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref userWinParcentText);
        }

        string winParcentString = "勝率";
        // Line breaks in the localized label become spaces, and a trailing space separates it from
        // the number.
        winParcentString = Localization.GetText("91").Replace("\n", " ") + " ";

        // The cast truncates: 7 wins of 12 is 58.33, shown as 58. Float 0/0 is NaN, so the check
        // below forces 0 when both counts are 0.
        int winParcent = (int)(((float)countWin/(float)countAll)*100f);
        if(countWin == 0 && countAll == 0)
        {
            winParcent = 0;
        }

        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref userWinParcentText);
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
        // Rows from a previous call are destroyed and the list emptied, which lets the rebuild
        // below run. With an empty log the card ends with no rows.
        if (playHistoryList != null && playHistoryList.Count != 0)
        {
            for (int i = 0; i < playHistoryList.Count; i++)
            {
                Destroy(playHistoryList[i].gameObject);
            }
            playHistoryList = new List<PlayHistory>();
        }

        // The log holds comma-separated "rankId_result" entries. For example, "12_0,8_1" gives
        // rank 12 with code 0 and rank 8 with code 1.
        if(!string.IsNullOrEmpty(battleLog))
        {
            if(playHistoryList == null || playHistoryList.Count == 0)
            {
                playHistoryList = new List<PlayHistory>();
                char style = ',';
                char underBar = '_';
                string[] spritStrings = battleLog.Split(style);
                try
                {
                    int validLength = 0;
                    for(int i = 0;i < spritStrings.Length;i++)
                    {
                        if (string.IsNullOrEmpty(spritStrings[i]))
                        {
                            continue;
                        }
                        validLength++;
                    }
                    // With more than ten non-empty entries, index 0 is skipped and later entries
                    // are copied to slot i-1 of a ten-slot array. An exception here is caught and
                    // logged, and the untrimmed array is then used.
                    if (validLength > 10)
                    {
                        string[] strings = new string[10];
                        for (int i = 1; i < spritStrings.Length; i++)
                        {
                            if (string.IsNullOrEmpty(spritStrings[i]))
                            {
                                continue;
                            }
                            strings[i - 1] = spritStrings[i];
                        }
                        spritStrings = strings;
                    }
                }
                catch
                {
                    Debug.LogError("戦績の個数エラー");
                }

                // The first underscore part is the RankMaster index and the second is the
                // PlayHistory result code. A parse or index exception stops the loop, keeps the
                // rows already added, and logs an error.
                try
                {
                    for (int i = 0; i < spritStrings.Length; i++)
                    {
                        if(string.IsNullOrEmpty(spritStrings[i]))
                        {
                            continue;
                        }
                        string[] strings = spritStrings[i].Split(underBar);
                        int rankId = int.Parse(strings[0]);
                        int result = int.Parse(strings[1].ToString());
                        // Each clone takes the template's parent, scale and local position, and is
                        // named by its index in the split array.
                        PlayHistory ph = Instantiate(playHistoryOriginal);
                        ph.transform.parent = playHistoryOriginal.transform.parent;
                        ph.transform.localScale = playHistoryOriginal.transform.localScale;
                        ph.transform.localPosition = new Vector3(playHistoryOriginal.transform.localPosition.x, playHistoryOriginal.transform.localPosition.y, playHistoryOriginal.transform.localPosition.z);
                        string rankString = (Language.NowLanguage == Language.LANGUAGE.Japanese) ? MyPageData.RankMaster[rankId].rankString : MyPageData.RankMaster[rankId].rankStringEN;
                        ph.Initialize(rankString, result);
                        ph.gameObject.SetActive(true);
                        ph.name = i.ToString();

                        playHistoryList.Add(ph);
                    }
                }
                catch
                {
                    Debug.LogError("戦績の描画エラー");
                }
            }
        }
        // The previous avatar is destroyed on every call, so the check below always passes and a
        // new avatar is built each time.
        if(avatarItem != null)
        {
            Destroy(avatarItem.gameObject);
            avatarItem = null;
        }
        if (avatarItem == null)
        {
            string userIconString = string.Empty;
            int sexType = 1;
            // Only a profile whose name and icon both match the saved local values uses the saved
            // sex type. Any other profile loads with sex type 1.
            if (nameString == SaveData.UserName && iconString == SaveData.OnlineIcon)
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
            ai.transform.localScale = myPageDataPrefab.avatarItem.transform.localScale*0.9f;
            ai.transform.localPosition = iconOriginal.transform.localPosition;
            // first places the avatar 110 units above the icon at 0.9 scale and passes false,
            // false. Otherwise the scale is 0.95, and resultDialog passes false, false while the
            // plain case passes true, true.
            if (first)
            {
                ai.transform.localPosition = new Vector3(ai.transform.localPosition.x, ai.transform.localPosition.y + 110f, ai.transform.localPosition.z);
                ai.Initialize(loadAvatarData, false,false);
            }
            else
            {
                ai.transform.localScale = myPageDataPrefab.avatarItem.transform.localScale * 0.95f;
                if (resultDialog)
                {
                    ai.Initialize(loadAvatarData, false, false);
                }
                else
                {
                    ai.Initialize(loadAvatarData, true, true);
                }
            }
            ai.gameObject.SetActive(true);

            avatarItem = ai;
        }

        if (customRank != null)
        {
            customRank.Initialize(MyPageData.RankMaster[rankInt]);
        }

        TacticsTextSet(tactics);
    }

    /// <summary>
    /// Scans SenkeiData.SenkeiDataString from index 1. Each entry is "names_type", where names is a
    /// comma list indexed by the numeric value of Language.NowLanguage. The first entry whose type
    /// equals id sets the text, and no match leaves it empty. Any parse or index exception is
    /// caught and logged.
    /// </summary>
    void TacticsTextSet(int id)
    {
        try
        {
            if (tacticsText == null)
            {
                return;
            }
            tacticsText.text = string.Empty;
            SenkeiData senkeiData = new SenkeiData();
            char underBar = '_';
            char comma = ',';
            string strTemp = string.Empty;
            for (int i = 1; i < senkeiData.SenkeiDataString.Length; i++)
            {
                strTemp = senkeiData.SenkeiDataString[i];
                string[] strs = strTemp.Split(underBar);
                string language = strs[0];
                string[] langs = language.Split(',');
                string langString = langs[(int)Language.NowLanguage];
                int type = int.Parse(strs[1]);
                if (type == id)
                {
                    tacticsText.text = string.Empty + langString;
                    break;
                }
            }
        }
        catch
        {
            Debug.LogError("得意戦法表示のエラー");
        }
    }
}
