/*
 * Validates one field of the registration form, either the name or the password, and reports to
 * SaveDataSend after every check so it can recompute whether the confirm button stays covered.
 * EndChack rejects empty or short input locally; otherwise a coroutine asks UsedTakeover whether a
 * name is taken while the field is disabled and a loading image shows. The result is written as a
 * localized status line, and its width and the image's position are recalculated from its length.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SaveDataInputChack : MonoBehaviour {

    //最低文字数
    const int MinNum = 4;

    //最大文字数
    const int MaxNum = 8;

    [SerializeField]
    SaveDataSend saveDataSend;

    /// <summary>
    /// True only after a check finds the value available; every EndChack resets it first.
    /// </summary>
    bool ok = false;
    public bool GetOK
    {
        get { return ok; }
    }

    bool connect = false;

    public enum InputType
    {
        Name, Pass
    }

    [SerializeField]
    InputType inputType;

    [SerializeField]
    public InputField inputField;

    [SerializeField]
    Text text;
    [SerializeField]
    RectTransform textRect;
    float textRectStartPos = 0;
    int textStartLength = 0;

    [SerializeField]
    GameObject loadImage;
    [SerializeField]
    RectTransform imageRect;

    int nowtextStrNum = 0;

    [SerializeField]
    float oneSize = 30.0f;

    //0＝未入力、1＝文字数少ないよ
    string[] textStr = new string[]
    {
        "×未入力",
        "×文字数が足りません",
        "×既に使用されています",
        "◯使用可能",
    };

    string[] textStrEn = new string[]
    {
        "Not yet entered", 
        "Not enough characters",
        "It is already in use",
        "Available"
    };

    string[] textStrCn = new string[]
    {
        "×未输入",
        "×字数不够",
        "×已经被使用",
        "◯可使用"
    };

    void Start()
    {
        ok = false;

        textRectStartPos = textRect.localPosition.x;
        textStartLength = text.text.Length;

        nowtextStrNum = 0;

        LanguageChange();
        
        ResizeText();

        imageRect.gameObject.SetActive(false);
    }

    public void EndChack()
    {
        ok = false;
        //空文
        if(inputField.text == string.Empty)
        {
        // An empty field resets the status line to the not-entered message and still notifies
        // SaveDataSend, which then sees ok as false.
        nowtextStrNum = 0;
        LanguageChange();
        ResizeText();
        saveDataSend.InputChack();
        return;
        }
        
        //文字数不足
        if (inputField.text.Length < MinNum)
        {
            // Example: "abc" has length 3, below MinNum 4, so the not-enough-characters message is
            // shown without any request.
            nowtextStrNum = 1;
            LanguageChange();
            ResizeText();
            saveDataSend.InputChack();
            return;
        }
        

        StartCoroutine(TextChack());
    }

    IEnumerator TextChack()
    {
        connect = true;
        loadImage.SetActive(connect);

        inputField.enabled = !connect;

        switch (inputType)
        {
            case InputType.Name:
                UsedTakeover.Instance.CheckName(inputField.text,TextChackSuccess, TextChackFailure);
                break;
            // Passwords are not sent anywhere; calling the callback with false marks any password
            // of four or more characters available and clears connect before the wait loop starts.
            case InputType.Pass:
                TextChackSuccess(false);
                break;
        }

        //通信判定が終わるまで待機
        while (connect)
        {
            yield return new WaitForSeconds(0);
        }

        loadImage.SetActive(connect);
        inputField.enabled = !connect;

        // Runs after either callback, so SaveDataSend re-evaluates every field even when the
        // request failed.
        saveDataSend.InputChack();

        yield return new WaitForSeconds(0);
    }

    //重複判定かえってきた時
    void TextChackSuccess(bool result)
    {
        //使われてたとき
        if (result)
        {
            nowtextStrNum = 2;
            LanguageChange();
            ResizeText();
        }
        //使われてないとき
        else
        {
            nowtextStrNum = 3;
            LanguageChange();
            ResizeText();
            ok = true;
        }

        connect = false;
    }

    //重複判定の失敗
    void TextChackFailure()
    {
        // A failed request leaves ok false and the previous status text untouched.
        connect = false;
    }

    void ResizeText()
    {
        int textLength = text.text.Length;
        // Example: "Available" is 9 characters, so at oneSize 30 the width is 270, the text is
        // centered at 135 times its x scale, and the image sits at 135 plus its scaled width.
        float textLengthPos = (float)textLength * oneSize;

        textRect.sizeDelta = new Vector2(textLengthPos, textRect.sizeDelta.y);

        textRect.localPosition = new Vector3((textRect.sizeDelta.x / 2) * textRect.localScale.x, textRect.localPosition.y, textRect.localPosition.z);
        imageRect.localPosition = new Vector3((textRect.sizeDelta.x / 2) + (imageRect.sizeDelta.x * imageRect.localScale.x), imageRect.localPosition.y, imageRect.localPosition.z);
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
