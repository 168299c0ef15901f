/*
 * Submits the registration form: SaveDataSendButton stores the entered name, serializes the
 * current save data and sends it with the generate id, name and password, then shows the complete
 * or failure dialog and hides itself. InputChack is called by each SaveDataInputChack and uncovers
 * the confirm button only when all of them report OK.
 */
using UnityEngine;
using JALNEDOR;
using JALNEDOR.Json;

public class SaveDataSend : MonoBehaviour
{

    [SerializeField]
    SaveDataInputChack[] saveDataInputChack;

    [SerializeField]
    GameObject completeDialog;
    [SerializeField]
    GameObject failureDialog;
    [SerializeField]
    GameObject decisionCover;

    [SerializeField]
    SaveDataDialogManager sddm;

    bool ok = false;

    //セーブデータの送信、受信を行うと同時にUIも変える
    public void SaveDataSendButton()
    {
        //サーバーにセーブデータを登録　完了したらダイアログの切り替えと、アカウント切り替えを行う。
        UsedTakeover.Instance.Name = saveDataInputChack[0].inputField.text;

        //現在のセーブデータをString型に変換し、データ送信も行う。
        UsedUserSaveData.Instance.userSaveData.Save();

        string saveData = UsedUserSaveData.Instance.userSaveData.ToJSON();

        UsedTakeover.Instance.InsertData(SaveData.GenerateId, saveDataInputChack[0].inputField.text, saveDataInputChack[1].inputField.text, saveData, (takeoverJson) =>
        {
            // On success the dialog manager, when assigned, relabels its button from
            // UsedTakeover's Uid.
            if(sddm != null)
            {
            sddm.ChangeText();
            }

            completeDialog.SetActive(true);
            failureDialog.SetActive(false);

            this.gameObject.SetActive(false);
        }, () =>
          {
              completeDialog.SetActive(false);
              failureDialog.SetActive(true);

              this.gameObject.SetActive(false);
          }, null);

    }

    //入力チェックが完了次第、決定ボタンのカバーを消す
    public void InputChack()
    {
        ok = true;

        // Example: with a name checker that passed and a password checker that did not, ok ends
        // false and the cover stays; an empty array leaves ok true.
        for (int i = 0, k = saveDataInputChack.Length; i < k; i++)
        {
            if(saveDataInputChack[i].GetOK == false)
            {
                ok = false;
            }
        }

        decisionCover.SetActive(!ok);

    }

}
