/*
 * Fills one log row's four text labels (date, opponent level, side and result) from a
 * TaikyokuLogData entry, picking each label by the index of Language.NowLanguage. When the
 * language is Chinese and a FontManager instance exists, each label's font is switched before its
 * text is set. A null entry destroys the row instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaikyokuLogNode : MonoBehaviour
{
    [SerializeField]
    private Text date;

    [SerializeField]
    private Text level;

    [SerializeField]
    private Text sente;

    [SerializeField]
    private Text result;

    /// <summary>
    /// Each of these arrays is indexed by (int)Language.NowLanguage, so it holds one entry for each
    /// language value from 0 to 2.
    /// </summary>
    private string[] playerNameString = new string[3] { "プレイヤー", "Player", "玩家" };
    private string[] senteString = new string[3] { "先手", "Black", "先手" };
    private string[] goteString = new string[3] { "後手", "White", "后手" };
    private string[] hikiwakeString = new string[3] { "引", "Draw", "平局" };
    private string[] katiString = new string[3] { "勝", "Win", "胜" };
    private string[] makeString = new string[3] { "負", "Lose", "负" };

    public void SetInfo(TaikyokuLogData data)
    {
        if (data == null)
        {
            Destroy(gameObject);
            return;
        }

        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref date);
        }

        // Shows only the date, as year/MM/dd with zero-padded month and day; the stored time is
        // dropped.
        date.text = data.date.Year.ToString() + "/" + data.date.Month.ToString("00") + "/" + data.date.Day.ToString("00");
        if (data.playerType == PlayerType.Player)
        {
            if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
            {
                FontManager.Incetanse.ChinieseSet(ref level);
            }
            level.text = playerNameString[(int)Language.NowLanguage];
        }
		else
		{
            switch (Language.NowLanguage)
            {
                case Language.LANGUAGE.Japanese:
                    // The +1 offset shifts the player type into the index range of the name
                    // tables, so the older format's -1 maps to index 0.
                    level.text = ShogiSingleton.playerStrings[(int)data.playerType + 1];
                    break;
                case Language.LANGUAGE.English:
                    level.text = ShogiSingleton.enplayerStrings[(int)data.playerType + 1];
                    break;
                case Language.LANGUAGE.Chinese:
                    if (FontManager.Incetanse != null)
                    {
                        FontManager.Incetanse.ChinieseSet(ref level);
                    }
                    level.text = ShogiSingleton.cnplayerStrings[(int)data.playerType + 1];
                    break;
                default:
                    level.text = ShogiSingleton.playerStrings[(int)data.playerType + 1];
                    break;
            }
        }

        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref sente);
            FontManager.Incetanse.ChinieseSet(ref result);
        }

        // A sente value of 0 shows the first-player label; any other value shows the second-player
        // label.
        sente.text = data.sente == 0 ? senteString[(int)Language.NowLanguage] : goteString[(int)Language.NowLanguage];
        // The result is checked against DRAW first, then WIN; any other value is shown as a loss.
        result.text = data.result == TaikyokuLogData.DRAW ? hikiwakeString[(int)Language.NowLanguage] : data.result == TaikyokuLogData.WIN ? katiString[(int)Language.NowLanguage] : makeString[(int)Language.NowLanguage];
    }
}
