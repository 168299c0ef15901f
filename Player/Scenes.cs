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
            // Tsume-shogi: stage select, the tsume game (stages, tutorial, daily with the calendar), set-up by id.
            ["StageSelect"] = new[] { "EscapeManager", "StageSelectManager" },
            ["TumeshogiGame"] = new[] { "EscapeManager", "ZobristHashKeyGen", "AIFactory", "TumeshogiGameController", "DiamondExchangeManager", "CalenderManager", "TutorialTextDialog" },
            ["TumeshogiSetUp"] = new[] { "TumeshogiSetUpManager" },
        };

        /// <summary>"Type.field" -> the number of slots a scene gives an array or list field.</summary>
        public static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
        {
            ["ShogiSingleton.jousekiData"] = 1,
            // Tsume-shogi (a board scene: pieces by KOMAINF, the two hands and captions, result art).
            ["GameControllerBase.komaSprite"] = 32,
            ["GameControllerBase.enkomaSprite"] = 32,
            ["GameControllerBase.teContents"] = 2,
            ["GameControllerBase.playerSenteTextArray"] = 2,
            ["GameMoveController.resultSprite"] = 4,
            ["GameMoveController.enresultSprite"] = 4,
            ["GameMoveController.cnresultSprite"] = 4,
            ["GameMoveController.resultDialogButtonSpriteList"] = 2,
            ["StageSelectManager.difficultChangeButtonList"] = 4,
            ["TutorialTextDialog.markerObjects"] = 10,
            ["SoundManager.seClip"] = 6,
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
            // Tsume-shogi: a computer player's prefab and the settings dialog of a board scene without a
            // GameController hold no controller of the scene (AIFactory hands the AI its controller).
            "AIBase.gameControllerBase",
            "AnimationDialog.gameController",
        };

        public static bool IsTemplate(string key, string name)
        {
            string n = name.ToLowerInvariant();
            return Templates.Contains(key) || n.EndsWith("prefab") || n.EndsWith("origin") || n.EndsWith("original") || n.EndsWith("originalcreate");
        }
    }
}
