/*
 * Shows one month entry in the generation list. SetInfo stores the month and writes an ordinal
 * title and a localized month label, and the button handler hands that stored month back to
 * RankingManager to load its ranking.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 世代での表示をするアイテム
/// </summary>
public class RankingGenerationItem : MonoBehaviour
{
    public  DateTime dateTime;

    /// <summary>
    /// タイトルテキスト
    /// </summary>
    [SerializeField]
    private Text titleText;

    /// <summary>
    /// 日付テキスト
    /// </summary>
    [SerializeField]
    private Text dateText;

    [SerializeField]
    RankingManager rankingManager;

    /// <summary>
    /// 項目情報の代入
    /// </summary>
    public void SetInfo(int num, DateTime date)
    {
        dateTime = date;
        // The Japanese form is written first and overwritten for English, where 1 and 2 get st and
        // nd and all other numbers get th.
        titleText.text = "第" + num.ToString() + "回";
        if (Language.NowLanguage == Language.LANGUAGE.English)//英語
        {
            if (num == 1)
            {
                titleText.text = "The " + num.ToString() + "st";
            }
            else if (num == 2)
            {
                titleText.text = "The " + num.ToString() + "nd";
            }
            else
            {
                titleText.text = "The " + num.ToString() + "th";
            }
        }
        // Japanese year-month pattern, replaced by MM/yyyy in English.
        dateText.text = date.ToString("yyyy年M月");
        if (Language.NowLanguage == Language.LANGUAGE.English)//英語
        {
            dateText.text = date.ToString("MM/yyyy");
        }
    }

    /// <summary>
    /// ランキングを開くボタン
    /// </summary>
    public void RankingOpenButton()
    {
        rankingManager.GenerationTimeSet(dateTime);
    }
}
