/*
 * Fills one row of the saved-game list and passes the row's taps back to KifuLocalUserDataManager.
 * Initialize formats the save time, opponent level, side, result, title and move count in the
 * current language, swapping to the Chinese font before Chinese text is set. It stores the slot
 * number that Tap, Edit, Replay and SetExportNum hand to the manager, so Initialize must run
 * before any of these buttons is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class KifuItem : MonoBehaviour
{
    private int kifuNumber;
    [SerializeField] private KifuLocalUserDataManager kifuLocalUserDataManager;
    [SerializeField] private Text titleText;
    [SerializeField] private Text levelText;
    [SerializeField] private Text tebanText;
    [SerializeField] private Text tesuuText;
    [SerializeField] private Text winText;
    [SerializeField] private Text daylText;
	/// <summary>
	/// These label arrays are indexed by (int)Language.NowLanguage, so their order, Japanese,
	/// English, Chinese, has to follow the enum's numbering.
	/// </summary>
	string[] playerNameString = new string[]{ "プレイヤー","Player","玩家"};
	string[] senteString = new string[]{ "先手","Black","先手"};
	string[] goteString = new string[]{ "後手","White","后手"};
	string[] hikiwakeString = new string[]{ "引き分け","Draw","平局" };
	string[] katiString = new string[]{ "勝ち","Win","胜利" };
	string[] makeString = new string[]{ "負け","Lose","失败" };
	string[] teString = new string[]{ "手","move","手" };
    public GameObject checkBox;

    //新しいデータベースを反映させて初期化
    public void Initialize(int num, string title, int level, int teban, int tesuu, int win,string dayOriginal,bool check, Kyokumen.TeaiName teai)
    {
		// Stays as a dash when dayOriginal is null or empty.
		daylText.text="-";
		System.DateTime dataDay;
		dataDay = new System.DateTime ();
		if (!string.IsNullOrEmpty(dayOriginal)) {
			// If parsing fails, dataDay becomes DateTime.MinValue, so the row shows 1/01/01
			// 00:00:00 instead of the dash.
			System.DateTime.TryParse (dayOriginal, out dataDay);
			daylText.text = dataDay.Year + "/" + dataDay.Month.ToString("00") + "/" + dataDay.Day.ToString("00") + " " + dataDay.Hour.ToString("00") + ":" + dataDay.Minute.ToString("00") + ":" + dataDay.Second.ToString("00");
		}

        // A level of -1 marks a game against a player; otherwise the level indexes the localized
        // opponent names one slot later, so level 0 reads entry 1.
        if (level == -1)
        {
			if( Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null )
			{
				FontManager.Incetanse.ChinieseSet(ref levelText);
			}
            levelText.text =playerNameString[(int)Language.NowLanguage];
        }
        else
        {
			switch( Language.NowLanguage )
			{
				case Language.LANGUAGE.Japanese :
					levelText.text = ShogiSingleton.playerStrings[level + 1];			//Japanese
				break;
				case Language.LANGUAGE.English :
					levelText.text = ShogiSingleton.enplayerStrings[level + 1];			//English
				break;
				case Language.LANGUAGE.Chinese :
					if( FontManager.Incetanse != null )
					{
						FontManager.Incetanse.ChinieseSet(ref levelText);
					}
					levelText.text = ShogiSingleton.cnplayerStrings[level + 1];			//Chinese
				break;
				default :
					levelText.text = ShogiSingleton.playerStrings[level + 1];
				break;
			}
        }
		
		if( Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null )
		{
			FontManager.Incetanse.ChinieseSet(ref tebanText);
			FontManager.Incetanse.ChinieseSet(ref winText);
		}
		// 0 shows the first side; any other value shows the second.
		tebanText.text = (teban == 0) ? senteString[(int)Language.NowLanguage] : goteString[(int)Language.NowLanguage];
		// GameEnd saves 0 for a win, 1 for a loss and 2 for a draw.
		winText.text = (win == 2) ? hikiwakeString[(int)Language.NowLanguage] : (win == TaikyokuLogData.WIN) ? katiString[(int)Language.NowLanguage] : makeString[(int)Language.NowLanguage];

        kifuNumber = num;
		if( Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null )
		{
			FontManager.Incetanse.ChinieseSet(ref titleText);
			FontManager.Incetanse.ChinieseSet(ref tesuuText);
		}
        titleText.text = title;
		// For handicap games the handicap name is appended to the title, and the side label is
		// replaced by localized texts 664 and 665, overriding the value set above.
		if(teai != Kyokumen.TeaiName.TEAI_0_HIRATE){
			titleText.text += "   "+Kyokumen.TeaiString[(int)teai];
			tebanText.text = (teban == 0) ? Localization.GetText("664") : Localization.GetText ("665");
		}


        tesuuText.text = tesuu.ToString() + teString[(int)Language.NowLanguage];
        
        // Shows the check box only when check is true.
        checkBox.gameObject.SetActive(check);
    }

    public void Tap()
    {
        kifuLocalUserDataManager.KifuSlotTap(kifuNumber);
    }

    public void Edit()
    {
        kifuLocalUserDataManager.EditButton(kifuNumber);
    }

    public void Replay()
    {
        kifuLocalUserDataManager.ReplayButton(kifuNumber);
    }

    public void SetExportNum()
    {
        kifuLocalUserDataManager.SetExportButton(kifuNumber);
    }
}
