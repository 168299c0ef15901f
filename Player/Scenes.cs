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
            ["Title"] = new[] { "MainManager", "ShogiSingleton", "SoundManager", "LoginTimer", "GeneralController", "NetworkManagerCustom", "EscapeManager", "NoticeManager", "MaintenanceManager", "UserEventManager" },
            // Developer scenes of the tools (checkmate analysis, parameter tuning).
            ["CheckmateAnalyze"] = new[] { "CheckmateAnalyzeTester" },
            ["Learning"] = new[] { "ZobristHashKeyGen", "NeighborHolder", "ParameterTuner", "LearningManager" },
            // Online screens (#10): records, review and tags, openings, my page, rankings and users.
            ["OnlineRecord"] = new[] { "OnlineRecordManager" },
            ["OnlineKansouGame"] = new[] { "OnlineKansouGameController", "AIFactory", "ZobristHashKeyGen", "EscapeManager" },
            ["SenkeiRanking"] = new[] { "SenkeiRankManager", "CircleGraph", "IbifuriGauge" },
            ["OnlineSenkeiKifu"] = new[] { "OnlineSenkeiManager" },
            ["MyPage"] = new[] { "MyPageManager", "FontManager" },
            ["OnlineRanking"] = new[] { "RankingManager", "UserServerIconManager" },
        };

        /// <summary>"Type.field" -> the number of slots a scene gives an array or list field (over the code's initializer, as a scene file does).</summary>
        public static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
        {
            ["ShogiSingleton.jousekiData"] = 1,
            // Online screens (#10).
            ["KifuDetail.senkeiButtons"] = 6,
            ["KifuDetail.senpouName"] = 3,
            ["KifuDetail.kakoiName"] = 3,
            ["MyPageManager.reductionList"] = 3,
            ["MyPageManager.freeVipSpriteList"] = 2,
            ["RankingManager.rankingButton"] = 2,
            ["RankingManager.rankingTabButton"] = 4,
            ["RankingManager.rankGameObject"] = 3,
            ["RankingManager.avatarOnlineVsProfileList"] = 3,
            ["RankingItem.rankGameObject"] = 3,
            ["UserEventManager.userEventRewardItemList"] = 8,
            ["SoundManager.seClip"] = 6,
            // One sprite a part (the highest part numbers the code names), so an avatar can be drawn.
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
            ["AvatarCatalogItem.avatarPartsImageList"] = 10,
            ["GameControllerBase.teContents"] = 2,
            ["GameControllerBase.komaSprite"] = 32,
            ["GameControllerBase.enkomaSprite"] = 32,
            ["PanelNode.goAbleImage"] = 2,
            ["GameControllerBase.playerSenteTextArray"] = 2,
            ["GameMoveController.resultDialogButtonSpriteList"] = 2,
            ["GameMoveController.underButtons"] = 2,
            ["GameMoveController.resultSprite"] = 4,
            ["GameMoveController.enresultSprite"] = 4,
            ["GameMoveController.cnresultSprite"] = 4,
            ["OnlineKansouGameController.backTurnButton"] = 1,
            ["OnlineKansouGameController.nextTurnButton"] = 1,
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

        /// <summary>"Type.field" (or "Scene:Type.field") of references to the scene's own object, also from a template, left empty where the scene has none.</summary>
        public static readonly HashSet<string> OwnOnly = new HashSet<string>
        {
            // Back references to a screen's manager or game, which rows, dialogs and computer
            // players are cloned with; the online review's replay has no situation gauge (#10).
            "AnimationDialog.gameController",
            "AIBase.gameControllerBase",
            "AvatarCatalogItem.avatarManager",
            "RankingItem.rankingManager",
            "OnlineKansouGame:GameControllerBase.situationManager_oldVer",
        };

        /// <summary>"Type.field" of objects a scene puts in a frame of their own, the parent the code shows and hides.</summary>
        public static readonly HashSet<string> Framed = new HashSet<string>
        {
            // Online screens (#10).
            "OnlineKansouGameController.tagSelectDropdown",
            "OnlineKansouGameController.tagShowCommenText",
            "MyPageManager.onlineBattleTimeText",
            "MyPageManager.freeVipIcon",
            "AvatarCatalogItem.priceText",
            "AvatarCatalogItem.avatarPartsImageList",
        };

        public static bool IsTemplate(string key, string name)
        {
            string n = name.ToLowerInvariant();
            return Templates.Contains(key) || n.EndsWith("prefab") || n.EndsWith("origin") || n.EndsWith("original") || n.EndsWith("originalcreate");
        }
    }
}
