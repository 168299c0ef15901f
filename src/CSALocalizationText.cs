/*
 * On Start, fills a UI Text with a localized note saying where saved game records are stored,
 * which is Application.persistentDataPath.
 */
using UnityEngine;
using UnityEngine.UI;

//CSA棋譜の保存先をデバイス毎に表示させる｡ローカライズ付き
public class CSALocalizationText : MonoBehaviour
{
    [SerializeField]
    Text text;

    /// <summary>
    /// Both arrays are indexed by the int value of Language.NowLanguage, so their entry order must
    /// follow that enum's order.
    /// </summary>
    string[] textString = {
        "保存したファイルは\n",
        "The saved file is in\n",
        "保存的文件位于場所\n"
    };
    string[] text2String = {
        "にあります",
        string.Empty,
        string.Empty
    };

    // Use this for initialization
    void Start()
    {
        var path = Application.persistentDataPath;  //現在からは見られないので、このデータパスを出力して教えてあげるしかない。
        var wrap = "\n";

        // Japanese and Chinese put the path on its own line before the suffix; English adds its
        // empty suffix first and the path last.
        if (Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            text.text = textString[(int)Language.NowLanguage] + path + wrap + text2String[(int)Language.NowLanguage];
        }
        else if (Language.NowLanguage == Language.LANGUAGE.English)
        {
            text.text = textString[(int)Language.NowLanguage] + text2String[(int)Language.NowLanguage] + path;
        }
        else if (Language.NowLanguage == Language.LANGUAGE.Chinese)
        {
            // The Chinese font is applied before the text is set, and only when a FontManager
            // instance exists.
            if (FontManager.Incetanse != null) FontManager.Incetanse.ChinieseSet(ref text);
            text.text = textString[(int)Language.NowLanguage] + path + wrap + text2String[(int)Language.NowLanguage];
        }
        else
        {
            text.text = textString[(int)Language.NowLanguage] + path + text2String[(int)Language.NowLanguage];
        }
    }
}
