/*
 * Fills a list of Text labels with online match statistics from SaveData once, when the component
 * starts. Each label gets one figure followed by a unit in the current language. A label is
 * written only if the data array is long enough to hold its index. Averages divide a stored total
 * by OnlineCountAll and show 0 when no games have been played.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecodeDefaultText : MonoBehaviour
{
    [SerializeField]
    private Text[] data;
    /// <summary>
    /// These arrays are indexed by (int)Language.NowLanguage, so each needs an entry for every
    /// language value.
    /// </summary>
    private string[] kai = new string[] { "回", "Times","次" };
    private string[] byou = new string[] { "秒","Seconds","秒" };
    private string[] te = new string[] { "手","Moves","手" };
    /// <summary>
    /// Prefix placed before the average-moves figure, only when the language is Chinese.
    /// </summary>
    private string te2 = "第";


    // Start is called before the first frame update
    void Start()
    {
        if (Language.NowLanguage == Language.LANGUAGE.Chinese)
        {
            if (FontManager.Incetanse != null)
            {
                for (int i = 0, max = data.Length; i < max; i++)
                {
                    FontManager.Incetanse.ChinieseSet(ref data[i]);
                }
            }
        }

        if (data.Length > 0)
        {
            data[0].text = SaveData.OnlineCountAll + kai[(int)Language.NowLanguage];
        }
        if (data.Length > 1)
        {
            data[1].text = SaveData.OnlineCountWin + kai[(int)Language.NowLanguage];
        }
        if (data.Length > 2)
        {
            if (SaveData.OnlineCountAll == 0)
            {
                // A player with no games shows 0% rather than dividing by zero.
                data[2].text = 0 + "％";
            }
            else
            {
                // For example, 7 wins out of 20 games gives 35.0%; the "f1" format keeps one
                // decimal place.
                data[2].text = ((float)SaveData.OnlineCountWin / (float)SaveData.OnlineCountAll * 100f).ToString("f1") + "％";
            }
        }
        if (data.Length > 3)
        {
            data[3].text = SaveData.OnlineBestWinConsective + kai[(int)Language.NowLanguage];
        }
        if (data.Length > 4)
        {
            data[4].text = SaveData.OnlineRate.ToString();
        }
        if (data.Length > 5)
        {
            data[5].text = SaveData.OnlineBestRate.ToString();
        }

        if (data.Length > 6)
        {
            OnlineMaster.Rank now = MyPageData.NowRankGet();
            int number = 0;
            // Slot 6 shows the rate still needed to reach the entry after the current rank, for
            // example 1600 − 1450 = 150. It stays 0 when the current rank is the last entry.
            if (MyPageData.RankMaster.Count > now.index + 1)
            {
                number = (MyPageData.RankMaster[now.index + 1].rate - SaveData.OnlineRate);
            }
            data[6].text = number.ToString();
        }
        if (data.Length > 7)
        {
            if (SaveData.OnlineCountAll == 0)
            {
                data[7].text = 0 + te[(int)Language.NowLanguage];
            }
            else
            {
                // Averages are rounded to the nearest whole number; for example, 1234 moves over
                // 20 games is 61.7, shown as 62.
                data[7].text = Mathf.RoundToInt((float)SaveData.OnlineTotleTe / (float)SaveData.OnlineCountAll) + te[(int)Language.NowLanguage];
            }
        }

        // This step sits outside any length check, so the Chinese path needs at least 8 labels in
        // data.
        if (Language.NowLanguage == Language.LANGUAGE.Chinese)
        {
            data[7].text = te2 + data[7].text;
        }

        if (data.Length > 8)
        {
            if (SaveData.OnlineCountAll == 0)
            {
                data[8].text = 0 + kai[(int)Language.NowLanguage];
            }
            else
            {
                data[8].text = Mathf.RoundToInt((float)SaveData.OnlineTotleOute / (float)SaveData.OnlineCountAll) + kai[(int)Language.NowLanguage];
            }
        }
        if (data.Length > 9)
        {
            if (SaveData.OnlineCountAll == 0)
            {
                data[9].text = 0 + kai[(int)Language.NowLanguage];
            }
            else
            {
                data[9].text = Mathf.RoundToInt((float)SaveData.OnlineTotleEnemyOute / (float)SaveData.OnlineCountAll) + kai[(int)Language.NowLanguage];
            }
        }
        if (data.Length > 10)
        {
            if (SaveData.OnlineCountAll == 0)
            {
                data[10].text = 0 + byou[(int)Language.NowLanguage];
            }
            else
            {
                data[10].text = Mathf.RoundToInt(SaveData.OnlineTotleThinkTime / SaveData.OnlineCountAll) + byou[(int)Language.NowLanguage];
            }
        }
    }
}
