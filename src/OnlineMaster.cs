/*
 * Defines rank and handicap-time records and the rating constants. MaxRate is 150 above the last
 * entry of MyPageData.RankMaster. RateAdjustmentPoint gives a bonus of 200 for a play count of 3
 * or less, and 100 after that.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineMaster : MonoBehaviour
{
    public class Rank
    {
        public int index = 0;
        public int rate = 0;
        public int number = 0;
        public int kyuDan = 0;
        public string rankString;
        public string rankStringEN;
        /// <summary>
        /// The short constructor leaves number and kyuDan at 0 and rankStringEN null.
        /// </summary>
        public Rank(int index, int rate, string rankString)
        {
            this.index = index;
            this.rankString = rankString;
            this.rate = rate;
        }
        public Rank(int index,int rate,int number,int kyuDan,string rankString,string rankStringEN)
        {
            this.index = index;
            this.rate = rate;
            this.number = number;
            this.kyuDan = kyuDan;
            this.rankString = rankString;
            this.rankStringEN = rankStringEN;
        }
    }


    public class HandicapTime
    {
        public int index = 0;
        public int up = 0;
        public int down = 0;
        public HandicapTime(int index,int up, int down)
        {
            this.index = index;
            this.up = up;
            this.down = down;
        }
    }


    public static int MaxRate
    {
        get
        {
            // Reads the last element, so RankMaster must not be empty. A last rate of 2000 gives a
            // MaxRate of 2150.
            return MyPageData.RankMaster[MyPageData.RankMaster.Count - 1].rate + 150;
        }
    }

    public static int RateAdjustmentNumFirst = 3;
    public static int RateAdjustmentNumSecond = 19;
    static int RateAdjustmentPointFirst = 200;
    static int RateAdjustmentPointSecond = 100;

    public static int RateAdjustmentPoint(int playCount)
    {
        // The boundary is inclusive: playCount 3 returns 200 and playCount 4 returns 100.
        if(playCount <= RateAdjustmentNumFirst)
        {
            return RateAdjustmentPointFirst;
        }
        else
        {
            return RateAdjustmentPointSecond;
        }
    }
}
