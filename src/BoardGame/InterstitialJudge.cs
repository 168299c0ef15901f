/*
 * Counts arrivals at the result screen and decides whether an interstitial ad should follow, by
 * comparing the persisted count in SaveData with the static threshold.
 */
using UnityEngine;

namespace BoardGame
{
    /// <summary>
    /// 表示判定クラス
    /// </summary>
    public class InterstitialJudge : MonoBehaviour
    {
        /// <summary>
        /// 初期出現までの回数
        /// </summary>
        public static int ResultIntersititialFirstNum = 0;

        /// <summary>
        /// 対局終了後の広告表示判定
        /// </summary>
        public static bool ResultShowJudge()
        {
            // 結果画面到達回数加算
		    SaveData.ResultInterstitialPlayCount++;
			// Flushes PlayerPrefs so the increment is written out at once.
			PlayerPrefs.Save();
            // 到達回数が一定数を超えているか
            if ( SaveData.ResultInterstitialPlayCount >= ResultIntersititialFirstNum )
            {
                return true;
            }
		    return false;

        }
    }
}
