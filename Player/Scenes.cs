// The Player's scene table: what each scene of the app holds, as the scene files would.
using System.Collections.Generic;

namespace Player
{
    public static class Scenes
    {
        /// <summary>Scene names in build order (ShogiSingleton.SceneName).</summary>
        public static readonly string[] BuildOrder =
        {
            "Title", "NormalTikyokuSetup", "NormalGame", "GuidanceTikyokuSetUp", "GuidanceGame", "Setting", "Record",
            "KifuPlay", "KifuplaySetUp", "Help", "TumeshogiSetUp", "TumeshogiGame", "StageSelect",
            "KifuPlaySetUpDevelopMode", "JosekiLearn", "JosekiLearnSetUp", "KansouGame", "OnlineGame", "MyPage",
            "OnlineRecord", "OnlineKansouGame", "SenkeiRanking", "OnlineSenkeiKifu", "AvatarChange", "AvatarShop",
            "OnlineRanking", "AvatarTry"
        };

        /// <summary>The objects of the first scene that are kept across scenes (DontDestroyOnLoad).</summary>
        public static readonly HashSet<string> Kept = new HashSet<string>
        {
            "MainManager", "ShogiSingleton", "SoundManager", "LoginTimer", "GeneralController", "NetworkManagerCustom",
        };

        /// <summary>Scene name -> the root components it holds.</summary>
        public static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>
        {
            ["Title"] = new[] { "MainManager", "ShogiSingleton", "SoundManager", "LoginTimer", "GeneralController", "NetworkManagerCustom", "EscapeManager", "NoticeManager", "MaintenanceManager" },
            // Developer scenes of the tools (checkmate analysis, parameter tuning).
            ["CheckmateAnalyze"] = new[] { "CheckmateAnalyzeTester" },
            ["Learning"] = new[] { "ZobristHashKeyGen", "NeighborHolder", "ParameterTuner", "LearningManager" },
            // Kifu list, replay and export, joseki lessons, help, settings, records (issue #7). The list rows
            // (KifuItem, JosekiLearnItem, JosekiChapter) are the scene's own hidden originals the lists clone.
            ["KifuplaySetUp"] = new[] { "EscapeManager", "KifuPlaySetUpManager", "KifuLocalUserDataManager", "KifuItem", "KifuExport", "DiamondExchangeManager" },
            // The situation bar starts before the replay that writes to it.
            ["KifuPlay"] = new[] { "EscapeManager", "AIFactory", "SituationManager_Oldver", "KifuPlay" },
            ["JosekiLearnSetUp"] = new[] { "EscapeManager", "JosekiLearnSetUpManager", "JosekiLearnUserDataManager", "JosekiLearnItem", "JosekiChapter" },
            ["JosekiLearn"] = new[] { "EscapeManager", "AIFactory", "SituationManager_Oldver", "JosekiLearn" },
            ["Help"] = new[] { "EscapeManager", "HelpManager", "HelpGameController" },
            ["Setting"] = new[] { "EscapeManager", "SettingManager" },
            ["Record"] = new[] { "EscapeManager", "PageController", "RecordManager", "TaikyokuLogManager", "RecodeOnOffLineText", "RecodeDefaultText", "RecodeHishaText", "RecodeKomaText" },
        };

        /// <summary>"Type.field" -> the number of slots a scene gives an array or list field.</summary>
        public static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
        {
            ["ShogiSingleton.jousekiData"] = 1,
            // Kifu, lessons, help, settings, records (issue #7): board sprites by KOMAINF value, hand areas,
            // the help pieces (FU..RY) and rule pages, the settings' toggle groups, the record pages and rows.
            ["GameControllerBase.komaSprite"] = 32,
            ["GameControllerBase.enkomaSprite"] = 32,
            ["GameControllerBase.teContents"] = 2,
            ["GameControllerBase.playerSenteTextArray"] = 2,
            ["PanelNode.goAbleImage"] = 2,
            ["SoundManager.seClip"] = 6,
            ["SituationGraphDialog.pointText"] = 6,
            ["HelpManager.helpSelectList"] = 14,
            ["HelpManager.ruleGameObjectList"] = 11,
            ["SettingManager.goAbleMark"] = 2,
            ["SettingManager.moveSpeedToggles"] = 2,
            ["SettingManager.toggleLocalizeArray"] = 3,
            ["SettingManager.komaToggleLocalizeArray"] = 2,
            ["SettingManager.dailyTsumeToggle"] = 4,
            ["PageController.pages"] = 4,
            ["RecodeDefaultText.data"] = 11,
            ["RecodeHishaText.data"] = 8,
            ["RecodeHishaText.data2"] = 8,
            ["RecodeKomaText.data"] = 14,
            ["RecodeKomaText.data2"] = 14,
        };

        /// <summary>"Type.field" -> the Resources path of the asset a scene puts there.</summary>
        public static readonly Dictionary<string, string> Assets = new Dictionary<string, string>
        {
            ["ShogiSingleton.jousekiData"] = "JousekiData",
            ["SilverStarAI.josekiFile"] = "SilverStarJoseki",
        };

        /// <summary>"Type.field" of templates the code clones (besides fields named *Prefab, *Origin, *Original).</summary>
        public static readonly HashSet<string> Templates = new HashSet<string>
        {
            "AIFactory.checkmateAI",
        };

        /// <summary>"Type.field" of GameObject prefabs -> the component their clones carry.</summary>
        public static readonly Dictionary<string, string> Prefabs = new Dictionary<string, string>
        {
            // Record rows (issue #7).
            ["RecordManager.recordNodePrefab"] = "RecordNode",
            ["TaikyokuLogManager.kyokumenLogdataNodePrefab"] = "TaikyokuLogNode",
        };

        /// <summary>"Type.field" whose object sits in its own box, which the code shows and hides.</summary>
        public static readonly HashSet<string> Boxed = new HashSet<string>
        {
            // The lesson's message box (issue #7).
            "JosekiLearn.messageText",
        };

        /// <summary>"Type.field" filled only with the scene's own component: empty where the scene has none.</summary>
        public static readonly HashSet<string> SceneOnly = new HashSet<string>
        {
            // The game controllers a dialog or prefab refers to, absent from the kifu, lesson and help scenes (issue #7).
            "DiamondExchangeManager.gameControllerBase",
            "DiamondExchangeManager.gameMoveController",
            "AnimationDialog.gameController",
            "AIBase.gameControllerBase",
        };

        public static bool IsTemplate(string key, string name)
        {
            string n = name.ToLowerInvariant();
            return Templates.Contains(key) || n.EndsWith("prefab") || n.EndsWith("origin") || n.EndsWith("original") || n.EndsWith("originalcreate");
        }
    }
}
