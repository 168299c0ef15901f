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
            ["Title"] = new[] { "MainManager", "ShogiSingleton", "SoundManager", "LoginTimer", "GeneralController", "NetworkManagerCustom", "EscapeManager", "NoticeManager", "MaintenanceManager", "ResumeSequence" },
            // Developer scenes of the tools (checkmate analysis, parameter tuning).
            ["CheckmateAnalyze"] = new[] { "CheckmateAnalyzeTester" },
            ["Learning"] = new[] { "ZobristHashKeyGen", "NeighborHolder", "ParameterTuner", "LearningManager" },
            // Offline play (issue #5): set-up, game against the computer or a person, guidance game, review.
            ["NormalTikyokuSetup"] = new[] { "EscapeManager", "TaikyokuSetUpManager" },
            ["NormalGame"] = new[] { "EscapeManager", "ZobristHashKeyGen", "OpeningBookManager", "AIFactory", "GameController" },
            ["GuidanceGame"] = new[] { "EscapeManager", "ZobristHashKeyGen", "OpeningBookManager", "AIFactory", "GameController" },
            ["KansouGame"] = new[] { "EscapeManager", "ZobristHashKeyGen", "OpeningBookManager", "AIFactory", "KansouGameController" },
        };

        /// <summary>"Type.field" -> the number of slots a scene gives an array or list field.</summary>
        public static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
        {
            ["ShogiSingleton.jousekiData"] = 1,
            // Offline play (issue #5): piece sprites by KOMAINF value, result banners by ResultText, hand areas per side.
            ["GameControllerBase.komaSprite"] = 32,
            ["GameControllerBase.enkomaSprite"] = 32,
            ["GameControllerBase.teContents"] = 2,
            ["GameControllerBase.playerSenteTextArray"] = 2,
            ["GameMoveController.resultSprite"] = 4,
            ["GameMoveController.enresultSprite"] = 4,
            ["GameMoveController.cnresultSprite"] = 4,
            ["GameMoveController.resultDialogButtonSpriteList"] = 2,
            ["GameMoveController.underButtons"] = 2,
            ["PanelNode.goAbleImage"] = 2,
            ["SoundManager.seClip"] = 6,
            ["SituationGraphDialog.pointText"] = 6,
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

        /// <summary>"Component.field" a scene leaves empty, by the component's own type (the review has no old situation bar).</summary>
        public static readonly HashSet<string> Empty = new HashSet<string>
        {
            "KansouGameController.situationManager_oldVer",
        };

        /// <summary>"Type.field" -> the value a scene sets in a plain (number, bool, text) field.</summary>
        public static readonly Dictionary<string, string> Values = new Dictionary<string, string>
        {
            // The in-game settings dialog slides open, so the back key's second handler finds it moving.
            ["AnimationDialog.animationActive"] = "true",
        };

        public static bool IsTemplate(string key, string name)
        {
            string n = name.ToLowerInvariant();
            return Templates.Contains(key) || n.EndsWith("prefab") || n.EndsWith("origin") || n.EndsWith("original") || n.EndsWith("originalcreate");
        }
    }
}
