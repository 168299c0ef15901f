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
            ["Title"] = new[] { "MainManager", "ShogiSingleton", "SoundManager", "LoginTimer", "GeneralController", "NetworkManagerCustom", "EscapeManager", "NoticeManager", "MaintenanceManager",
                "FontManager", "ResumeSequence" },
            // Online games (#9): the game (also the waiting game against the computer); the set-up
            // with the friend room (one row with the offline set-up's TaikyokuSetUpManager).
            ["OnlineGame"] = new[] { "OnlineGameController", "AIFactory", "ZobristHashKeyGen", "EscapeManager", "FontManager" },
            ["NormalTikyokuSetup"] = new[] { "TaikyokuSetUpManager", "OnlineTaikyokuSetUpManager", "EscapeManager", "FontManager" },
            // Developer scenes of the tools (checkmate analysis, parameter tuning).
            ["CheckmateAnalyze"] = new[] { "CheckmateAnalyzeTester" },
            ["Learning"] = new[] { "ZobristHashKeyGen", "NeighborHolder", "ParameterTuner", "LearningManager" },
        };

        /// <summary>"Type.field" -> the number of slots a scene gives an array or list field.</summary>
        public static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
        {
            ["ShogiSingleton.jousekiData"] = 1,
            // Online games (#9): the board of the game controllers, piece art by KOMAINF, results
            // by ResultText, the online game's timer gauge and Densho light, the Densho shop, the
            // avatar parts by part number.
            ["GameControllerBase.teContents"] = 2,
            ["GameControllerBase.playerSenteTextArray"] = 2,
            ["GameControllerBase.komaSprite"] = 32,
            ["GameControllerBase.enkomaSprite"] = 32,
            ["GameMoveController.resultSprite"] = 4,
            ["GameMoveController.enresultSprite"] = 4,
            ["GameMoveController.cnresultSprite"] = 4,
            ["GameMoveController.resultDialogButtonSpriteList"] = 2,
            ["GameMoveController.underButtons"] = 2,
            ["OnlineGameController.networkTimerGaugeSprite"] = 2,
            ["OnlineGameController.dirLightColor"] = 2,
            ["DenshoShopManager.spriteList"] = 6,
            ["SoundManager.seClip"] = 6,
            ["AvatarItem.hair1SpriteList"] = 196,
            ["AvatarItem.hair2SpriteList"] = 196,
            ["AvatarItem.faceSpriteList"] = 31,
            ["AvatarItem.headSpriteList"] = 12,
            ["AvatarItem.bodySpriteList"] = 75,
            ["AvatarItem.accessory1SpriteList"] = 13,
            ["AvatarItem.accessory2SpriteList"] = 40,
            ["AvatarItem.decorationSpriteList"] = 27,
            ["AvatarItem.foodSpriteList"] = 34,
            ["AvatarItem.cushionSpriteList"] = 30,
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

        /// <summary>"Type.field" (or "Scene:Type.field") of references a scene fills only with its own object (left empty where it has none).</summary>
        public static readonly HashSet<string> OwnOnly = new HashSet<string>
        {
            // Online games (#9): the game controller the pause dialog and the computer players refer
            // to (the online game has no GameController), the avatar screen of a reward row, the
            // Densho shop of the shop's button original.
            "AnimationDialog.gameController",
            "AIBase.gameControllerBase",
            "AvatarCatalogItem.avatarManager",
            "DenshoShop.purchaseShopManager",
        };

        /// <summary>"Type.field" of objects a scene puts in a frame of their own, the parent the code shows and hides.</summary>
        public static readonly HashSet<string> Framed = new HashSet<string>
        {
            // Online games (#9): the cards, gauge, counters and bubbles of the online game, the
            // history rows of the result.
            "OnlineGameController.onlineVsProfileEnemy",
            "OnlineGameController.networkTimerGaugeImage",
            "OnlineGameController.denshoButtonHaveNumText",
            "OnlineGameController.denshoButtonRestNumText",
            "OnlineGameController.denshoMessageText",
            "OnlineGameController.enemyGreetingText",
            "OnlineGameController.enemyGreetingGameText",
            "OnlineGameController.userGreetingText",
            "ResultMyPage.playHistoryOriginal",
            "OnlineVsProfile.playHistoryOriginal",
        };

        /// <summary>"Type.field" -> a component its object carries besides (a GameObject carrying one starts hidden).</summary>
        public static readonly Dictionary<string, string> Carries = new Dictionary<string, string>
        {
            // Online games (#9): the daily limit dialog of the online game, the animated history rows.
            ["OnlineGameController.onlineLimitDialog"] = "OnlineLimitDialog",
            ["ResultMyPage.playHistoryOriginal"] = "Animator",
        };

        public static bool IsTemplate(string key, string name)
        {
            string n = name.ToLowerInvariant();
            return Templates.Contains(key) || n.EndsWith("prefab") || n.EndsWith("origin") || n.EndsWith("original") || n.EndsWith("originalcreate");
        }
    }
}
