/*
 * Holds sprite lists and an avatar item for the page, plus two static master tables: ranks ordered
 * by rising rate threshold, and handicap time rows keyed by index. Static lookups map a rate to
 * the highest rank whose threshold it reaches, and map a range value to its handicap time row.
 * Lookups fall back to a fixed row instead of failing when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyPageData : MonoBehaviour
{
    public List<Sprite> iconSpriteList;
    public List<Sprite> userIconList;
    public AvatarItem avatarItem;

    //***************************
    // masterデータ
    //***************************
    public static List<OnlineMaster.Rank> RankMaster = new List<OnlineMaster.Rank>()
    {
        new OnlineMaster.Rank(0,250,25,BANTYPE.KYU,"25級", "25Kyu"),
        new OnlineMaster.Rank(1,300,24,BANTYPE.KYU,"24級", "24Kyu"),
        new OnlineMaster.Rank(2,350,23,BANTYPE.KYU,"23級", "23Kyu"),
        new OnlineMaster.Rank(3,400,22,BANTYPE.KYU,"22級", "22Kyu"),
        new OnlineMaster.Rank(4,450,21,BANTYPE.KYU,"21級", "21Kyu"),
        new OnlineMaster.Rank(5,500,20,BANTYPE.KYU,"20級", "20Kyu"),
        new OnlineMaster.Rank(6,550,19,BANTYPE.KYU,"19級", "19Kyu"),
        new OnlineMaster.Rank(7,600,18,BANTYPE.KYU,"18級", "18Kyu"),
        new OnlineMaster.Rank(8,650,17,BANTYPE.KYU,"17級", "17Kyu"),
        new OnlineMaster.Rank(9,700,16,BANTYPE.KYU,"16級", "16Kyu"),
        new OnlineMaster.Rank(10,750,15,BANTYPE.KYU,"15級", "15Kyu"),
        new OnlineMaster.Rank(11,800,14,BANTYPE.KYU,"14級", "14Kyu"),
        new OnlineMaster.Rank(12,850,13,BANTYPE.KYU,"13級", "13Kyu"),
        new OnlineMaster.Rank(13,900,12,BANTYPE.KYU,"12級", "12Kyu"),
        new OnlineMaster.Rank(14,950,11,BANTYPE.KYU,"11級", "11Kyu"),
        new OnlineMaster.Rank(15,1000,10,BANTYPE.KYU,"10級", "10Kyu"),
        new OnlineMaster.Rank(16,1050,9,BANTYPE.KYU,"9級", "9Kyu"),
        new OnlineMaster.Rank(17,1100,8,BANTYPE.KYU,"8級", "8Kyu"),
        new OnlineMaster.Rank(18,1150,7,BANTYPE.KYU,"7級", "7Kyu"),
        new OnlineMaster.Rank(19,1200,6,BANTYPE.KYU,"6級", "6Kyu"),
        new OnlineMaster.Rank(20,1250,5,BANTYPE.KYU,"5級", "5Kyu"),
        new OnlineMaster.Rank(21,1300,4,BANTYPE.KYU,"4級", "4Kyu"),
        new OnlineMaster.Rank(22,1350,3,BANTYPE.KYU,"3級", "3Kyu"),
        new OnlineMaster.Rank(23,1400,2,BANTYPE.KYU,"2級", "2Kyu"),
        new OnlineMaster.Rank(24,1450,1,BANTYPE.KYU,"1級", "1Kyu"),
        new OnlineMaster.Rank(25,1500,1,BANTYPE.DAN,"初段", "1Dan"),
        new OnlineMaster.Rank(26,1600,2,BANTYPE.DAN,"ニ段", "2Dan"),
        new OnlineMaster.Rank(27,1750,3,BANTYPE.DAN,"三段", "3Dan"),
        new OnlineMaster.Rank(28,1900,4,BANTYPE.DAN,"四段", "4Dan"),
        new OnlineMaster.Rank(29,2050,5,BANTYPE.DAN,"五段", "5Dan"),
        new OnlineMaster.Rank(30,2200,6,BANTYPE.DAN,"六段", "6Dan"),
        new OnlineMaster.Rank(31,2350,7,BANTYPE.DAN,"七段", "7Dan"),
        new OnlineMaster.Rank(32,2500,8,BANTYPE.DAN,"八段", "8Dan"),
        new OnlineMaster.Rank(33,2650,9,BANTYPE.DAN,"九段", "9Dan"),
    };

    /// <summary>
    /// Each row's first argument is the index that HandicapTimeGet matches on. The other two values
    /// spread apart by one every two indexes, from 35 and 35 at index 0 to 30 and 40 at index 10.
    /// </summary>
    public static List<OnlineMaster.HandicapTime> HandicapTimeMaster = new List<OnlineMaster.HandicapTime>()
    {
        new OnlineMaster.HandicapTime(0,35,35),
        new OnlineMaster.HandicapTime(1,34,36),
        new OnlineMaster.HandicapTime(2,34,36),
        new OnlineMaster.HandicapTime(3,33,37),
        new OnlineMaster.HandicapTime(4,33,37),
        new OnlineMaster.HandicapTime(5,32,38),
        new OnlineMaster.HandicapTime(6,32,38),
        new OnlineMaster.HandicapTime(7,31,39),
        new OnlineMaster.HandicapTime(8,31,39),
        new OnlineMaster.HandicapTime(9,30,40),
        new OnlineMaster.HandicapTime(10,30,40),
    };

    /// <summary>
    /// Scans the whole rank table and keeps the last row whose threshold is at or below
    /// SaveData.OnlineRate. Because thresholds rise row by row, that is the highest rank reached.
    /// For example, a rate of 1620 passes 1600 but not 1750, so row 26, the 2 dan row, is returned.
    /// </summary>
    public static OnlineMaster.Rank NowRankGet()
    {
        // A rate below the lowest threshold of 250 never replaces this default, so it maps to row
        // 0.
        var nowRank = RankMaster[0];

        for (int i = 0; i < RankMaster.Count; i++)
        {
            if (SaveData.OnlineRate >= RankMaster[i].rate)
            {
                nowRank = RankMaster[i];
            }
        }

        return nowRank;
    }

    /// <summary>
    /// Same scan as NowRankGet, but on a given rate and returning only the row's index. For
    /// example, 5000 gives 33, and 0 gives 0.
    /// </summary>
    public static int RateToRankIndex(int rate)
    {
        var nowRank = RankMaster[0];

        for (int i = 0; i < RankMaster.Count; i++)
        {
            if (rate >= RankMaster[i].rate)
            {
                nowRank = RankMaster[i];
            }
        }

        return nowRank.index;
    }

    /// <summary>
    /// Returns the row whose index equals range. When nothing matches, the loop runs to the end.
    /// For example, 15 or -1 both return the index 10 row.
    /// </summary>
    public static OnlineMaster.HandicapTime HandicapTimeGet(int range)
    {
        var data = HandicapTimeMaster[0];

        for (int i = 0; i < HandicapTimeMaster.Count; i++)
        {
            if (range == HandicapTimeMaster[i].index)
            {
                data = HandicapTimeMaster[i];
                break;
            }
            // Overwriting on every non-matching pass is what makes an unmatched range fall back to
            // the last row rather than row 0.
            data = HandicapTimeMaster[i];
        }
        return data;
    }
}
