/*
 * On scene start, applies game state left behind by an interrupted match. An interrupted online
 * match is scored as a finished game: the rating changes, counters update and the result page is
 * shown. An interrupted offline game has its first log entry handed to TaikyokuLogManager. Each
 * saved marker is cleared and saved after use, so it is applied only once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static GameProgram;
using Koma;

public class ResumeSequence : MonoBehaviour
{
    private static readonly char arraySplit = '_';
    private static readonly char dataSplit = ',';
    [SerializeField]
    private ResultMyPage resultMyPage = default;
    [SerializeField]
    private List<GameObject> offObjectList = default;
    /// <summary>
    /// Set true only at the end of GameRecordOnline.
    /// </summary>
    public static bool SequenceActive = false;
    private static readonly string f = "yyyy/MM/dd HH:mm:ss";
    private void Awake()
    {
        GameRecordOnline();
        GameRecord();
    }

    private void GameRecord()
    {
        if (string.IsNullOrEmpty(SaveData.GamePause))
        {
            return;
        }
        string _str = SaveData.GamePause;
        List<TaikyokuLogData> _tldList = new List<TaikyokuLogData>();

        if (!string.IsNullOrEmpty(_str))
        {
            // Entries are split by '_' and fields by ','. Only four-field entries are kept: a time
            // in format f, a player type number and two integers. A malformed time or number makes
            // ParseExact or int.Parse throw.
            string[] strArray = _str.Split(arraySplit);
            for (int i = 0; i < strArray.Length; ++i)
            {
                string[] strArray2 = strArray[i].Split(dataSplit);

                if (strArray2.Length == 4)
                {
                    TaikyokuLogData tm = new TaikyokuLogData(DateTime.ParseExact(strArray2[0], f, null), (PlayerType)int.Parse(strArray2[1]), int.Parse(strArray2[2]), int.Parse(strArray2[3]), 0, null, 0);
                    _tldList.Add(tm);
                }
            }
        }

        if (_tldList != null && _tldList.Count > 0)
        {
            Debug.Log("中断データ適用");
            // Only the first parsed entry is applied.
            TaikyokuLogManager.SetKyokumenLogData(_tldList[0]);

            SaveData.GamePause = string.Empty;
            PlayerPrefs.Save();

        }
    }

    private void GameRecordOnline()
    {
        if (string.IsNullOrEmpty(SaveData.GamePauseOnline))
        {
            return;
        }
        int _win = 1;
        OnlineDto oDto= new OnlineDto();
        string str = SaveData.GamePauseOnline;
        if (!string.IsNullOrEmpty(str))
        {
            string[] strArray = str.Split(arraySplit);
            // The marker holds a rank and a rate separated by '_'. TryParse leaves a field at 0
            // when it isn't a number.
            int.TryParse(strArray[0], out oDto.rank);
            int.TryParse(strArray[1], out oDto.rate);

            Debug.Log(SaveData.GamePauseOnline);
        }

        int _rankBefore = SaveData.OnlineRank;
        int _rateBefore = SaveData.OnlineRate;
        int _color = 3;


        //今回の勝敗を追加
        SaveData.OnlineBattleLog = oDto.rank + "_" + _color;

        float _plus = 0;
        float _plusMax = 0;
        float _plusMin = 0;
        //対戦者のレートに応じた増減数計算
        float _plusTemp = 0;
        float _minusTemp = 0;
        // Both step sizes are 16 shifted by 4% of the rate gap, then ordered and clamped to 1..31.
        // Example: own rate 1500 and stored rate 1600 give a plus of 20 and a minus of 12. Since
        // _win is 1, the loss branch takes -12 and the rate becomes 1488.
        _plusTemp = 16f + ((float)oDto.rate - SaveData.OnlineRate) * 0.04f;
        _minusTemp = 16f + ((float)SaveData.OnlineRate - oDto.rate) * 0.04f;
        //多い方と少ない方を判定
        if (_plusTemp >= _minusTemp)
        {
            _plusMax = _plusTemp;
            _plusMin = _minusTemp;
        }
        else
        {
            _plusMax = _minusTemp;
            _plusMin = _plusTemp;
        }

        if (_plusMax <= 1f)
        {
            _plusMax = 1f;
        }
        if (_plusMax >= 31f)
        {
            _plusMax = 31f;
        }
        if (_plusMin <= 1f)
        {
            _plusMin = 1f;
        }
        if (_plusMin >= 31f)
        {
            _plusMin = 31f;
        }

        if (_win == 0)
        {
            if (SaveData.OnlineRate >= oDto.rate)
            {
                _plus = _plusMin;
            }
            else
            {
                _plus = _plusMax;
            }
        }
        else
        {
            if (SaveData.OnlineRate >= oDto.rate)
            {
                _plus = _plusMax * -1;
            }
            else
            {
                _plus = _plusMin * -1;
            }
        }

        // The cast truncates toward zero, so -12.6 becomes -12, and the rate is floored at 0.
        SaveData.OnlineRate += (int)_plus;
        if(SaveData.OnlineRate < 0)
        {
            SaveData.OnlineRate = 0;
        }


        if (SaveData.OnlineBestRate < SaveData.OnlineRate)
        {
            SaveData.OnlineBestRate = SaveData.OnlineRate;
        }

        // Rank is recomputed after the rate update; the before values captured above feed the
        // result page.
        var rank = MyPageData.NowRankGet();
        SaveData.OnlineRank = rank.index;

        SaveData.OnlineCountAll++;
        if (_win == 0)
        {
            SaveData.OnlineCountWin++;
            SaveData.OnlineWinConsective++;
            if (SaveData.OnlineBestWinConsective < SaveData.OnlineWinConsective)
            {
                SaveData.OnlineBestWinConsective = SaveData.OnlineWinConsective;
            }
        }
        else
        {
            // A loss resets the win streak and its move total.
            SaveData.OnlineWinConsective = 0;
            SaveData.OnlineWinConsectiveTotleTe = 0;
        }
        SaveData.GamePauseOnline = string.Empty;
        PlayerPrefs.Save();

        //戻れないのを回避
        resultMyPage.gameObject.SetActive(true);
        resultMyPage.Initialize(_rankBefore, _rateBefore);

        if (offObjectList != null && offObjectList.Count != 0)
        {
            for(int i = 0; i < offObjectList.Count; i++)
            {
                if (offObjectList[i] != null)
                {
                    offObjectList[i].gameObject.SetActive(false);
                }
            }
        }

        // At 8 or more recorded disconnects, a penalty is set.
        if(SaveData.OnlineDisconnectCountNow >= 8)
        {
            DisconnectWarning.PenaltySet();
        }

        SequenceActive = true;
    }
}
