/*
 * Shows one online record's name, rank and date, and keeps the record for EnemyOnlineRecordScene.
 * That method passes it to OnlineRecordManager before starting a scene change.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserNameItem : MonoBehaviour
{
    private OnlineRecordDto data;

    [SerializeField]
    private Text nameText;

    [SerializeField]
    private CustomRank playerCustomRank;

    [SerializeField]
    private Text datetime;

    public void SetInfo(OnlineRecordDto data)
    {
        this.data = data;
        nameText.text = data.name;
        playerCustomRank.Initialize(MyPageData.RankMaster[data.rank]);

        // The insert_datetime value must split into a dash-separated date and a colon-separated
        // time around 'T'. A missing part throws an index exception. Only the year, month and day
        // reach the label.
        string[] date = data.insert_datetime.Split('T');
        string[] ymd = date[0].Split('-');
        string year = ymd[0];
        string month = ymd[1];
        string day = ymd[2];

        string[] time = date[1].Split(':');
        string hour = time[0];
        string min = time[1];
        string sec = time[2];

        datetime.text = string.Empty + year + "/" + month + "/" + day;
    }

    public void EnemyOnlineRecordScene()
    {
        // SetInfo must have run first, or data is null here. The name, id and platform are stored
        // in statics for the next scene to read.
        OnlineRecordManager.userNameData = data.name;
        OnlineRecordManager.generateIdData = data.generate_id;
        OnlineRecordManager.platformData = data.platform;
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.KifuplaySetUp.ToString());
    }
}
