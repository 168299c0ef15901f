//戦型のInfo表示
using System;
using UnityEngine;
using UnityEngine.UI;

public class SenkeiRankNode : MonoBehaviour
{
    [SerializeField] private Text rank;
    [SerializeField] private Text senkeiName;
    [SerializeField] private Text rate;
    [SerializeField] private Image back;

    /// <summary>
    /// Stored only when the given ID is found in the table; SenkeiListScene hands it to
    /// OnlineSenkeiManager.
    /// </summary>
    private int senkei_id;
    private SenkeiData senkeiData = new SenkeiData();

    /// <summary>
    /// Fills one ranking row: the rank with an ordinal suffix, the strategy name for the current
    /// language and the rate as a percentage.
    /// </summary>
    public void SetInfo(int rank, int senkei_id, float rate)
    {
        this.rank.text = rank.ToString();

        // Ranks 1, 2 and 3 become 1st, 2nd and 3rd; any other rank, such as 4 or 12, gets th.
        if (rank == 1)
        {
            this.rank.text += "st";
        }
        else if (rank == 2)
        {
            this.rank.text += "nd";
        }
        else if (rank == 3)
        {
            this.rank.text += "rd";
        }
        else
        {
            this.rank.text += "th";
        }
        char splitBig = '_';
        char splitSmall = ',';
        // Same names_id lookup as OnlineSenkeiManager.SetUp: row 0 is skipped and the first
        // matching id wins. A language index past the last name falls back to the first name.
        string senkeiDataRow = senkeiData.SenkeiDataString[0];
        for (int i = 1; i < senkeiData.SenkeiDataString.Length; i++)
        {
            senkeiDataRow = senkeiData.SenkeiDataString[i];
            string[] itemsBig = senkeiDataRow.Split(splitBig);
            int id = int.Parse(itemsBig[1]);
            if (id == senkei_id)
            {
                this.senkei_id = senkei_id;
                string senkeiData_all = itemsBig[0];
                string[] itemsSmall = senkeiData_all.Split(splitSmall);
                string senkieName = itemsSmall[0];
                if ((int)Language.NowLanguage <= itemsSmall.Length - 1)
                {
                    senkieName = itemsSmall[(int)Language.NowLanguage];
                }
                this.senkeiName.text = senkieName;
                break;
            }
        }
        // A non-positive rate shows "0.0"; otherwise one decimal is kept, so 12.34 becomes "12.3"
        // and then "12.3%".
        this.rate.text = rate <= 0f ? "0.0" : rate.ToString("0.0");
        this.rate.text = this.rate.text + "%";
        // The back image shows on even ranks only, so rows alternate: rank 2 shows it and rank 3
        // does not.
        back.gameObject.SetActive(!(rank % 2 == 1));
    }

    //戦型ランキングの棋譜リスト
    public void SenkeiListScene()
    {
        //開いた戦型IDDataの一時保存
        OnlineSenkeiManager.OpenSenkei_ID = senkei_id;
        // OnlineSenkeiManager reads OpenSenkei_ID in its Start once this scene has loaded.
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.OnlineSenkeiKifu.ToString());
    }
}
