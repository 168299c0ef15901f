/*
 * Shows one RecordData row: a level name from the current language's table, the win, lose and draw
 * counts, and a win rate over decided games with three decimals. When data is null, the node's
 * GameObject is destroyed instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordNode : MonoBehaviour {

    [SerializeField]
    private Text level;
    [SerializeField]
    private Text win;
    [SerializeField]
    private Text lose;
    [SerializeField]
    private Text draw;
    [SerializeField]
    private Text rate;
    [SerializeField]
    private Image back;

    /// <summary>
    /// All three tables are indexed by RecordData.level, so they must keep the same 17 entries and
    /// cover every level RecordManager creates. Index 0 is the row for games against people.
    /// </summary>
    private string[] levelStrings = {"対人","入門","1","2","3","4","5","6","7","8","9","10","11","12","13","14","15"};
    private string[] enlevelStrings = { "VS", "Beginner", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15" };
    private string[] cnlevelStrings = { "对人", "入门", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15" };

    /// <summary>
    /// 表示するデータを格納して表示する
    /// </summary>
    /// <param name="data"></param>
    public void SetInfo(RecordData data)
    {
        if(data == null) {
            // Destroy only takes effect at the end of the frame, so the return is what stops the
            // labels from being written.
            Destroy(this.gameObject);
            return;
        }

        switch (Language.NowLanguage) {
            case Language.LANGUAGE.Japanese:
                level.text = ""+levelStrings[data.level];
                break;
            case Language.LANGUAGE.English:
                level.text = "" + enlevelStrings[data.level];
                break;
            case Language.LANGUAGE.Chinese:
                if (FontManager.Incetanse != null)
                {
                    FontManager.Incetanse.ChinieseSet(ref level);
                }
                level.text = "" + cnlevelStrings[data.level];
                break;
            // Any other language falls back to the Japanese table.
            default:
                level.text = "" + levelStrings[data.level];
                break;
        }

        if ((Language.NowLanguage == Language.LANGUAGE.Chinese) && (FontManager.Incetanse != null))
        {
            FontManager.Incetanse.ChinieseSet(ref win);
            FontManager.Incetanse.ChinieseSet(ref lose);
            FontManager.Incetanse.ChinieseSet(ref draw);
            FontManager.Incetanse.ChinieseSet(ref rate);
        }

        win.text = data.win.ToString();
        lose.text = data.lose.ToString();
        draw.text = data.draw.ToString();
        // Draws are left out of the rate, and n is a float so win/n is not integer division. For
        // example, 3 wins, 1 loss and 5 draws give 3/4, shown as "0.750". With no decided games
        // the rate shows "0.000" instead of NaN.
        float n = data.win + data.lose;
        rate.text = (n <= 0) ? "0.000" : (data.win/n).ToString("0.000");
    }
}
