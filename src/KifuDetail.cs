/*
 * Fills a record-detail panel from one OnlineRecordDto. SetInfo reformats the timestamp and picks
 * the rank, side and win labels for the current language. It also formats the play time, then
 * splits the record's comma-separated id list into up to three ids below 200 and three at or above
 * 200, shows their names and turns six buttons on or off. The six ids stay in fields so that
 * SenkeiKifuOpen, called later with a button index, can hand the chosen id to OnlineSenkeiManager
 * and change scene. SetInfo must run first; until then every id is zero.
 */
using System;
using UnityEngine;

using UnityEngine.UI;

public class KifuDetail : MonoBehaviour
{
    [SerializeField]
    Text datetime;
    [SerializeField]
    Text enemyName;
    [SerializeField]
    Text enemyRank;
    [SerializeField]
    Text winName;
    [SerializeField]
    Text playCount;
    [SerializeField]
    Text playTime;

    int senkei1;
    int senkei2;
    int senkei3;
    int kakoi1;
    int kakoi2;
    int kakoi3;

    [SerializeField]
    Button[] senkeiButtons;
    [SerializeField]
    Text[] senpouName = new Text[3];
    [SerializeField]
    Text[] kakoiName = new Text[3];

    public void SetInfo(OnlineRecordDto data)
    {
        // Expects insert_datetime shaped like YYYY-MM-DDThh:mm:ss. Input with no 'T', or with
        // fewer than three date or time parts, throws IndexOutOfRangeException. Anything after the
        // seconds stays inside the seconds part.
        string[] datespl = data.insert_datetime.Split('T');
        string date = datespl[0];
        string[] datespl2 = date.Split('-');
        string year = datespl2[0];
        string month = datespl2[1];
        string day = datespl2[2];

        string time = datespl[1];
        string[] timespl = time.Split(':');
        string hour = timespl[0];
        string minute = timespl[1];
        string second = timespl[2];

        datetime.text = string.Empty + year + "/" + month + "/" + day + " " + hour + ":" + minute + ":" + second;
        enemyName.text = data.name_enemy;
        // rank_enemy is used directly as an index into RankMaster. Japanese shows rankString and
        // every other language shows rankStringEN.
        if(Language.NowLanguage == Language.LANGUAGE.Japanese) enemyRank.text = MyPageData.RankMaster[data.rank_enemy].rankString;
        else enemyRank.text = MyPageData.RankMaster[data.rank_enemy].rankStringEN;

        string yourSente = string.Empty;
        string yourGote = string.Empty;

        // When play_order is 0 the player (data.name) moves first. yourSente always holds the
        // player's side label and yourGote the opponent's, so any other play_order swaps them.
        if (data.play_order == 0)
        {
            if(Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                yourSente = "先手";
                yourGote = "後手";
            }
            else
            {
                yourSente = "Black";
                yourGote = "White";
            }
        }
        else
        {
            if(Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                yourSente = "後手";
                yourGote = "先手";
            }
            else
            {
                yourSente = "White";
                yourGote = "Black";
            }
        }
        string winString = string.Empty;
        if (Language.NowLanguage == Language.LANGUAGE.Japanese) winString = "の勝ち";
        else winString = " Win";

        // A result of 0 credits the player and any other value credits the opponent, each shown
        // with their own side label.
        if (data.result == 0)
        {
            winName.text = data.name + "(" + yourSente + ")" + winString;
        }
        else
        {
            winName.text = data.name_enemy + "(" + yourGote + ")" + winString;
        }

        string tetetete = string.Empty;
        if (Language.NowLanguage == Language.LANGUAGE.Japanese) tetetete = "手";
        else tetetete = "Move";
        playCount.text = data.play_count + tetetete;

        // play_time is in seconds. For example, 3725 gives floor(1.03)=1 hour, floor(62.08 % 60)=2
        // minutes and 3725 % 60=5 seconds, shown as "01:02:05". Hours are also taken modulo 60.
        int hours = Mathf.FloorToInt((data.play_time / 60f / 60f) % 60f);
        int minutes = Mathf.FloorToInt((data.play_time / 60f) % 60f);
        int seconds = Mathf.FloorToInt(data.play_time % 60f);

        playTime.text = hours.ToString().PadLeft(2, '0')
                          + ":" + minutes.ToString().PadLeft(2, '0')
                          + ":" + seconds.ToString().PadLeft(2, '0');

        // Clears the ids left from the previously shown record, so that slots with no id stay
        // zero.
        senkei1 = 0;
        senkei2 = 0;
        senkei3 = 0;
        kakoi1 = 0;
        kakoi2 = 0;
        kakoi3 = 0;

        // Empty entries, such as the one after a trailing comma, stay 0. In the loop below a 0
        // lands in a senkei branch but writes 0 into the first free slot, so it changes nothing. A
        // non-numeric entry makes int.Parse throw.
        string[] strArray = data.senkei_id.Split(',');
        int[] getArray = new int[strArray.Length];
        for(int i = 0;i < strArray.Length; i++)
        {
            if (!string.IsNullOrEmpty(strArray[i])) getArray[i] = int.Parse(strArray[i]);
        }
        // Walks the list from the end, so the last ids fill slot 1 first. Ids of 200 or more go to
        // the kakoi slots and the rest to the senkei slots; any id past three in a group is
        // dropped. For example, "5,12,201,30" gives senkei 30, 12, 5 and kakoi 201.
        for(int i = getArray.Length - 1; i >= 0; i--)
        {
            if(getArray[i] >= 200)
            {
                if (kakoi1 == 0) kakoi1 = getArray[i];
                else if (kakoi2 == 0) kakoi2 = getArray[i];
                else if (kakoi3 == 0) kakoi3 = getArray[i];
            }
            else
            {
                if (senkei1 == 0) senkei1 = getArray[i];
                else if (senkei2 == 0) senkei2 = getArray[i];
                else if (senkei3 == 0) senkei3 = getArray[i];
            }
        }

        // Blanks every label so that unused slots show nothing.
        senpouName[0].text = string.Empty;
        senpouName[1].text = string.Empty;
        senpouName[2].text = string.Empty;
        kakoiName[0].text = string.Empty;
        kakoiName[1].text = string.Empty;
        kakoiName[2].text = string.Empty;

        // Buttons 0–2 belong to senkei1–3 and buttons 3–5 to kakoi1–3, the same mapping as the
        // switch in SenkeiKifuOpen.
        if (senkei1 != 0)
        {
            senpouName[0].text = GetSenkeiName(senkei1);
            senkeiButtons[0].gameObject.SetActive(true);
        }
        else senkeiButtons[0].gameObject.SetActive(false);
        if (senkei2 != 0)
        {
            senpouName[1].text = GetSenkeiName(senkei2);
            senkeiButtons[1].gameObject.SetActive(true);
        }
        else senkeiButtons[1].gameObject.SetActive(false);
        if (senkei3 != 0)
        {
            senpouName[2].text = GetSenkeiName(senkei3);
            senkeiButtons[2].gameObject.SetActive(true);
        }
        else senkeiButtons[2].gameObject.SetActive(false);
        if (kakoi1 != 0)
        {
            kakoiName[0].text = GetSenkeiName(kakoi1);
            senkeiButtons[3].gameObject.SetActive(true);
        }
        else senkeiButtons[3].gameObject.SetActive(false);
        if (kakoi2 != 0)
        {
            kakoiName[1].text = GetSenkeiName(kakoi2);
            senkeiButtons[4].gameObject.SetActive(true);
        }
        else senkeiButtons[4].gameObject.SetActive(false);
        if (kakoi3 != 0)
        {
            kakoiName[2].text = GetSenkeiName(kakoi3);
            senkeiButtons[5].gameObject.SetActive(true);
        }
        else senkeiButtons[5].gameObject.SetActive(false);

    }

