/*
 * Reuses the parent's ID loading to prepare a TumeshogiGameController session. The typed ID, start
 * turn and move count are kept in tumeshogiData. On success, the record and those settings go into
 * TumeshogiGameController's static fields, and TumeshogiGo then switches scenes.
 */
using BoardGame;
using UnityEngine;
using UnityEngine.UI;
public class TumeshogiSetUpManager : KifuPlaySetUpManager
{
    public TumeshogiData tumeshogiData;

    [SerializeField]
    InputField turnField;
    [SerializeField]
    InputField teNumField;

    public void LoadTumeshogiData()
    {
        // TryParse leaves 0 in any field whose text is not a number, so a blank turn field gives a
        // startTurn of 0.
        int.TryParse(idInputField.text, out tumeshogiData.id);
        int.TryParse(turnField.text, out tumeshogiData.startTurn);
        int.TryParse(teNumField.text, out tumeshogiData.te_num);
        LoadData(tumeshogiData.id, LoadTumeshogiSuccess, LoadFailure);
    }

    void LoadTumeshogiSuccess(KifuData data)
    {
        dataText.text = "ロードに成功したよ";
        TumeshogiGameController.kifuData = data;
        // Copies the ID of the request that just succeeded.
        tumeshogiData.id = this.id;
        TumeshogiGameController.tumeshogiData = tumeshogiData;
        if (successButton)
        {
            successButton.gameObject.SetActive(true);
        }
    }

    public void TumeshogiGo()
    {
        if (TumeshogiGameController.kifuData != null)
        {
            TumeshogiGameController.Tutorial = false;
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.TumeshogiGame.ToString());
        }
    }
}

[System.Serializable]
public class TumeshogiData
{
    public int id;
    public int startTurn;
    public int te_num;
    public string kifu;

    public TumeshogiData(int _id, int _startTurn, int _te_num, string _kifu)
    {
        id = _id;
        startTurn = _startTurn;
        te_num = _te_num;
        kifu = _kifu;
    }
}
