/*
 * Builds the record list once in Start by summing wins, losses and draws per CPU level from the
 * local game log and from saved online records. It then instantiates one RecordNode per level
 * under content. Entry 0 stands for games against people, and its node is created but hidden.
 * DeleteLogData clears both sources, using recordData.Length to know how many online slots exist,
 * then reloads the Record scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecordManager : MonoBehaviour {

    [SerializeField]
    private GameObject recordNodePrefab;
    [SerializeField]
    private Transform content;

    private RecordData[] recordData;

    // Use this for initialization
	void Start () {
        BoardWrite();
	}

    /// <summary>
    /// 一覧表示生成
    /// </summary>
    void BoardWrite()
    {
        //普通の対戦記録の読み込み
        List<TaikyokuLogData> logData = TaikyokuLogManager.GetKyokumenLogData();
        // Without a log, the method returns before recordData is allocated, so no rows are built
        // even if online records exist.
        if(logData == null) {
            return;
        }

        recordData = new RecordData[ShogiSingleton.CpuLevelMax];
        //初期化
        for(int i = 0; i< recordData.Length; i++) {
            recordData[i] = new RecordData();
            recordData[i].level = i;
        }

        //ローカル対局記録のロード
        for (int i = 0; i < logData.Count; i++) {
            // The enum value is shifted up by one to index recordData, leaving entry 0 free. Games
            // against a Player are skipped before the index is used.
            int data = (int)logData[i].playerType;
            //AIに対して以外の場合は処理しない
            if (logData[i].playerType == PlayerType.Player) {
                continue;
            }
            int result = logData[i].result;
            //勝利
            if (result == TaikyokuLogData.WIN) {
                recordData[data + 1].win += 1;
                continue;
            }
            //敗北
            if (result == TaikyokuLogData.LOSE) {
                recordData[data + 1].lose += 1;
                continue;
            }
            //引き分け

            recordData[data + 1].draw += 1;

        }

        //オンライン対戦記録のロード
        for (int i = 0; i < recordData.Length; i++) {
            // Online records use the same shift, stored under key i - 1, so index 0 reads key -1.
            if (!string.IsNullOrEmpty(SaveData.TakeoverRecordGameLoad(i - 1))) {
                RecordDataJson recordDataJson = new RecordDataJson();
                recordDataJson = recordDataJson.FromJSON(SaveData.TakeoverRecordGameLoad(i - 1));
                recordData[i].win += recordDataJson.win;
                recordData[i].lose += recordDataJson.lose;
                recordData[i].draw += recordDataJson.draw;
            }
        }

        //実際に生成
        for(int i = 0; i < recordData.Length; i++) {
            // SetParent keeps the world transform by default, which can change the local scale, so
            // the scale is reset to one after parenting.
            GameObject obj = Instantiate(recordNodePrefab);
            RecordNode node = obj.GetComponent<RecordNode>();
            node.SetInfo(recordData[i]);
            node.transform.SetParent(content);
            node.transform.localScale = Vector3.one;
            //対人の場合は一覧表示しない
            if(i == 0) {
                node.gameObject.SetActive(false);
            }
            else {
                node.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 対局記録データを削除する
    /// </summary>
    public void DeleteLogData()
    {
        TaikyokuLogManager.TaikyokuLogDataRefresh();

        //オンライン記録を削除
        for(int i = 0;i < recordData.Length + 1; i++)
        {
            SaveData.TakeoverRecordGameRecord(i - 1, string.Empty);
        }

        // Reloading the Record scene rebuilds the list from the now-cleared data.
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Record.ToString());
    }

}
