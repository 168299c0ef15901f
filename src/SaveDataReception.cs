/*
 * Restores save data from the server by ID and password. InputChack requires both fields, then a
 * coroutine asks UsedTakeover whether the ID exists and, if so, requests the stored data with
 * TransferData. Depending on the reply it shows the received version and fails, clears the
 * takeover identity and fails, or backs up the current data, overwrites local storage with the
 * received data and registers the takeover; each outcome ends by deactivating this object with the
 * complete or failure dialog shown.
 */
using UnityEngine;
using System.Collections;
using JALNEDOR;
using UnityEngine.UI;

public class SaveDataReception : MonoBehaviour {

    bool connect = false;

    [SerializeField]
    InputField idInput;

    [SerializeField]
    InputField passInput;

    [SerializeField]
    Text text;
    int nowtextStrNum = 0;

    [SerializeField]
    GameObject loadObj;

    [SerializeField]
    GameObject completeDialog;

    [SerializeField]
    GameObject failureDialog;

    /// <summary>
    /// Set from the ID check: true means the ID is known to the server, which is the only case that
    /// requests data.
    /// </summary>
    bool inputOk = false;

    //バージョン
    [SerializeField]
    Text ver_text;

    //受け取りセーブデータバージョン
    [SerializeField]
    Text ver_receive_text;

    string[] textStr = new string[]
    {
        "IDが入力されていません",
        "パスワードが入力されていません",
        "IDとパスワードが一致していません",
    };

    string[] textStrEn = new string[]
    {
        "ID is not entered",
        "Password has not been entered",
        "The ID and the password do not match"
    };

    string[] textStrCn = new string[]
    {
        "没有输入ID",
        "没有输入密码",
        "ID和密码不匹配"
    };

    void OnEnable()
    {
        // Shows the local save-data version so it can be compared with the one written to
        // ver_receive_text on a mismatch.
        ver_text.text = "Ver " + SaveData.SaveDataVer.ToString();
    }

    IEnumerator TextChack()
    {
        loadObj.SetActive(true);
        //IDの通信
        connect = true;
        UsedTakeover.Instance.CheckName(idInput.text, TextChackSuccess, TextChackFailure);
        while (connect)
        {
            yield return new WaitForSeconds(0);
        }

        // A false result, meaning the ID is not registered, shows message 2 instead.
        if (inputOk)
        {
            UsedTakeover.Instance.TransferData(SaveData.GenerateId, idInput.text, passInput.text, (json) =>
            {
                if (json.takeover != null && json.takeover.data != null)
                {
                    // The payload is parsed as soon as it arrives, before the branches below
                    // decide whether the transfer succeeds.
                    UsedUserSaveData.Instance.userSaveData = UsedUserSaveData.Instance.userSaveData.FromJSON(json.takeover.data);
                }

                //セーブデータバージョンが異なる場合を判別するため、変数を持たせる
                if (json.savedata_var != -1)
                {
					// A savedata_var other than -1 ends the transfer as a failure, with the
					// server's version shown.
					ver_receive_text.text = "Ver " + json.savedata_var;
					loadObj.SetActive(false);
					completeDialog.SetActive(false);
					failureDialog.SetActive(true);

					this.gameObject.SetActive(false);
				}
				//アイテム空の場合、データをリセットして終了する
				else if(UsedUserSaveData.Instance.userSaveData == null || json.takeover == null || json.takeover.data == null)
				{
					// Null parsed data or a missing payload also fails, and Uid and Name are
					// cleared first.
					UsedTakeover.Instance.Uid = null;
					UsedTakeover.Instance.Name = null;

					loadObj.SetActive(false);
					completeDialog.SetActive(false);
					failureDialog.SetActive(true);

					this.gameObject.SetActive(false);
				}
				else
                {
                    // SaveBeforeTakeOver runs before anything local is wiped; if it fails, the
                    // failure dialog is shown and PlayerPrefs is left untouched.
                    UsedTakeover.Instance.SaveBeforeTakeOver((returnSaveJson) => {
                        //上書き処理
                        UsedUserSaveData.Instance.userSaveData = UsedUserSaveData.Instance.userSaveData.FromJSON(json.takeover.data);

                        // Uid, Name and the generate id are read into locals before
                        // PlayerPrefs.DeleteAll wipes every key, then written back, with the old
                        // generate id kept as OldSaveDataGenerateId.
                        string uid = UsedTakeover.Instance.Uid;
                        string name = UsedTakeover.Instance.Name;
                        string generateId = SaveData.GenerateId;

                        PlayerPrefs.DeleteAll();
                        UsedTakeover.Instance.Uid = uid;
                        UsedTakeover.Instance.Name = name;
                        SaveData.OldSaveDataGenerateId = generateId;

                        UsedUserSaveData.Instance.userSaveData.Load();

                        // The takeover counts as complete only once InsertTakeOverUser succeeds;
                        // its failure shows the failure dialog although PlayerPrefs has already
                        // been wiped.
                        TakeOverUser.InsertTakeOverUser((insertSaveJson) => {

                            loadObj.SetActive(false);
                            completeDialog.SetActive(true);
                            failureDialog.SetActive(false);

                            this.gameObject.SetActive(false);
                        }, () => 
                           {
                               loadObj.SetActive(false);
                               completeDialog.SetActive(false);
                               failureDialog.SetActive(true);

                               this.gameObject.SetActive(false);
                           });

                    }, () =>
                        {
                            loadObj.SetActive(false);
                            completeDialog.SetActive(false);
                            failureDialog.SetActive(true);

                            this.gameObject.SetActive(false);
                        });

                }

                }, () =>
                {
					loadObj.SetActive(false);
					completeDialog.SetActive(false);
					failureDialog.SetActive(true);

					this.gameObject.SetActive(false);
				});
        }
        else
        {
            nowtextStrNum = 2;
            LanguageChange();
            text.gameObject.SetActive(true);
        }

        // This runs right after TransferData is called, not after its callbacks, which turn the
        // loader off again themselves.
        loadObj.SetActive(false);

        yield return new WaitForSeconds(0);
    }

    void TextChackSuccess(bool result)
    {
        inputOk = result;
        connect = false;
    }

    /// <summary>
    /// A failed ID check ends the whole flow: the coroutine's wait loop exits and this object is
    /// deactivated with the failure dialog shown.
    /// </summary>
    void TextChackFailure()
    {
        connect = false;

        loadObj.SetActive(false);
        completeDialog.SetActive(false);
        failureDialog.SetActive(true);

        this.gameObject.SetActive(false);
    }

    public void InputChack()
    {
        // The message line is hidden first; an empty ID is reported before an empty password, and
        // only when both are filled does the request start.
        text.gameObject.SetActive(false);
        //ID空
        if (idInput.text == string.Empty)
        {
            nowtextStrNum = 0;
            LanguageChange();
            text.gameObject.SetActive(true);
            return;
        }
        //パス空
        if(passInput.text == string.Empty)
        {
            nowtextStrNum = 1;
            LanguageChange();
            text.gameObject.SetActive(true);
            return;
        }
        StartCoroutine(TextChack());
    }

    public void LanguageChange()
    {
        //中国語の場合フォントを変更
        if (FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref text);
        }

        switch (Language.NowLanguage)
        {
            case Language.LANGUAGE.Japanese:
                text.text = textStr[nowtextStrNum];
                break;
            case Language.LANGUAGE.English:
                text.text = textStrEn[nowtextStrNum];
                break;
            case Language.LANGUAGE.Chinese:
                text.text = textStrCn[nowtextStrNum];
                break;
            default:
                text.text = textStr[nowtextStrNum];
                break;
        }
    }
}
