/*
 * Drives the pre-game settings screen. It fills the CPU level and tactics dropdowns in the current
 * language, restores button selections from saved values, and turns those choices into the first
 * and later player types in ShogiSingleton's gameSetting. Mode, side and level are read and
 * written through SaveData, and each handler that changes one of them reruns BattleSetUp so the
 * two player slots stay in step. Tactics and hint choices go straight into tacticsGameSetting. The
 * start methods set guidance mode and load a scene, and the escape action is hooked to load the
 * Title scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


public class TaikyokuSetUpManager : MonoBehaviour
{
	[SerializeField] private Dropdown cpuLevelDd;		//CPUのレベル
	[SerializeField] private Dropdown cpuTacticsDd;		//CPUのタイプ
	[SerializeField] ButtonCover battleTypeButtonCover;	//対戦形式
	[SerializeField] ButtonCover senteTypeButtonCover;	//先手後手
	[SerializeField] ButtonCover hintTypeButtonCover;	//ヒント
	[SerializeField] Image cpuCover;					//cpuのアイコン
	[SerializeField] Image tebanCover;					//対戦者のアイコン
	[SerializeField] GameObject newIcon;		//ニューアイコンの表示場相
	[SerializeField] Text ItemDpText;

	/// <summary>
	/// These properties proxy to SaveData. senteType and cpuLevel are static, so they read and
	/// write the same stored values without needing an instance.
	/// </summary>
	public int battleType {
		set { SaveData.battleTypeOriginal = value; }
		get { return SaveData.battleTypeOriginal; }
	}

	public static int senteType {
		set { SaveData.senteTypeOriginal = value; }
		get { return SaveData.senteTypeOriginal; }
	}

	public static int cpuLevel {
		set { SaveData.cpuLevelOriginal = value; }
		get { return SaveData.cpuLevelOriginal; }
	}

	private void Start()
	{
		// Each UI block is skipped when its reference is unset.
		if (cpuLevelDd) {

			if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null) {
				FontManager.Incetanse.ChinieseSet(ref ItemDpText);

			}

			// Level options start at index 1 of the string arrays, so dropdown value v shows
			// string v + 1, and the caption below uses the same offset. Any language other than
			// English or Chinese falls back to the Japanese strings.
			for (int i = 1; i < ShogiSingleton.playerStrings.Length; i++)
			{
				switch (Language.NowLanguage) {
				case Language.LANGUAGE.Japanese:
					cpuLevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.playerStrings[i]));
					break;
				case Language.LANGUAGE.English:
					cpuLevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.enplayerStrings[i]));
					break;
				case Language.LANGUAGE.Chinese:
					cpuLevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.cnplayerStrings[i]));
					break;
				default:
					cpuLevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.playerStrings[i]));
					break;

				}
			}
			cpuLevelDd.value = cpuLevel;

			switch (Language.NowLanguage) {
			case Language.LANGUAGE.Japanese:

				cpuLevelDd.captionText.text = ShogiSingleton.playerStrings[cpuLevelDd.value + 1];
				break;
			case Language.LANGUAGE.English:
				
				cpuLevelDd.captionText.text = ShogiSingleton.enplayerStrings[cpuLevelDd.value + 1];
				break;
			case Language.LANGUAGE.Chinese:
				if (FontManager.Incetanse != null) {
					// The Chinese font is applied to the caption before its text is set.
					cpuLevelDd.captionText = FontManager.Incetanse.ChinieseSetProp(cpuLevelDd.captionText);
				}
				cpuLevelDd.captionText.text = ShogiSingleton.cnplayerStrings[cpuLevelDd.value + 1];
				break;
			default:
				cpuLevelDd.captionText.text = ShogiSingleton.playerStrings[cpuLevelDd.value + 1];
				break;
				
			}
		}

		var tacticsSetting = ShogiSingleton.instance.gameSetting.tacticsGameSetting;
		if (cpuTacticsDd) {
			for (int i = 0; i < ShogiSingleton.cpuTacticsStrings.Length; i++)
			{
				switch (Language.NowLanguage) {
				case Language.LANGUAGE.Japanese:
					cpuTacticsDd.options.Add(new Dropdown.OptionData(ShogiSingleton.cpuTacticsStrings[i]));
					break;
				case Language.LANGUAGE.English:
					cpuTacticsDd.options.Add(new Dropdown.OptionData(ShogiSingleton.encpuTacticsStrings[i]));
					break;
				case Language.LANGUAGE.Chinese:
					cpuTacticsDd.options.Add(new Dropdown.OptionData(ShogiSingleton.cncpuTacticsStrings[i]));
					break;
				default:
					cpuTacticsDd.options.Add(new Dropdown.OptionData(ShogiSingleton.cpuTacticsStrings[i]));
					break;

				}

			}
			// Tactics options start at index 0, so the dropdown value equals the CpuTacticsType
			// value.
			cpuTacticsDd.value = (int)tacticsSetting.cpuTactics;

			switch (Language.NowLanguage) {
			case Language.LANGUAGE.Japanese:

				cpuTacticsDd.captionText.text = ShogiSingleton.cpuTacticsStrings[cpuTacticsDd.value ];
				break;
			case Language.LANGUAGE.English:
				
				cpuTacticsDd.captionText.text = ShogiSingleton.encpuTacticsStrings[cpuTacticsDd.value ];
				break;
			case Language.LANGUAGE.Chinese:
					
				if (FontManager.Incetanse != null) {
					cpuTacticsDd.captionText = FontManager.Incetanse.ChinieseSetProp(cpuTacticsDd.captionText);
				}
				cpuTacticsDd.captionText.text = ShogiSingleton.cncpuTacticsStrings[cpuTacticsDd.value ];
				break;
			default:
				cpuTacticsDd.captionText.text = ShogiSingleton.cpuTacticsStrings[cpuTacticsDd.value ];
				break;


			}
		}

		//ボタンの選択を同期
		if (battleTypeButtonCover) {
			battleTypeButtonCover.Select(battleType);
			// The two covers are shown only for battle type 1, the mode in which BattleSetUp makes
			// both sides Player.
			cpuCover.gameObject.SetActive(battleType == 1);
			tebanCover.gameObject.SetActive(battleType == 1);
		}
		if (senteTypeButtonCover) {
			senteTypeButtonCover.Select(senteType);
		}
		if (hintTypeButtonCover) {
			// A true alwaysHint selects button 0 and false selects button 1, matching
			// HintTypeChenge.
			hintTypeButtonCover.Select(tacticsSetting.alwaysHint ? 0 : 1);
		}


		// Called once at start so gameSetting matches the saved mode, side and level even if
		// nothing is changed.
		BattleSetUp();

		// The handler is added with +=, so each run of Start adds another one to the shared escape
		// action.
		EscapeManager.instance.escapeAction += () => {
			Title();
		};

	}

	public void CPUlevelChenge()
	{
		// The raw dropdown value is stored, and BattleSetUp later casts it to PlayerType.
		cpuLevel = cpuLevelDd.value;
		BattleSetUp();
	}


	public void CPUTacticsChenge()
	{
		ShogiSingleton.instance.gameSetting.tacticsGameSetting.cpuTactics = (CpuTacticsType)cpuTacticsDd.value;
	}


	///<summary>対戦形式を選択する</summary>
	public void BattleTypeChenge (int index) {
		// The value is saved before BattleSetUp, which reads it back through SaveData.
		battleType = index;
		battleTypeButtonCover.Select(index);
		BattleSetUp();
		cpuCover.gameObject.SetActive(index == 1);
		tebanCover.gameObject.SetActive(index == 1);
	}

	///<summary>先手後手を選択する</summary>
	public void SenteTypeChenge(int index) {
		senteType = index;
		senteTypeButtonCover.Select(index);
		BattleSetUp();
	}

	public void HintTypeChenge(int index)
	{
		ShogiSingleton.instance.gameSetting.tacticsGameSetting.alwaysHint = index == 0 ? true : false;
		hintTypeButtonCover.Select(index);
	}

	///<summary>対戦形式の設定</summary>
	public void BattleSetUp() {
		// Mode 0 pits the player against the CPU. With senteType 0 the player goes first and the
		// CPU, typed by casting cpuLevel, goes second; any other senteType swaps them. Any other
		// mode sets both sides to Player. Example: mode 0, senteType 1, level 2 gives first
		// (PlayerType)2 and later Player.
		if (battleType == 0) {
			//先手
			if (senteType == 0) {
				ShogiSingleton.instance.gameSetting.firstPlayer = PlayerType.Player;
				ShogiSingleton.instance.gameSetting.laterPlayer = (PlayerType)cpuLevel;
			}

			//後手
			else {
				ShogiSingleton.instance.gameSetting.firstPlayer = (PlayerType)cpuLevel;
				ShogiSingleton.instance.gameSetting.laterPlayer = PlayerType.Player;
			}
		}
		else {
			ShogiSingleton.instance.gameSetting.firstPlayer = PlayerType.Player;
			ShogiSingleton.instance.gameSetting.laterPlayer = PlayerType.Player;
		}
	}


	public void NormalGameStart() {
		ShogiSingleton.instance.gameSetting.shidouMode = false;
		SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.NormalGame.ToString(), 0.6f);
	}

	public void GuidanceGameStart() {
		ShogiSingleton.instance.gameSetting.shidouMode = true;
		// Guidance always runs against the CPU: battle type is forced to 0 and saved, and
		// BattleSetUp rebuilds the players before the scene loads.
		battleType = 0;
		BattleSetUp();
		SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.GuidanceGame.ToString(), 0.6f);
	}

	public void Title() {
		SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
	}

}
