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
            // Server, title, save-data transfer (S1, O10, O11, O13) and the meta layer on the title.
            ["Title"] = new[] { "MainManager", "ShogiSingleton", "SoundManager", "LoginTimer", "GeneralController", "NetworkManagerCustom", "EscapeManager", "NoticeManager", "MaintenanceManager",
                "FontManager", "TitleManager", "LoginBonusManager", "ResumeSequence", "OnlineUnlimitedManager", "UpdateContentsDialog", "RateDialogTitle", "DisconnectWarning", "LoadingObjectOnline", "FeedBackManager",
                "GiftWinodw", "IncentiveManager2", "LocalNotificationController", "TipsManager", "PremiumOnlyDialog", "BGMCaller",
                // The user event with its reward rows (O12); the buttons to the own online records and the opening ranking.
                "UserEventManager", "OnlineRecordScene", "OpenSenkeiRankScene" },
            // Settings with the save-data transfer dialogs (O10).
            ["Setting"] = new[] { "EscapeManager", "TitleReturner", "FontManager", "SettingManager", "SaveDataDialogManager", "SaveDataSend", "SaveDataIDDialog", "SaveDataPassDialog", "SaveDataReception" },
            // Meta layer: dress-up room, avatar shop with the currency shops, fitting room.
            ["AvatarChange"] = new[] { "AvatarManager", "FontManager", "BGMCaller" },
            ["AvatarShop"] = new[] { "AvatarShopManager", "PurchaseShopManager", "SakinExchangeManager", "DenshoShopManager", "DiamondTextSet", "FontManager", "BGMCaller" },
            ["AvatarTry"] = new[] { "AvatarTryManager", "PurchaseShopManager", "DiamondTextSet", "FontManager", "BGMCaller" },
            // Online games: the game (also the waiting game against the computer).
            ["OnlineGame"] = new[] { "OnlineGameController", "AIFactory", "ZobristHashKeyGen", "EscapeManager", "FontManager" },
            // Developer scenes of the tools (checkmate analysis, parameter tuning).
            ["CheckmateAnalyze"] = new[] { "CheckmateAnalyzeTester" },
            ["Learning"] = new[] { "ZobristHashKeyGen", "NeighborHolder", "ParameterTuner", "LearningManager" },
            // Kifu list, replay and export, joseki lessons, help, settings, records. The list rows
            // (KifuItem, JosekiLearnItem, JosekiChapter) are the scene's own hidden originals the lists clone.
            // The back key of a screen with a title button goes to the title; Help and Record go back.
            // The kifu list's tabs: the offline list, a player's online games, the tags.
            ["KifuplaySetUp"] = new[] { "EscapeManager", "TitleReturner", "KifuPlaySetUpManager", "KifuLocalUserDataManager", "KifuItem", "KifuExport", "DiamondExchangeManager",
                "OnlineRecordManager", "TagSelectManager", "OnOffLineKifuManager" },
            // The situation bar starts before the replay that writes to it.
            ["KifuPlay"] = new[] { "EscapeManager", "AIFactory", "SituationManager_Oldver", "KifuPlay" },
            ["JosekiLearnSetUp"] = new[] { "EscapeManager", "TitleReturner", "JosekiLearnSetUpManager", "JosekiLearnUserDataManager", "JosekiLearnItem", "JosekiChapter" },
            ["JosekiLearn"] = new[] { "EscapeManager", "AIFactory", "SituationManager_Oldver", "JosekiLearn" },
            ["Help"] = new[] { "EscapeManager", "Returner", "Return", "HelpManager", "HelpGameController" },
            // Record shows the strategy counts of the online figures too.
            ["Record"] = new[] { "EscapeManager", "Returner", "Return", "PageController", "RecordManager", "TaikyokuLogManager", "RecodeOnOffLineText", "RecodeDefaultText", "RecodeHishaText", "RecodeKomaText", "UserSenkeiData", "OpenSenkeiBest" },
            // Offline play: set-up, game against the computer or a person (with the hint paid with 小判), guidance
            // game, review. The set-up holds the friend room of online games too.
            ["NormalTikyokuSetup"] = new[] { "EscapeManager", "FontManager", "TaikyokuSetUpManager", "OnlineTaikyokuSetUpManager" },
            ["NormalGame"] = new[] { "EscapeManager", "ZobristHashKeyGen", "OpeningBookManager", "AIFactory", "GameController", "DiamondExchangeManager" },
            ["GuidanceGame"] = new[] { "EscapeManager", "ZobristHashKeyGen", "OpeningBookManager", "AIFactory", "GameController" },
            ["KansouGame"] = new[] { "EscapeManager", "ZobristHashKeyGen", "OpeningBookManager", "AIFactory", "KansouGameController" },
            // Tsume-shogi: stage select, the tsume game (stages, tutorial, daily with the calendar), set-up by id.
            ["StageSelect"] = new[] { "EscapeManager", "StageSelectManager" },
            ["TumeshogiGame"] = new[] { "EscapeManager", "ZobristHashKeyGen", "AIFactory", "TumeshogiGameController", "DiamondExchangeManager", "CalenderManager", "TutorialTextDialog" },
            ["TumeshogiSetUp"] = new[] { "TumeshogiSetUpManager" },
            // Online screens: records (the back key returns to the record screen), the review with its tags, openings,
            // my page, rankings and users.
            ["OnlineRecord"] = new[] { "EscapeManager", "RecordReturner", "OnlineRecordManager" },
            ["OnlineKansouGame"] = new[] { "EscapeManager", "ZobristHashKeyGen", "AIFactory", "OnlineKansouGameController" },
            ["SenkeiRanking"] = new[] { "EscapeManager", "SenkeiRankManager", "CircleGraph", "IbifuriGauge" },
            ["OnlineSenkeiKifu"] = new[] { "EscapeManager", "OnlineSenkeiManager" },
            ["MyPage"] = new[] { "EscapeManager", "FontManager", "MyPageManager" },
            ["OnlineRanking"] = new[] { "EscapeManager", "RankingManager", "UserServerIconManager" },
        };

        /// <summary>"Type.field" -> the number of slots a scene gives an array or list field.</summary>
        public static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
        {
            ["ShogiSingleton.jousekiData"] = 1,
            // Server, title and save-data transfer.
            ["LoginBonusManager.bonusCoin"] = 7,
            ["LoginBonusManager.giftSpriteList"] = 2,
            ["SaveDataSend.saveDataInputChack"] = 2,
            ["SaveDataIDDialog.inputField"] = 2,
            ["SaveDataIDDialog.inputLimit"] = 2,
            ["SaveDataPassDialog.inputField"] = 2,
            ["SaveDataPassDialog.inputLimit"] = 2,
            // Meta layer: part sprites by part number, catalogue holders by AvatarCategory, shop slots.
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
            ["AvatarCatalogItem.selectSpriteList"] = 2,
            ["AvatarCatalogItem.avatarPartsImageList"] = 10,
            ["AvatarCatalogItem.manekinSpriteList"] = 2,
            ["AvatarCatalogItem.sexIconImageSpriteList"] = 2,
            ["AvatarManager.catalogCategoryTabGuardList"] = 6,
            ["AvatarShopManager.buyAvatarCatalogItemSetList"] = 6,
            ["AvatarShopSetSaleItem.buyAvatarCatalogItemSetList"] = 6,
            ["AvatarTryLeaveManager.avatarCatalogItemList"] = 9,
            ["PurchaseShopManager.purchaseShopButtonList"] = 6,
            ["DenshoShopManager.spriteList"] = 6,
            ["GiftIndex.iconSpriteList"] = 4,
            ["PremiumOnlyDialog.unityEvent"] = 1,
            ["SoundManager.bgmClip"] = 1,
            ["SoundManager.seClip"] = 6,
            // Offline play, kifu, lessons, help, settings, records: board sprites by KOMAINF value,
            // result banners by ResultText, hand areas per side, the help pieces (FU..RY) and rule pages, the settings'
            // toggle groups, the record pages and rows.
            ["GameControllerBase.komaSprite"] = 32,
            ["GameControllerBase.enkomaSprite"] = 32,
            ["GameControllerBase.teContents"] = 2,
            ["GameControllerBase.playerSenteTextArray"] = 2,
            ["PanelNode.goAbleImage"] = 2,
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
            ["GameMoveController.resultSprite"] = 4,
            ["GameMoveController.enresultSprite"] = 4,
            ["GameMoveController.cnresultSprite"] = 4,
            ["GameMoveController.resultDialogButtonSpriteList"] = 2,
            ["GameMoveController.underButtons"] = 2,
            // Online screens: the detail's opening buttons and names, the review's step buttons, my page's
            // notes by language, the ranking's tabs and top three, the event's reward rows.
            ["KifuDetail.senkeiButtons"] = 6,
            ["KifuDetail.senpouName"] = 3,
            ["KifuDetail.kakoiName"] = 3,
            ["OnlineKansouGameController.backTurnButton"] = 1,
            ["OnlineKansouGameController.nextTurnButton"] = 1,
            ["MyPageManager.reductionList"] = 3,
            ["MyPageManager.freeVipSpriteList"] = 2,
            ["RankingManager.rankingButton"] = 2,
            ["RankingManager.rankingTabButton"] = 4,
            ["RankingManager.rankGameObject"] = 3,
            ["RankingManager.avatarOnlineVsProfileList"] = 3,
            ["RankingItem.rankGameObject"] = 3,
            ["UserEventManager.userEventRewardItemList"] = 8,
            // Online games: the timer gauge and the Densho light.
            ["OnlineGameController.networkTimerGaugeSprite"] = 2,
            ["OnlineGameController.dirLightColor"] = 2,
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

        /// <summary>"Type.field" named like a template that is an inactive object of the scene itself (it reaches the scene's managers).</summary>
        public static readonly HashSet<string> InScene = new HashSet<string>
        {
            // Meta layer
            "AvatarManager.avatarCatalogItemOriginal", "AvatarShopManager.avatarShopSetSaleItemOriginal", "GiftWinodw.indexOriginal",
            "DenshoShopManager.purchaseShopButtonOriginal",
            // Online screens
            "RankingManager.rankingItemOrigin", "TagSelectManager.tagSelectItemOriginal",
        };

        /// <summary>Root "Type" (or "Scene:Type") or "Type.field" the scene holds inactive (panels and dialogs the code opens).</summary>
        public static readonly HashSet<string> Closed = new HashSet<string>
        {
            // The kifu list's tabs other than the first, the tags' NG dialog, a record's detail, my page's name dialog.
            "KifuplaySetUp:OnlineRecordManager", "KifuplaySetUp:TagSelectManager", "TagSelectManager.tagSelectNGDialog", "OnlineRecordManager.kifuDetail", "MyPageManager.registerNameDialog",
            // Meta layer
            "PurchaseShopManager", "AvatarShopManager.avatarBuyOneDialog", "AvatarShopManager.avatarBuySetDialog", "AvatarShopManager.buyChangeDialog",
            "AvatarTryManager.avatarTryLeaveManager", "AvatarTryManager.buyResultDialog", "DenshoShopManager.confirmDialog",
            "SakinExchangeManager.resultDialog", "LoginBonusManager.LoginBonusDialog", "IncentiveManager2.incentiveDialog",
            "RateDialogTitle.rateDialog", "PremiumOnlyDialog.obj",
            // The game's rate, video and key dialogs, the review's save filter, the notice.
            "GameController.rateDialog", "GameController.rateDialog2", "SecondRateDialog.dialog1", "SecondRateDialog.dialog2", "SecondRateDialog.dialog3",
            "GameController.hintAdMobDialog", "KansouGameController.hintAdMobDialog", "GameMoveController.mattaHaveDialog",
            "KansouGameController.userKifuSaveButtonFilter", "OnlineKansouGameController.userKifuSaveButtonFilter", "NoticeManager.noticeDialog",
            // The shop a short balance opens.
            "DiamondExchangeManager.purchaseShopManager",
        };

        /// <summary>"Type.field" the scene leaves empty because the code sets it (e.g. AIFactory hands each AI its controller).</summary>
        public static readonly HashSet<string> Empty = new HashSet<string>
        {
            "AIBase.gameControllerBase", "AIBase.bookManager",
            // The review has no old situation bar.
            "KansouGameController.situationManager_oldVer",
            // Online screens: nor has the online review.
            "OnlineKansouGameController.situationManager_oldVer",
        };

        /// <summary>"Type.field" (or "Scene:Type.field") of references a scene fills only with its own object (left empty where it has none).</summary>
        public static readonly HashSet<string> OwnOnly = new HashSet<string>
        {
            // The game controllers a dialog or prefab refers to, absent from the kifu, lesson, help and
            // online scenes, the avatar screen of a reward row, the Densho shop of the shop's
            // button original.
            "DiamondExchangeManager.gameControllerBase",
            "DiamondExchangeManager.gameMoveController",
            // The kifu list screen's manager, absent from the game scenes.
            "DiamondExchangeManager.kifuLocalUserDataManager",
            "AnimationDialog.gameController",
            "AvatarCatalogItem.avatarManager",
            "DenshoShop.purchaseShopManager",
            // The Densho shop's link to the online game.
            "DenshoShopManager.onlineGameController",
        };

        /// <summary>"Type.field" of objects a scene puts in a frame of their own, the parent the code shows and hides.</summary>
        public static readonly HashSet<string> Framed = new HashSet<string>
        {
            // The lesson's message box; the cards, gauge, counters and bubbles of the online game,
            // the history rows of the result.
            "JosekiLearn.messageText",
            // Online screens: the review's tag list and comment, my page's counter and trial icon, a
            // catalogue item's price and part holders (an event's reward row shows one).
            "OnlineKansouGameController.tagSelectDropdown", "OnlineKansouGameController.tagShowCommenText",
            "MyPageManager.onlineBattleTimeText", "MyPageManager.freeVipIcon", "AvatarCatalogItem.priceText", "AvatarCatalogItem.avatarPartsImageList",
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

        /// <summary>"Type.field" -> a component its object carries besides (a GameObject dialog carrying one starts hidden).</summary>
        public static readonly Dictionary<string, string> Carries = new Dictionary<string, string>
        {
            // The record rows; the daily limit dialog of the online game, the animated history rows; the stage cells, started on a press;
            // the result pages, whose rank text sits in the page that animates it.
            ["RecordManager.recordNodePrefab"] = "RecordNode",
            ["TaikyokuLogManager.kyokumenLogdataNodePrefab"] = "TaikyokuLogNode",
            ["OnlineGameController.onlineLimitDialog"] = "OnlineLimitDialog",
            ["ResultMyPage.playHistoryOriginal"] = "Animator",
            ["StageSelectManager.stageNodePrefab"] = "StageSelectStartButton",
            ["OnlineGameController.resultMyPage"] = "Animator",
            ["OnlineGameController.resultMyPageDiscconect"] = "Animator",
        };

        /// <summary>
        /// "Type.field" (or "Scene:Type.field") -> the value a scene sets in a plain (number, bool, text, enum) field;
        /// "Type.field[].member" -> the member of each element, its comma-separated values in order.
        /// </summary>
        public static readonly Dictionary<string, string> Values = new Dictionary<string, string>
        {
            // The in-game settings dialog slides open, so the back key's second handler finds it moving.
            ["AnimationDialog.animationActive"] = "true",
            // What 小判 pay for on each screen.
            ["KifuplaySetUp:DiamondExchangeManager.exchangeType"] = "KifuExtension",
            ["NormalGame:DiamondExchangeManager.exchangeType"] = "Hint",
            ["TumeshogiGame:DiamondExchangeManager.exchangeType"] = "StageAnswer",
            // The help's piece buttons and the shop's 小判 packs.
            ["HelpManager.helpSelectList[].komaType"] = "FU,KY,KE,GI,KI,KA,HI,OU,TO,NY,NK,NG,UM,RY",
            ["PurchaseShopManager.purchaseShopButtonList[].billingProductId"] = "shogi_diamond_1,shogi_diamond_2,shogi_diamond_3,shogi_diamond_4,shogi_diamond_5,shogi_diamond_6",
        };

        public static bool IsTemplate(string key, string name)
        {
            if (InScene.Contains(key)) return false;
            string n = name.ToLowerInvariant();
            return Templates.Contains(key) || n.EndsWith("prefab") || n.EndsWith("origin") || n.EndsWith("original") || n.EndsWith("originalcreate");
        }
    }
}
