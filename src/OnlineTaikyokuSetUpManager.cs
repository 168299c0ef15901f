/*
 * Runs the match setup screen. It switches between a normal mode and a friend mode through
 * SaveData.SetUpGameMode, lets the player pick a CPU level and who moves first, and writes the
 * resulting first and later player types into ShogiSingleton.instance.gameSetting. Every choice is
 * kept in SaveData behind properties. BattleSetUp runs after each change to rebuild the player
 * types and to show or hide the cover images over controls that do not apply in the current mode.
 * Update refreshes the friend room prompts every frame, and the friend buttons store a password in
 * NetworkManagerCustom before asking SetUpManager to search for a match.
 */
using UnityEngine;
using UnityEngine.UI;


public class OnlineTaikyokuSetUpManager : MonoBehaviour
{
    /// <summary>
    /// Mode that Start applies when ServerSave.TitleGameButtonType is 1. Because it is static, it
    /// keeps its value across scene loads and can be set before this component exists.
    /// </summary>
    public static int TitleGameModeType = 0;

    [SerializeField]
    SetUpManager setUpManager;

    [SerializeField]
    Dropdown cpuLevelDd;

    [SerializeField]
    ButtonCoverNew battleTypeButtonCover;

    [SerializeField]
    ButtonCoverNew senteTypeButtonCover;

    [SerializeField]
    Image cpuCover;

    [SerializeField]
    Image tebanCover;

    [SerializeField]
    Image friendCover;

    [SerializeField]
    GameObject friendParent;
    [SerializeField]
    GameObject teaiParent;

    [SerializeField]
    Text ItemDpText;

    [SerializeField]
    InputField inputFieldHost;

    [SerializeField]
    InputField inputFieldClient;

    [SerializeField]
    Text hostText;

    [SerializeField]
    Text clientText;

    [SerializeField]
    GameObject clientFailureDialog;

    /// <summary>
    /// Points to the most recently started instance and stays null until Start runs.
    /// </summary>
    public static OnlineTaikyokuSetUpManager Instance= null;

    /// <summary>
    /// BattleSetUp reads 0 as a match against the CPU and 1 as two human players; Start and
    /// CPUlevelChenge derive it from the sign of cpuLevel.
    /// </summary>
    public int battleType
    {
        get
        {
            return SaveData.battleTypeOriginal;
        }
        set
        {
            SaveData.battleTypeOriginal = value;
        }
    }

    /// <summary>
    /// With battleType 0, a value of 0 lets the human move first and any other value lets the CPU
    /// move first.
    /// </summary>
    public static int senteType
    {
        get
        {
            return SaveData.senteTypeOriginal;
        }
        set
        {
            SaveData.senteTypeOriginal = value;
        }
    }

    /// <summary>
    /// A negative value means no CPU opponent. BattleSetUp casts any non-negative value straight to
    /// PlayerType, so each level used must be a valid PlayerType value.
    /// </summary>
    public static int cpuLevel
    {
        get
        {
            return SaveData.cpuLevelOriginal;
        }
        set
        {
            SaveData.cpuLevelOriginal = value;
        }
    }

