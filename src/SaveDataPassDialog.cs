/*
 * Dialog for changing the password of the registered ID. Chack requires both fields filled,
 * applies the InputLimit checks and starts a coroutine that asks UsedTakeover whether the first
 * field is the current password, waiting on the connect flag that each callback clears. The
 * confirm button is uncovered only when that check passed and the second field's InputLimit
 * reports OK; UpdatePassButton then sends both fields and switches to the complete or failure
 * dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SaveDataPassDialog : MonoBehaviour
{

    [SerializeField]
    Text nowIDText;

    [SerializeField]
    InputField[] inputField;

    bool connect = false;

    [SerializeField]
    GameObject loadObj;

    [SerializeField]
    GameObject buttonCover;

    [SerializeField]
    GameObject errerMessage;

    [SerializeField]
    GameObject completeDialog;

    [SerializeField]
    GameObject failureDialog;

    /// <summary>
    /// Holds the last password check result; a failed request leaves the previous value in place.
    /// </summary>
    bool inputOk = false;

    [SerializeField]
    InputLimit[] inputLimit;

    [SerializeField]
    Text errorMessege;
    [SerializeField]
    RectTransform errorMessegeRect;

    int nowtextStrNum = 0;

    [SerializeField]
    float oneSize = 27.0f;

    string[] textStr = new string[]
    {
        "×パスワードが一致していません",
    };

    string[] textStrEn = new string[]
    {
        "Passwords do not match.",
    };

    string[] textStrCn = new string[]
    {
        "×密码不匹配。",
    };

    void OnEnable()
    {
        if (UsedTakeover.Instance.Name != string.Empty)
        {
            nowIDText.text = UsedTakeover.Instance.Name;
        }
        // Both fields are cleared on every enable, while the current ID label is only updated when
        // a name exists.
        inputField[0].text = string.Empty;
        inputField[1].text = string.Empty;
    }

    public void Chack()
    {
        if (inputField[0].text == string.Empty || inputField[1].text == string.Empty)
        {
            return;
        }
        inputLimit[0].Check();
        inputLimit[1].Check();
        StartCoroutine(TextChack());
    }

    IEnumerator TextChack()
    {
        loadObj.SetActive(true);
        connect = true;
        UsedTakeover.Instance.CheckPassword(inputField[0].text, TextChackSuccess, TextChackFailure);

        //通信判定が終わるまで待機
        while (connect)
        {
            yield return new WaitForSeconds(0);
        }

        // Example: a correct current password but a second field that fails inputLimit[1] still
        // keeps the button covered and shows the mismatch message.
        if (inputOk == true && inputLimit[1].GetOK)
        {
            buttonCover.SetActive(false);
        }
        else
        {
            // Only one message exists, so index 0 is used for every failure here.
            nowtextStrNum = 0;
            LanguageChange();
            errerMessage.SetActive(true);
            buttonCover.SetActive(true);
        }

        loadObj.SetActive(false);
    }

    //重複判定かえってきたとき
    void TextChackSuccess(bool result)
    {
        connect = false;
        inputOk = result;
    }

    //重複判定の失敗
    void TextChackFailure()
    {
        connect = false;
    }

    //エラーメッセージを消す
    public void ErrerMessageOff()
    {
        errerMessage.SetActive(false);
    }

    public void UpdatePassButton()
    {
        UsedTakeover.Instance.UpdatePassword(inputField[0].text, inputField[1].text, (json) =>
           {
               // A success reply with no takeover or empty data returns early and leaves this
               // dialog open with both result dialogs untouched.
               if (json.takeover == null || json.takeover.data == string.Empty)
               {
                   return;
               }

               completeDialog.SetActive(true);
               failureDialog.SetActive(false);

               this.gameObject.SetActive(false);
           }, ()=> 
               {
                   completeDialog.SetActive(false);
                   failureDialog.SetActive(true);

                   // The failure path shows the failure dialog and also puts the mismatch message
                   // back on this dialog.
                   nowtextStrNum = 0;
                   LanguageChange();
                   errerMessage.SetActive(true);
               });
    }

    public void LanguageChange()
    {
        //中国語の場合フォントを変更
        if (FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref errorMessege);
        }

        switch (Language.NowLanguage)
        {
            case Language.LANGUAGE.Japanese:
                errorMessege.text = textStr[nowtextStrNum];
                break;
            case Language.LANGUAGE.English:
                errorMessege.text = textStrEn[nowtextStrNum];
                break;
            case Language.LANGUAGE.Chinese:
                errorMessege.text = textStrCn[nowtextStrNum];
                break;
            default:
                errorMessege.text = textStr[nowtextStrNum];
                break;
        }
    }

}