    /// <summary>
    /// Skips SenkeiDataString[0] and reads each later entry as "names_id", where names is a
    /// comma-separated list indexed by the Language enum value. Both branches run the same search,
    /// so any id is looked up exactly once. An entry with no '_' or a non-numeric id throws.
    /// </summary>
    string GetSenkeiName(int senkei_id)
    {
        char delimiter_baseData = '_';
        char delimiter_languageData = ',';
        SenkeiData senkeiData = new SenkeiData();
        string firstData = senkeiData.SenkeiDataString[0];

        if (senkei_id < 200)
        {
            for(int i = 1; i < senkeiData.SenkeiDataString.Length; i++)
            {
                firstData = senkeiData.SenkeiDataString[i];
                string[] sp_firstData = firstData.Split(delimiter_baseData);
                int checkData = int.Parse(sp_firstData[1]);
                if (checkData == senkei_id)
                {
                    string languageData = sp_firstData[0];
                    string[] sp2_firstData = languageData.Split(delimiter_languageData);
                    string returnData = sp2_firstData[0];
                    // If the entry has fewer names than the current language index, the first name
                    // is used instead.
                    if ((int)Language.NowLanguage <= sp2_firstData.Length - 1) returnData = sp2_firstData[(int)Language.NowLanguage];
                    return returnData;
                }
            }
        }
        if(senkei_id >= 200)
        {
            for (int i = 1; i < senkeiData.SenkeiDataString.Length; i++)
            {
                firstData = senkeiData.SenkeiDataString[i];
                string[] sp_firstData = firstData.Split(delimiter_baseData);
                int checkData = int.Parse(sp_firstData[1]);
                if (checkData == senkei_id)
                {
                    string languageData = sp_firstData[0];
                    string[] sp2_firstData = languageData.Split(delimiter_languageData);
                    string returnData = sp2_firstData[0];
                    if ((int)Language.NowLanguage <= sp2_firstData.Length - 1) returnData = sp2_firstData[(int)Language.NowLanguage];
                    return returnData;
                }
            }
        }

        // Reached only when no entry's id matches.
        return string.Empty;
    }

    /// <summary>
    /// num is the button index 0–5. Any other value leaves the id at 0 and the scene still changes.
    /// </summary>
    public void SenkeiKifuOpen(int num)
    {
        int getSenkei_id = 0;
        switch (num)
        {
            case 0:
                getSenkei_id = senkei1;
                break;
            case 1:
                getSenkei_id = senkei2;
                break;
            case 2:
                getSenkei_id = senkei3;
                break;
            case 3:
                getSenkei_id = kakoi1;
                break;
            case 4:
                getSenkei_id = kakoi2;
                break;
            case 5:
                getSenkei_id = kakoi3;
                break;
            default:
                break;
        }
        // The id travels to the next scene through this static field, so it has to be set before
        // the scene change starts.
        OnlineSenkeiManager.OpenSenkei_ID = getSenkei_id;
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.OnlineSenkeiKifu.ToString());
    }
}
