/*
 * Shows one row of the ranking list. RankingManager clones a hidden template and calls SetInfo
 * with the row's tie-adjusted rank and its server record. SetInfo fills in the rank, wins and
 * name, highlights the row belonging to this player, swaps the rank number for a medal object for
 * ranks 1 to 3, and picks a flag sprite by country name. The stored record later lets the row's
 * button open that player's profile through the manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ランキングのアイテム管理
/// </summary>
public class RankingItem : MonoBehaviour
{
    /// <summary>
    /// Public because RankingManager reads the previous row's rank to give tied scores the same
    /// rank.
    /// </summary>
    public int rank;

    /// <summary>
    /// 順位テキスト
    /// </summary>
    [SerializeField]
    private Text rankText;

    /// <summary>
    /// スコアテキスト
    /// </summary>
    [SerializeField]
    private Text scoreText;

    /// <summary>
    /// 名前テキスト
    /// </summary>
    [SerializeField]
    private Text nameText;

    /// <summary>
    /// ランキングのデータ
    /// </summary>
    JALNEDOR.RankingDto dto;

    /// <summary>
    /// ランキングマネージャー
    /// </summary>
    [SerializeField]
    RankingManager rankingManager;

    [SerializeField]
    Image arrowImage;

    [SerializeField]
    Image frameImage;

    [SerializeField]
    Sprite frameSpriteNormal;

    [SerializeField]
    Sprite frameSpriteUser;

    [SerializeField]
    private Image languageImage;

    /// <summary>
    /// Matched by sprite name against the country value; RankingManager also reads this list from
    /// its template row.
    /// </summary>
    public List<Sprite> languageSpriteList;

    /// <summary>
    /// Medal objects for ranks 1, 2 and 3, in that order; SetInfo indexes 0 to 2, so at least three
    /// are needed.
    /// </summary>
    [SerializeField]
    private List<GameObject> rankGameObject;

    /// <summary>
    /// 項目情報の代入
    /// </summary>
    public void SetInfo(int rank, JALNEDOR.RankingDto data)
    {
        this.rank = rank;

        this.dto = data;

        rankText.text = this.rank.ToString() + "位";
        if(Language.NowLanguage == Language.LANGUAGE.English)//英語
        {
            if (rank == 1)
            {
                rankText.text = this.rank.ToString() + "st";
            }
            else if (rank == 2)
            {
                rankText.text = this.rank.ToString() + "nd";
            }
            else
            {
                rankText.text = this.rank.ToString() + "th";
            }
        }
        // N0 adds group separators, e.g. 12345 shows as 12,345 under an English-style culture.
        scoreText.text = data.score.ToString("N0") + "勝";
        if (Language.NowLanguage == Language.LANGUAGE.English)//英語
        {
            scoreText.text = data.score.ToString("N0") + "wins";
        }
        nameText.text = data.user_name;

        // ユーザーは文字色変える
        Color userColor = Color.white;

        // The player's own row is recognised by generate id: its text turns dark grey (50/255,
        // about 0.196 per channel), the arrow appears and the user frame sprite is used.
        if (data.generate_id == SaveData.GenerateId)
        {
            float widthColor = 255;
            userColor = new Color(50 / widthColor, 50 / widthColor, 50 / widthColor);
            arrowImage.gameObject.SetActive(true);
            frameImage.sprite = frameSpriteUser;
        }
        else
        {
            arrowImage.gameObject.SetActive(false);
            frameImage.sprite = frameSpriteNormal;
        }

        // 色設定
        rankText.color = userColor;
        scoreText.color = userColor;
        nameText.color = userColor;

        // For ranks 1 to 3, exactly one medal is shown and the rank text is hidden; from rank 4
        // on, the numeric text shows instead.
        if (rank == 1)
        {
            rankGameObject[0].gameObject.SetActive(true);
            rankGameObject[1].gameObject.SetActive(false);
            rankGameObject[2].gameObject.SetActive(false);
            rankText.gameObject.SetActive(false);
        }
        else if (rank == 2)
        {
            rankGameObject[0].gameObject.SetActive(false);
            rankGameObject[1].gameObject.SetActive(true);
            rankGameObject[2].gameObject.SetActive(false);
            rankText.gameObject.SetActive(false);
        }
        else if (rank == 3)
        {
            rankGameObject[0].gameObject.SetActive(false);
            rankGameObject[1].gameObject.SetActive(false);
            rankGameObject[2].gameObject.SetActive(true);
            rankText.gameObject.SetActive(false);
        }
        else
        {
            rankGameObject[0].gameObject.SetActive(false);
            rankGameObject[1].gameObject.SetActive(false);
            rankGameObject[2].gameObject.SetActive(false);
            rankText.gameObject.SetActive(true);
        }

        // 国旗
        if (string.IsNullOrEmpty(dto.country))
        {
            languageImage.gameObject.SetActive(false);
        }
        else
        {
            Sprite sprite = null;
            for (int i = 0; i < languageSpriteList.Count; i++)
            {
                if (dto.country == languageSpriteList[i].name)
                {
                    sprite = languageSpriteList[i];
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
    /// Relies on SetInfo having stored dto first.
    /// </summary>
    public void ProfileOpenButton()
    {
        rankingManager.ProfileOpenButton(dto.generate_id);
    }
}
