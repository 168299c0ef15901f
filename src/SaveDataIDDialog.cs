/*
 * Dialog for changing the registered ID. Chack validates the two fields and starts a coroutine
 * that asks UsedTakeover, one request at a time, whether the new ID is taken and whether the
 * entered password is correct, polling the connect flag that each callback clears. Only a free ID
 * with a matching password uncovers the confirm button; otherwise a localized error is shown and
 * its width fitted to the text. UpdateNameButton then sends the password and new ID and swaps to
 * the complete or failure dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SaveDataIDDialog : MonoBehaviour {

    [SerializeField]
    Text nowIDText;

    [SerializeField]
    InputField[] inputField;

    bool connect = false;

    [SerializeField]
    GameObject errerMessage;

    [SerializeField]
    GameObject buttonCover;

    [SerializeField]
    GameObject loadObj;

    [SerializeField]
    RectTransform loadObjRect;

    [SerializeField]
    GameObject completeDialog;

    [SerializeField]
    GameObject failureDialog;

    [SerializeField]
    Text errorMessege;
    [SerializeField]
    RectTransform errorMessegeRect;

    int nowtextStrNum = 0;

    [SerializeField]
    InputLimit[] inputLimit;

    [SerializeField]
    float oneSize = 27.0f;

    string[] textStr = new string[]
    {
        "×既にそのIDは使用されています",
        "×パスワードが一致していません",
    };

    string[] textStrEn = new string[]
    {
        "This ID is already in use.",
        "Passwords do not match.",
    };

    string[] textStrCn = new string[]
    {
        "×该ID已经被使用",
        "×密码不匹配",
    };


    /// <summary>
    /// Index 0 holds whether the new ID is already in use and index 1 whether the password matched;
    /// they are not reset between runs, so a failed request leaves the previous value.
    /// </summary>
    bool[] inputOk = new bool[2];

    void OnEnable()
    {
        // The ID field starts with the current name, which Chack then rejects as an unchanged
        // submission; the password field is always cleared.
        if (UsedTakeover.Instance.Name != string.Empty)
        {
            inputField[0].text = UsedTakeover.Instance.Name;
            nowIDText.text = UsedTakeover.Instance.Name;
        }
        inputField[1].text = string.Empty;
    }

    public void Chack()
    {
        if(inputField[0].text == string.Empty || inputField[1].text == string.Empty)
        {
            return;
        }
        // Submitting the ID already held makes no request at all.
        if(inputField[0].text == UsedTakeover.Instance.Name)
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
        errerMessage.SetActive(false);
        buttonCover.SetActive(true);
        connect = true;
        UsedTakeover.Instance.CheckName(inputField[0].text, TextChackSuccess, TextChackFailure);

        //通信判定が終わるまで待機
        while (connect)
        {
            // Both the success and failure callbacks clear connect, so the loop ends after either;
            // WaitForSeconds(0) just yields to a later frame.
            yield return new WaitForSeconds(0);
        }

        // Set again before the second request, since the first callback left it false.
        connect = true;
        UsedTakeover.Instance.CheckPassword(inputField[1].text, TextChackSuccess2, TextChackFailure);

        //通信判定が終わるまで待機
        while (connect)
        {
            yield return new WaitForSeconds(0);
        }

        // Example: ID free (false) and password matched (true) uncovers the button; every other
        // combination keeps it covered and shows an error.
        if(inputOk[0] == false && inputOk[1] == true)
        {
            buttonCover.SetActive(false);
        }
        else
        {
            // A taken ID wins over a password mismatch, so only message 0 is shown when both fail.
            if(inputOk[0] == true)
            {
                nowtextStrNum = 0;
                LanguageChange();
            }
            else if (inputOk[1] == false)
            {
                nowtextStrNum = 1;
                LanguageChange();
            }

            ResizeText();
            errerMessage.SetActive(true);
            buttonCover.SetActive(true);
        }

        loadObj.SetActive(false);
    }

    //重複判定かえってきた時
    void TextChackSuccess(bool result)
    {
        connect = false;
        inputOk[0] = result;
    }

    void TextChackSuccess2(bool result)
    {
        connect = false;
        inputOk[1] = result;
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

    public void UpdateNameButton()
    {
        UsedTakeover.Instance.UpdateName(inputField[1].text, inputField[0].text, (json) =>
          {
              // A success reply without a takeover payload or with empty data returns early,
              // leaving this dialog open and both result dialogs untouched.
              if (json.takeover == null || json.takeover.data == string.Empty)
              {
                  return;
              }

              completeDialog.SetActive(true);
              failureDialog.SetActive(false);

              this.gameObject.SetActive(false);
          }, () =>
          {
              completeDialog.SetActive(false);
              failureDialog.SetActive(true);

              errerMessage.SetActive(true);
          });

    }

    void ResizeText()
    {
        int textLength = errorMessege.text.Length;
        // Width is character count times oneSize: a 16-character message at 27 gives 432, and the
        // loader is then placed at half that, 216, plus its own width.
        float textLengthPos = (float)textLength * oneSize;

        errorMessegeRect.sizeDelta = new Vector2(textLengthPos, errorMessegeRect.sizeDelta.y);
        loadObjRect.localPosition = new Vector3((errorMessegeRect.sizeDelta.x / 2) + loadObjRect.sizeDelta.x, loadObjRect.localPosition.y, loadObjRect.localPosition.z);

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
