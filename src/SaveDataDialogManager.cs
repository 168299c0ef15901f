/*
 * Switches the save-data UI between register and change modes depending on whether UsedTakeover
 * holds a Uid. SelectDialog shows exactly one of the two dialogs, and ChangeText relabels the save
 * button in the current language; OnEnable runs ChangeText so the label is refreshed every time
 * the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveDataDialogManager : MonoBehaviour {

    [SerializeField]
    GameObject saveDialog;

    [SerializeField]
    GameObject saveChangeDialog;

    [SerializeField]
    Text saveButtonText;

    /// <summary>
    /// Index 0 is the register label and index 1 the change label; the English and Chinese arrays
    /// keep the same order.
    /// </summary>
    string[] saveButtonStrList = new string[]
    {
        "登録", "変更"
    };

    string[] saveButtonStrListEn = new string[]
    {
        "Registration", "Change"
    };

    string[] saveButtonStrListCn = new string[]
    {
         "上传", "更改"     
    };

    void OnEnable()
    {
        ChangeText();
    }

    //IDとパスワードの登録ダイアログ、変更ダイアログを出す
    public void SelectDialog()
    {
        // Both are hidden first so that only the one chosen below ends up active, whatever state
        // was left from before.
        saveDialog.SetActive(false);
        saveChangeDialog.SetActive(false);

        if (string.IsNullOrEmpty(UsedTakeover.Instance.Uid))
        {
            saveDialog.SetActive(true);
        }
        else
        {
            saveChangeDialog.SetActive(true);
        }
    }

    //ボタンのテキストを変更
    public void ChangeText()
    {
        //中国語の場合フォントを変更
        if (FontManager.Incetanse != null)
        {
            // The Text is passed by ref, so ChinieseSet may replace the reference itself; the call
            // is skipped while no FontManager instance exists.
            FontManager.Incetanse.ChinieseSet(ref saveButtonText);
        }

        //ID未登録の場合、新規登録のボタンに変更
        if (string.IsNullOrEmpty(UsedTakeover.Instance.Uid))
        {
            switch (Language.NowLanguage)
            {
                case Language.LANGUAGE.Japanese:
                    saveButtonText.text = saveButtonStrList[0];
                    break;
                case Language.LANGUAGE.English:
                    saveButtonText.text = saveButtonStrListEn[0];
                    break;
                case Language.LANGUAGE.Chinese:
                    saveButtonText.text = saveButtonStrListCn[0];
                    break;
                // Any language outside the three listed falls back to the Japanese label.
                default:
                    saveButtonText.text = saveButtonStrList[0];
                    break;
            }
            
        }
        else
        {
            switch (Language.NowLanguage)
            {
                case Language.LANGUAGE.Japanese:
                    saveButtonText.text = saveButtonStrList[1];
                    break;
                case Language.LANGUAGE.English:
                    saveButtonText.text = saveButtonStrListEn[1];
                    break;
                case Language.LANGUAGE.Chinese:
                    saveButtonText.text = saveButtonStrListCn[1];
                    break;
                default:
                    saveButtonText.text = saveButtonStrList[1];
                    break;
            }
        }
    } 
}