    void Start()
    {
        Instance = this;

        //TitleGameModeType
        //0：通常 1：友達対戦 2:CPU対戦

        if (ServerSave.TitleGameButtonType == 1)
        {
            // Arriving with title button type 1 applies TitleGameModeType; any other path restores
            // the last saved SetUpGameMode.
            GameModeChenge(TitleGameModeType);
        }
        else
        {
            //時短から来たときセットアップをやる
            GameModeChenge(SaveData.SetUpGameMode);
        }
        //ダイヤログの設定
        if (cpuLevel >= 0)
        {
            // Only the sign of cpuLevel decides this: 0 or more means a CPU match, and below 0
            // means two human players.
            battleType = 0;
        }
        else
        {
            battleType = 1;
        }

        // The options are appended, so dropdown index i shows string i only if the dropdown starts
        // empty. Setting value to cpuLevel+1 maps level -1 to option 0; for example, cpuLevel 2
        // selects option 3, and the caption becomes string 3.
        if (cpuLevelDd)
        {
            if (Language.NowLanguage == Language.LANGUAGE.Chinese)
            {
                if (FontManager.Incetanse != null)
                {
                    FontManager.Incetanse.ChinieseSet(ref ItemDpText);
                }
            }
            // The English and Chinese arrays are read with the same index as playerStrings, so
            // each needs at least as many entries.
            for (int i = 0; i < ShogiSingleton.playerStrings.Length; i++)
            {
                switch (Language.NowLanguage)
                {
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

            cpuLevelDd.value = cpuLevel+1;
  
            switch (Language.NowLanguage)
            {
                case Language.LANGUAGE.Japanese:
                    cpuLevelDd.captionText.text = ShogiSingleton.playerStrings[cpuLevelDd.value];
                    break;

                case Language.LANGUAGE.English:
                    cpuLevelDd.captionText.text = ShogiSingleton.enplayerStrings[cpuLevelDd.value];
                    break;

                case Language.LANGUAGE.Chinese:
                    if (FontManager.Incetanse != null)
                    {
                        // ChinieseSetProp returns a Text that replaces captionText, so the string
                        // below is written to the returned object.
                        cpuLevelDd.captionText = FontManager.Incetanse.ChinieseSetProp(cpuLevelDd.captionText);
                    }
                    cpuLevelDd.captionText.text = ShogiSingleton.cnplayerStrings[cpuLevelDd.value];
                    break;

                default:
                    cpuLevelDd.captionText.text = ShogiSingleton.playerStrings[cpuLevelDd.value];
                    break;
            }

        }
        if (senteTypeButtonCover)
        {
            senteTypeButtonCover.Select(senteType);

        }

        // Runs after battleType and the dropdown are restored, so gameSetting and the covers match
        // the saved choices from the first frame.
        BattleSetUp();

        EscapeManager.instance.escapeAction += () =>
        {
        };

        if (FontManager.Incetanse != null) {
            FontManager.Incetanse.ChinieseSet(ref hostText);
            FontManager.Incetanse.ChinieseSet(ref clientText);
        }

    }

    void Update()
    {
        // Polling every frame keeps the prompts in step with typing without input field callbacks.
        FirendRoomIdTextCheck();
    }

    public void CPUlevelChenge()//CPUのレベル変更
    {
        // Reverses the mapping in Start: option 0 gives cpuLevel -1 and a two-player match, and
        // option 3 gives level 2 and a CPU match.
        cpuLevel = cpuLevelDd.value - 1;

        if (cpuLevel >= 0)
        {
            battleType = 0;
        }
        else
        {
            battleType = 1;
        }

        tebanCover.gameObject.SetActive(battleType == 1 && SaveData.SetUpGameMode == 0);

        BattleSetUp();
    }

    public void SenteTypeChengeNew()
    {
        // Toggles the value: 1 becomes 0, and any other value, including 0, becomes 1.
        int index = 1;

        if (senteType == 1)
        {
            index = 0;
        }
        else
        {
            index = 1;
        }

        senteType = index;
        senteTypeButtonCover.Select(index);

        BattleSetUp();

    }

    public void SenteTypeChenge(int index)
    {
        // Stored as given. BattleSetUp treats every value except 0 as "CPU moves first".
        senteType = index;
        senteTypeButtonCover.Select(index);

        BattleSetUp();
    }


    /// <summary>
    /// Reads only the saved battleType, senteType, cpuLevel and SetUpGameMode, so it can be called
    /// again at any point to bring gameSetting and the covers back in line with them.
    /// </summary>
    public void BattleSetUp()
    {
        if (battleType == 0)
        {
            //CPUと戦うとき

            if (senteType == 0)
            {
                ShogiSingleton.instance.gameSetting.firstPlayer = PlayerType.Player;
                // The CPU side is stored as the PlayerType whose value equals cpuLevel; with
                // senteType 0 and level 2, the later player is (PlayerType)2.
                ShogiSingleton.instance.gameSetting.laterPlayer = (PlayerType)cpuLevel;
            }
            else
            {
                ShogiSingleton.instance.gameSetting.firstPlayer = (PlayerType)cpuLevel;
                ShogiSingleton.instance.gameSetting.laterPlayer = PlayerType.Player;
            }
        }
        else
        {
            //二人で戦うとき
            ShogiSingleton.instance.gameSetting.firstPlayer = PlayerType.Player;
            ShogiSingleton.instance.gameSetting.laterPlayer = PlayerType.Player;

        }

        if (SaveData.SetUpGameMode == 1)//友達対戦の時
        {
            // In friend mode, both the CPU and first-move controls are covered and the friend
            // controls are uncovered.
            cpuCover.gameObject.SetActive(true);
            tebanCover.gameObject.SetActive(true);
            friendCover.gameObject.SetActive(false);
        }
        else
        {
            // In any other mode, the CPU control is uncovered, the first-move control is covered
            // only for two human players, and the friend controls are covered.
            if (battleType == 1)
            {
                cpuCover.gameObject.SetActive(false);
                tebanCover.gameObject.SetActive(true);
            }
            else
            {
                cpuCover.gameObject.SetActive(false);
                tebanCover.gameObject.SetActive(false);
            }
            friendCover.gameObject.SetActive(true);
        }

        // Only one of these two panels is active at a time, chosen by whether SetUpGameMode is 1.
        friendParent.gameObject.SetActive(SaveData.SetUpGameMode == 1);
        teaiParent.gameObject.SetActive(!(SaveData.SetUpGameMode == 1));

    }

    public void NormalGameStart()
    {
        //通常対戦が押されたときはSceneChangeManagerシーンのシーン遷移のみ
        ShogiSingleton.instance.gameSetting.shidouMode = false;
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.NormalGame.ToString(), 0.6f);
    }

    public void Title()
    {
        //タイトル
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
    }
    

    public void GameModeChengeNew()
    {
        //SetUpGameModeの値は0か1だけの変化
        int index = 1;

        // Toggles the value: 1 becomes 0, and any other value becomes 1. The button cover and the
        // layout then follow the new value.
        if (SaveData.SetUpGameMode == 1)
        {
            index = 0;
        }
        else
        {
            index = 1;
        }
            
        SaveData.SetUpGameMode = index;
        battleTypeButtonCover.Select(index);
        BattleSetUp();
    }

    public void GameModeChenge(int index)
    {
        // Unlike the toggle, any index is stored as given. BattleSetUp lays out every value except
        // 1 the same way, so index 2 looks like 0.
        SaveData.SetUpGameMode = index;   //節電のSetUpで対戦相手のタイプを転送するための数値
        battleTypeButtonCover.Select(index);
        BattleSetUp();

    }
    /// <summary>
    /// Picks one of three localized prompts for each field: one for empty text, one for 1 to 3
    /// characters, and one for 4 or more. The 4-character boundary matches the check in the friend
    /// buttons.
    /// </summary>
    void FirendRoomIdTextCheck()
    {

        if (string.IsNullOrEmpty(inputFieldHost.text))
        {
            hostText.text = Localization.GetText("354");
        }
        else
        {
            if (inputFieldHost.text.Length <= 3)
            {
                hostText.text = Localization.GetText("355");
            }
            else
            {
                hostText.text = Localization.GetText("357");
            }
        }

        if (string.IsNullOrEmpty(inputFieldClient.text))
        {
            clientText.text = Localization.GetText("354");
        }
        else
        {
            if (inputFieldClient.text.Length <= 3)
            {
                clientText.text = Localization.GetText("355");
            }
            else
            {
                clientText.text = Localization.GetText("357");
            }
        }
    }

    public void FriendHostButton()
    {
        InputField field = inputFieldHost;
        // Input of 3 characters or fewer is ignored without feedback. The host and client buttons
        // differ only in which NetworkManagerCustom flag they set.
        if (!string.IsNullOrEmpty(field.text) && field.text.Length > 3)
        {
            NetworkManagerCustom.FriendMode = true;
            NetworkManagerCustom.FriendRoomHost = true;
            NetworkManagerCustom.FriendPassword = field.text;
            // The mode flag, role flag and password must all be set before the search starts, so
            // this call comes last.
            setUpManager.FindInternetMatch();
        }
    }

    public void FriendClientButton()
    {
        InputField field = inputFieldClient;
        if (!string.IsNullOrEmpty(field.text) && field.text.Length > 3)
        {
            NetworkManagerCustom.FriendMode = true;
            NetworkManagerCustom.FriendRoomClient = true;
            NetworkManagerCustom.FriendPassword = field.text;
            setUpManager.FindInternetMatch();
        }
    }

    public void FriendCancel()
    {
        // NetworkManagerCustom owns the flags and password set by the two friend buttons, so it
        // also clears them.
        NetworkManagerCustom.FriendReset();
    }

    public void FriendClientFailure()
    {
        clientFailureDialog.gameObject.SetActive(true);
    }
}
