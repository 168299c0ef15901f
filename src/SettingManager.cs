/*
 * Connects the in-game settings UI to the shared game settings and the saved preferences. Start
 * fills the three AI-level dropdowns with level names in the current language, then copies each
 * stored setting into its dropdown or toggle. It returns early if noticeDivine is unassigned,
 * which skips the notice, language and daily toggles. The public handlers write the values back,
 * and some of them also push the change to SoundManager, the screen sleep policy or the scene's
 * GameMoveController. Each optional reference is null-checked in Start, but most handlers use
 * their own control without a check.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour
{//対局中に操作できる設定マネージャー
    [SerializeField]
    private Dropdown hintAILevelDd;
    [SerializeField]
    private Dropdown kentouAILevelDd;
    [SerializeField]
    private Dropdown kaisetsuAILevelDd;
    [SerializeField]
    private Toggle soundKomaTg;
    [SerializeField]
    private Toggle soundBGMTg;

    [SerializeField]
    private Toggle movesMarkTg;
    [SerializeField]
    private Toggle notSleepTg;
    [SerializeField]
    private Toggle outeLinePrintTg;
    [SerializeField]
    private Toggle situationGageTg;
    [SerializeField]
    private Toggle[] goAbleMark;
    [SerializeField]
    private GameObject goAbleMarkCover;
    [SerializeField]
    private Toggle[] moveSpeedToggles;

    [SerializeField]
    private Toggle noticeDivine;
    [SerializeField]
    private Toggle noticeReturn;
    [SerializeField]
    private Toggle noticeOnline;

    [SerializeField]
    private Toggle[] dailyTsumeToggle;

    [SerializeField] private Toggle[] toggleLocalizeArray;
    /// <summary>
    /// Set once LocalizeToggleInit has synced the language toggles; until then LocalizeToggleChange
    /// returns without doing anything.
    /// </summary>
    private bool init = false;

    [SerializeField] private Toggle[] komaToggleLocalizeArray;
    /// <summary>
    /// Plays the same role as init, but for the piece-language toggles and
    /// KomaLocalizeToggleChange.
    /// </summary>
    private bool init2 = false;

    [SerializeField]
    private SaveDataInputChack[] saveDataInputChack;
    [SerializeField]
    private SaveDataReception saveDataReception;
    [SerializeField]
    private SaveDataIDDialog saveDataIDDialog;
    [SerializeField]
    private SaveDataDialogManager saveDataDialogManager;

    void Start()
    {
        // Appends one option per playerStrings entry to each assigned dropdown, in index order, so
        // option i maps to PlayerType value i in the handlers. The English and Chinese tables are
        // read with the same i, so they must be at least as long; all three have 17 entries.
        // Options are added after any already in the dropdown, so this mapping holds only if the
        // dropdown starts empty.
        for (int i = 0; i < ShogiSingleton.playerStrings.Length; i++)
        {
            if(hintAILevelDd)
            {
                // Any language not listed falls back to the Japanese names.
                switch (Language.NowLanguage)
                {
                    case Language.LANGUAGE.Japanese:
                        hintAILevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.playerStrings[i]));
                        break;
                    case Language.LANGUAGE.English:
                        hintAILevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.enplayerStrings[i]));
                        break;
                    case Language.LANGUAGE.Chinese:
                        hintAILevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.cnplayerStrings[i]));
                        break;
                    default:
                        hintAILevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.playerStrings[i]));
                        break;
                }
            }
            if (kentouAILevelDd)
            {
                switch (Language.NowLanguage)
                {
                    case Language.LANGUAGE.Japanese:
                        kentouAILevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.playerStrings[i]));
                        break;
                    case Language.LANGUAGE.English:
                        kentouAILevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.enplayerStrings[i]));
                        break;
                    case Language.LANGUAGE.Chinese:
                        kentouAILevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.cnplayerStrings[i]));
                        break;
                    default:
                        kentouAILevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.playerStrings[i]));
                        break;
                }
            }
            if (kaisetsuAILevelDd)
            {
                switch (Language.NowLanguage)
                {
                    case Language.LANGUAGE.Japanese:
                        kaisetsuAILevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.playerStrings[i]));
                        break;
                    case Language.LANGUAGE.English:
                        kaisetsuAILevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.enplayerStrings[i]));
                        break;
                    case Language.LANGUAGE.Chinese:
                        kaisetsuAILevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.cnplayerStrings[i]));
                        break;
                    default:
                        kaisetsuAILevelDd.options.Add(new Dropdown.OptionData(ShogiSingleton.playerStrings[i]));
                        break;
                }
            }
        }
        if(hintAILevelDd)
        {
            // The stored PlayerType is cast to an option index, so a stored value of 2 selects the
            // third option, "レベル2" in Japanese. The caption text is then set from the table for
            // the current language with that same index.
            hintAILevelDd.value = (int)ShogiSingleton.instance.gameSetting.hintAILevel;
            switch (Language.NowLanguage)
            {
                case Language.LANGUAGE.Japanese:
                    hintAILevelDd.captionText.text = ShogiSingleton.playerStrings[hintAILevelDd.value];
                    break;
                case Language.LANGUAGE.English:
                    hintAILevelDd.captionText.text = ShogiSingleton.enplayerStrings[hintAILevelDd.value];
                    break;
                case Language.LANGUAGE.Chinese:
                    // For Chinese, the caption Text object returned by FontManager replaces the
                    // caption reference before its text is set. This step is skipped when
                    // FontManager.Incetanse is null.
                    if(FontManager.Incetanse != null)
                    {
                        hintAILevelDd.captionText = FontManager.Incetanse.ChinieseSetProp(hintAILevelDd.captionText);
                    }
                    hintAILevelDd.captionText.text = ShogiSingleton.cnplayerStrings[hintAILevelDd.value];
                    break;
                default:
                    hintAILevelDd.captionText.text = ShogiSingleton.playerStrings[hintAILevelDd.value];
                    break;
            }
        }
        if(kentouAILevelDd)
        {
            kentouAILevelDd.value = (int)ShogiSingleton.instance.gameSetting.kentouAILevel;
            switch (Language.NowLanguage)
            {
                case Language.LANGUAGE.Japanese:
                    kentouAILevelDd.captionText.text = ShogiSingleton.playerStrings[kentouAILevelDd.value];
                    break;
                case Language.LANGUAGE.English:
                    kentouAILevelDd.captionText.text = ShogiSingleton.enplayerStrings[kentouAILevelDd.value];
                    break;
                case Language.LANGUAGE.Chinese:
                    if (FontManager.Incetanse != null)
                    {
                        kentouAILevelDd.captionText = FontManager.Incetanse.ChinieseSetProp(kentouAILevelDd.captionText);
                    }
                    kentouAILevelDd.captionText.text = ShogiSingleton.cnplayerStrings[kentouAILevelDd.value];
                    break;
                default:
                    kentouAILevelDd.captionText.text = ShogiSingleton.playerStrings[kentouAILevelDd.value];
                    break;
            }
        }
        if(kaisetsuAILevelDd)
        {
            kaisetsuAILevelDd.value = (int)ShogiSingleton.instance.gameSetting.kaisetsuAILevel;
            switch (Language.NowLanguage)
            {
                case Language.LANGUAGE.Japanese:
                    kaisetsuAILevelDd.captionText.text = ShogiSingleton.playerStrings[kaisetsuAILevelDd.value];
                    break;
                case Language.LANGUAGE.English:
                    kaisetsuAILevelDd.captionText.text = ShogiSingleton.enplayerStrings[kaisetsuAILevelDd.value];
                    break;
                case Language.LANGUAGE.Chinese:
                    if (FontManager.Incetanse != null)
                    {
                        kaisetsuAILevelDd.captionText = FontManager.Incetanse.ChinieseSetProp(kaisetsuAILevelDd.captionText);
                    }
                    kaisetsuAILevelDd.captionText.text = ShogiSingleton.cnplayerStrings[kaisetsuAILevelDd.value];
                    break;
                default:
                    kaisetsuAILevelDd.captionText.text = ShogiSingleton.playerStrings[kaisetsuAILevelDd.value];
                    break;
            }
        }

        // Each of these toggles mirrors one boolean setting, and each is set only when assigned.
        if(soundKomaTg)
        {
            soundKomaTg.isOn = ShogiSingleton.instance.gameSetting.soundKoma;
        }
        if (soundBGMTg)
        {
            soundBGMTg.isOn = ShogiSingleton.instance.gameSetting.soundBGM;
        }

        if(movesMarkTg)
        {
            movesMarkTg.isOn = ShogiSingleton.instance.gameSetting.movesMark;
        }
        if (notSleepTg)
        {
            notSleepTg.isOn = ShogiSingleton.instance.gameSetting.notSleep;
        }
        if (outeLinePrintTg)
        {
            outeLinePrintTg.isOn = ShogiSingleton.instance.gameSetting.outeLinePrint;
        }
        if(situationGageTg)
        {
            situationGageTg.isOn = ShogiSingleton.instance.gameSetting.situationGauge;
        }

        if(goAbleMarkCover)
        {
            // The cover is shown while the moves mark is off and hidden while it is on;
            // MovesMarkChenge keeps the same rule.
            goAbleMarkCover.gameObject.SetActive(!ShogiSingleton.instance.gameSetting.movesMark);
        }

        if(goAbleMark != null && goAbleMark.Length > 0)
        {
            for (int i = 0; i < goAbleMark.Length; i++)
            {
                // Only the toggle whose index equals the stored goAbleMark is turned on. A stored
                // value outside the array range turns all of them off.
                if (i == ShogiSingleton.instance.gameSetting.goAbleMark)
                {
                    goAbleMark[i].isOn = true;
                }
                else
                {
                    goAbleMark[i].isOn = false;
                }
            }
        }

        if(moveSpeedToggles != null && moveSpeedToggles.Length > 0)
        {
            for (int i = 0; i < moveSpeedToggles.Length; i++)
            {
                // Uses the same one-on rule, keyed by the stored moveSpeed.
                if (i == ShogiSingleton.instance.gameSetting.moveSpeed)
                {
                    moveSpeedToggles[i].isOn = true;
                }
                else
                {
                    moveSpeedToggles[i].isOn = false;
                }
            }
        }

        // Without noticeDivine the rest of Start is skipped. noticeReturn and noticeOnline get no
        // check of their own and are used whenever noticeDivine is assigned.
        if (!noticeDivine)
        {
            Debug.Log("追加設定の参照なし");
            return;
        }

        // The saved notice flags are ints, and only a value of exactly 1 shows as on; 0 or any
        // other value shows as off.
        if (SaveData.NoticeDivine == 1)
        {
            noticeDivine.isOn = true;
        }
        else
        {
            noticeDivine.isOn = false;
        }

        if(SaveData.NoticeReturn == 1)
        {
            noticeReturn.isOn = true;
        }
        else
        {
            noticeReturn.isOn = false;
        }

        if (SaveData.NoticeOnlineRestore == 1)
        {
            noticeOnline.isOn = true;
        }
        else
        {
            noticeOnline.isOn = false;
        }

        if(toggleLocalizeArray != null && toggleLocalizeArray.Length > 0)
        {
            LocalizeToggleInit();
        }
        if (komaToggleLocalizeArray != null && komaToggleLocalizeArray.Length > 0)
        {
            KomaLocalizeToggleInit();
        }
        if(dailyTsumeToggle != null && dailyTsumeToggle.Length > 0)
        {
            // A negative saved value is treated as 0, selecting the first toggle; a value past the
            // end of the array leaves every toggle off.
            int dailyIndex = SaveData.DailyTsumeSetting;
            if(dailyIndex < 0)
            {
                dailyIndex = 0;
            }
            for (int i = 0; i < dailyTsumeToggle.Length; i++)
            {
                if (i == dailyIndex)
                {
                    dailyTsumeToggle[i].isOn = true;
                }
                else
                {
                    dailyTsumeToggle[i].isOn = false;
                }
            }
        }
    }

    public void HintAILevelChenge()
    {
        // The option index is cast straight to PlayerType, so this depends on the option order
        // built in Start.
        ShogiSingleton.instance.gameSetting.hintAILevel = (PlayerType)hintAILevelDd.value;
    }
    public void KentouAILevelChenge()
    {
        ShogiSingleton.instance.gameSetting.kentouAILevel = (PlayerType)kentouAILevelDd.value;
    }
    public void KaisetsuAILevelChenge()
    {
        ShogiSingleton.instance.gameSetting.kaisetsuAILevel = (PlayerType)kaisetsuAILevelDd.value;
    }

    public void SoundKomaChenge()
    {
        // The setting is stored first, then SoundManager's SE flag is updated to match; with no
        // SoundManager, only the setting changes.
        ShogiSingleton.instance.gameSetting.soundKoma = soundKomaTg.isOn;
        if(SoundManager.instance)
        {
            SoundManager.instance.SettingChengeSE(ShogiSingleton.instance.gameSetting.soundKoma);
        }
    }
    public void SoundBGMChenge()
    {
        // SoundManager starts or stops the current BGM clip only when this value differs from its
        // own flag.
        ShogiSingleton.instance.gameSetting.soundBGM = soundBGMTg.isOn;
        if (SoundManager.instance)
        {
            SoundManager.instance.SettingChengeBGM(ShogiSingleton.instance.gameSetting.soundBGM);
        }
    }

    public void MovesMarkChenge()
    {
        ShogiSingleton.instance.gameSetting.movesMark = movesMarkTg.isOn;
        if (goAbleMarkCover)
        {
            goAbleMarkCover.gameObject.SetActive(!ShogiSingleton.instance.gameSetting.movesMark);
        }
    }
    public void NotSleepChenge()
    {
        ShogiSingleton.instance.gameSetting.notSleep = notSleepTg.isOn;

        // Applies the new screen sleep timeout immediately through ShogiSingleton, not only when
        // the app next starts.
        ShogiSingleton.instance.SleepSetting(ShogiSingleton.instance.gameSetting.notSleep);
    }
    public void OutePrintLineChenge()
    {
        ShogiSingleton.instance.gameSetting.outeLinePrint = outeLinePrintTg.isOn;
        // Searches the scene for a GameMoveController on each call; when none exists, only the
        // setting is stored.
        GameMoveController gameMoveController = GameObject.FindObjectOfType<GameMoveController>();
        if(gameMoveController != null)
        {
            gameMoveController.OuteLine();
        }
    }
    public void SituationGageChenge()
    {
        ShogiSingleton.instance.gameSetting.situationGauge = situationGageTg.isOn;
        GameMoveController gameMoveController = GameObject.FindObjectOfType<GameMoveController>();
        if (gameMoveController != null)
        {
            gameMoveController.SituationGaugeActiveSet();
        }
    }

    public void ReturnTitle()
    {
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
    }
    public void GoAbleMarkChenge()
    {
        // Scans every toggle. If more than one is on, the highest index wins; if none is on, the
        // stored value stays unchanged.
        for (int i = 0; i < goAbleMark.Length; i++)
        {
            if(goAbleMark[i].isOn)
            {
                ShogiSingleton.instance.gameSetting.goAbleMark = i;
            }
        }
    }
    public void MoveSpeedChenge()
    {
        // Uses the same selection rule as GoAbleMarkChenge: the highest toggle that is on wins,
        // and none on changes nothing.
        for (int i = 0; i < moveSpeedToggles.Length; i++)
        {
            if (moveSpeedToggles[i].isOn)
            {
                ShogiSingleton.instance.gameSetting.moveSpeed = i;
            }
        }
    }
    public void NoticeDivineChange()
    {
        // Stored as 1 or 0 to match the == 1 test that Start uses when reading it back.
        if (noticeDivine.isOn)
        {
            SaveData.NoticeDivine = 1;
        }
        else
        {
            SaveData.NoticeDivine = 0;
        }
    }
    public void NoticeReturnChange()
    {
        if (noticeReturn.isOn)
        {
            SaveData.NoticeReturn = 1;
        }
        else
        {
            SaveData.NoticeReturn = 0;
        }
    }
    public void NoticeOnlineChange()
    {
        if (noticeOnline.isOn)
        {
            SaveData.NoticeOnlineRestore = 1;
        }
        else
        {
            SaveData.NoticeOnlineRestore = 0;
        }
    }
    public void Touryou() { //未使用

    }

    public void NormalTaikyoku()
    {
        // The handicap status is set from Kyokumen.SaveTeaiConfig before the setup scene change is
        // requested.
        Kyokumen.SetTeaiStatus(true, Kyokumen.SaveTeaiConfig);
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.NormalTikyokuSetup.ToString());
    }
    public void Title()
    {
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
    }

    private void LocalizeToggleInit()
    {
        for (int i = 0; i < toggleLocalizeArray.Length; i++)
        {
            // Toggle index i stands for the Language.LANGUAGE value i, so the array order must
            // follow the enum order.
            if (i == (int)Language.NowLanguage)
            {
                toggleLocalizeArray[i].isOn = true;
            }
            else
            {
                toggleLocalizeArray[i].isOn = false;
            }
        }
        // Set only after the loop, so handler calls raised by the first sync return early.
        init = true;
    }

    public void LocalizeToggleChange()
    {
        if (init == false)
        {
            return;
        }

        // Falls back to index 0 when no toggle is on; when several are on, the highest index wins.
        int selectIndex = 0;
        for (int i = 0; i < toggleLocalizeArray.Length; i++)
        {
            if (toggleLocalizeArray[i].isOn)
            {
                selectIndex = i;
            }
        }

        // The chosen index is saved and PlayerPrefs.Save flushes pending preferences to storage
        // right away, before Language.SetLanguage applies the language.
        SaveData.LanguageKey = selectIndex;

        PlayerPrefs.Save();
        Language.SetLanguage();

        // Re-syncs the toggles from Language.NowLanguage, so the UI shows the language that was
        // actually applied.
        LocalizeToggleInit();

        // Each referenced save-data component redraws its text in the new language.
        if(saveDataInputChack != null)
        {
            foreach(SaveDataInputChack chack in saveDataInputChack)
            {
                chack.LanguageChange();
            }
        }
        // These three calls are each guarded by a check on their own references.
        if (saveDataReception != null)
        {
            saveDataReception.LanguageChange();
        }
        if (saveDataIDDialog != null)
        {
            saveDataIDDialog.LanguageChange();
        }

        if (saveDataDialogManager != null)
        {
            saveDataDialogManager.ChangeText();
        }

        // Rebuilds Kyokumen.TeaiString from twelve consecutive localization keys so that its
        // entries use the new language; the entry order follows the key order.
        Kyokumen.TeaiString = new string[] {
            Localization.GetText("652"),
            Localization.GetText("653"),
            Localization.GetText("654"),
            Localization.GetText("655"),
            Localization.GetText("656"),
            Localization.GetText("657"),
            Localization.GetText("658"),
            Localization.GetText("659"),
            Localization.GetText("660"),
            Localization.GetText("661"),
            Localization.GetText("662"),
            Localization.GetText("663")
        };
    }

    private void KomaLocalizeToggleInit()
    {
        for (int i = 0; i < komaToggleLocalizeArray.Length; i++)
        {
            // Toggle index i stands for the Language.KomaLanguage value i, so the array order must
            // follow that enum.
            if (i == (int)Language.KomaLanguage)
            {
                komaToggleLocalizeArray[i].isOn = true;
            }
            else
            {
                komaToggleLocalizeArray[i].isOn = false;
            }
        }
        init2 = true;
    }

    public void KomaLocalizeToggleChange()
    {
        if (init2 == false)
        {
            return;
        }

        // Uses the same selection rule as LocalizeToggleChange. The piece language is saved and
        // applied, but no other text is refreshed here.
        int selectIndex = 0;
        for (int i = 0; i < komaToggleLocalizeArray.Length; i++)
        {
            if (komaToggleLocalizeArray[i].isOn)
            {
                selectIndex = i;
            }
        }

        SaveData.KomaLanguageKey = selectIndex;

        PlayerPrefs.Save();
        Language.SetKomaLanguage();

        KomaLocalizeToggleInit();
    }

    public void DailyTsumeToggleChange()
    {
        // The highest toggle that is on is saved; if none is on, the saved value stays unchanged.
        for (int i = 0; i < dailyTsumeToggle.Length; i++)
        {
            if (dailyTsumeToggle[i].isOn)
            {
                SaveData.DailyTsumeSetting = i;
            }
        }
    }
}
