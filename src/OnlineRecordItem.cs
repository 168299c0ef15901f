using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of an online records list: the opponent, the result and the date. Its buttons open the
/// detail, replay the game in the review and choose it for export.
/// </summary>
public class OnlineRecordItem : MonoBehaviour
{
    /// <summary>
    /// The record's id on the server.
    /// </summary>
    public int id;
    public OnlineRecordDto data;

    [SerializeField] private Text enemyNameText;
    [SerializeField] private Text enemyRankText;
    [SerializeField] private Text resultText;
    [SerializeField] private Text dateText;

    private int slot;

    string[] katiString = new string[] { "勝ち", "Win", "胜利" };
    string[] makeString = new string[] { "負け", "Lose", "失败" };
    string[] hikiwakeString = new string[] { "引き分け", "Draw", "平局" };

    /// <summary>
    /// Shows record dto as row number index. result 0 is this player's win, 2 a draw, any other a
    /// loss; insert_datetime is "yyyy-MM-ddTHH:mm:ss".
    /// </summary>
    public void SetInfo(int index, OnlineRecordDto dto)
    {
        slot = index;
        id = dto.id;
        data = dto;

        enemyNameText.text = dto.name_enemy;
        enemyRankText.text = Language.NowLanguage == Language.LANGUAGE.Japanese ? MyPageData.RankMaster[dto.rank_enemy].rankString : MyPageData.RankMaster[dto.rank_enemy].rankStringEN;
        resultText.text = dto.result == 0 ? katiString[(int)Language.NowLanguage] : dto.result == 2 ? hikiwakeString[(int)Language.NowLanguage] : makeString[(int)Language.NowLanguage];

        string[] date = dto.insert_datetime.Split('T');
        dateText.text = date[0].Replace('-', '/') + " " + date[1].Substring(0, 5);
    }

    /// <summary>
    /// Opens the detail in whichever list this row belongs to.
    /// </summary>
    public void DetailButton()
    {
        OnlineRecordManager recordManager = FindObjectOfType<OnlineRecordManager>();
        if (recordManager != null)
        {
            recordManager.OpenDetail(data);
        }
        else
        {
            FindObjectOfType<OnlineSenkeiManager>().OpenDetail(data);
        }
    }

    /// <summary>
    /// Chooses this row for the list's export buttons.
    /// </summary>
    public void ExportSelectButton()
    {
        KifuExport.slotNum = slot;
    }

    /// <summary>
    /// Fetches the moves and opens the review from the first move.
    /// </summary>
    public void ReplayButton()
    {
        MainManager.Instance.loadingObject.SetActive(true);
        OnlineRecord.GetOnlineRecordKifuList(id, data.platform, (json) =>
        {
            MainManager.Instance.loadingObject.SetActive(false);
            if (json.onlineRecordList == null || json.onlineRecordList.Count == 0)
            {
                return;
            }

            data.kifu = json.onlineRecordList[0].kifu;
            OnlineKansouGameController.kifuData = new KifuData()
            {
                kifu = TaikyokuLogManager.StringToKifu(data.kifu),
                order = data.play_order,
                level = data.rank_enemy,
                result = data.result,
                time = data.play_time,
                unique = 0,
                insertDataTtime = data.insert_datetime,
                player1Name = data.name,
                player2Name = data.name_enemy,
                player1level = data.rank,
                player2level = data.rank_enemy
            };
            OnlineKansouGameController.kifuStartTurn = 0;
            OnlineKansouGameController.OnlineRecordDto = data;
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.OnlineKansouGame.ToString());
        }, () =>
        {
            MainManager.Instance.loadingObject.SetActive(false);
        });
    }
}
