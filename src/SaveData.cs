/*
 * Maps the game's settings, progress, currencies, online statistics, login-bonus state and review
 * state onto Unity PlayerPrefs through static properties and record/load method pairs, each bound
 * to a fixed key string. Most members are plain pass-throughs: a getter calls GetInt, GetString or
 * GetFloat, often with a default, and the setter writes the same key. Several families build keys
 * by appending a stage number, slot, difficulty word or ID to a prefix, so one prefix covers many
 * stored values. A few members derive results from others: difficulty-dependent keys come from
 * StageSelectManager.NowDifficulty, VIP status combines a stored flag with a parsed end time, and
 * the online battle log is an indexed list that is read back as its last ten entries. Only the
 * StageClear setter flushes to disk at once with PlayerPrefs.Save.
 */
using UnityEngine;

/// <summary>
/// All members are static, so callers use the class directly and every caller shares the same
/// stored values.
/// </summary>
public class SaveData
{

    /// <summary>
    /// Members take the int values 0 through 7 in declaration order because none is assigned
    /// explicitly, with Other last at 7. If these values are ever saved as ints, inserting or
    /// reordering members would change what numbers already on disk refer to.
    /// </summary>
    public enum HishaSuziType
    {
        /// <summary>
        /// 居飛車
        /// </summary>
        Ibisha,
        /// <summary>
        /// 外掛け星熊流袖飛車
        /// </summary>
        Sodebisha,
        /// <summary>
        /// 右四間飛車
        /// </summary>
        Migisokenbisha,
        /// <summary>
        /// 中飛車
        /// </summary>
        Nakabisha,
        /// <summary>
        /// 四間飛車
        /// </summary>
        Sikenbisha,
        /// <summary>
        /// 三間飛車
        /// </summary>
        Sankenbisha,
        /// <summary>
        /// 向い飛車
        /// </summary>
        Mukaibisha,
        /// <summary>
        /// その他/不明
        /// </summary>
        Other,
    }

    public const string MarketURL = "market://details?id=com.obveza.shogi";

    /// <summary>
    /// Always returns 12. It is a computed property with no backing key, so the value is fixed in
    /// the build rather than saved or loaded.
    /// </summary>
    public static int OnlineLocalVersion { get { return 12; } }

    #region 変更禁止セーブ
    //変更不可
    static string GenerateIdKeySave = "GenerateIdKeySave";
    /// <summary>
    /// Each string in this region is a PlayerPrefs key. Values already saved on a device are found
    /// only by the exact text, so renaming or editing any of these strings leaves older stored
    /// values unreachable instead of carrying them over.
    /// </summary>
    static string OldGenerateIdSave = "OldGenerateIdSave";
    static string RankingUserNameSave = "RankingUserNameSave";
    static string HitHaveSave = "HitHaveSave";
    static string StarSave = "StarSave";
    static string BestScoreSave = "BestScoreSave";
    /// <summary>
    /// Base number of user kifu slots before any extension. UserKifuMax adds KifuExtention to it,
    /// e.g. 10 + 20 gives 30 slots.
    /// </summary>
    const int UserKifuMaxFix = 10;
    /// <summary>
    /// Prefix for the per-slot kifu keys: slot n is stored under this text followed by n, e.g. slot
    /// 3 becomes UserKifuSave3.
    /// </summary>
    static string UserKifuSave = "UserKifuSave";
    static string GamePauseSave = "GamePauseSave";
    static string GamePauseOnlineSave = "GamePauseOnlineSave";
    static string RandomBestScoreSave = "RandomBestScoreSave";
    static string RankingCheckSave = "RankingCheckSave";
    static string DiamondSave = "DiamondSave";
    static string SakinSave = "SakinSave";

    //課金専用
    //変更不可
    public const int KifuExtentionMax = 90;
    /// <summary>
    /// No member of this class reads KifuExtentionMax or this step, and the KifuExtention setter
    /// stores whatever it is given. A cap of 90 or increments of 10 therefore apply only where
    /// callers use these constants.
    /// </summary>
    public const int KifuExtentionPlus = 10;
    private const string KifuExtentionSave = "KifuExtentionSave";
    static string AnswerStageSave = "AnswerStageSave";
    /// <summary>
    /// Because these key names are public, other classes can pass them straight to PlayerPrefs. The
    /// private keys are reachable only through the members below.
    /// </summary>
    public const string DivineCountSave = "DivineCountSave";
    public const string DivineWatchLimitSave = "DivineWatchLimitSave";
    public const string DivineTimeSave = "DivineTimeSave";
    static string NoticeDivineSave = "NoticeDivineSave";
    /// <summary>
    /// Evaluates to 432000. Read as 5 × 24 × 60 × 60, the factors give the number of seconds in
    /// five days, if the unit is seconds.
    /// </summary>
    public const int NoticeReturnTime = 5 * 24 * 60 * 60;
    static string NoticeReturnSave = "NoticeReturnSave";
    static string NoticeOnlineRestoreSave = "NoticeOnlineRestoreSave";
    static string JosekiLearnShownSave = "JosekiLearnShownSave";
    static string HintOnePlaySave = "HintOnePlaySave";
    static string PriceHintSave = "PriceHintSave";
    static string SaleHintSave = "SaleHintSave";
    //Online用
    //変更不可
    static string OnlineRankSave = "OnlineRankSave";
    static string OnlineRateSave = "OnlineRateSave";
    static string OnlineCountAllSave = "OnlineCountAllSave";
    static string OnlineCountWinSave = "OnlineCountWinSave";
    static string OnlineWinConsectiveSave = "OnlineWinConsectiveSave";
    static string OnlineTacticsSave = "OnlineTacticsSave";
    /// <summary>
    /// The index key holds the highest log slot written so far, and the log key is the prefix for
    /// each slot's record. OnlineBattleLog and OnlineBattleLogDelete keep the two in step.
    /// </summary>
    static string OnlineBattleLogIndexSave = "OnlineBattleLogIndexSave";
    static string OnlineBattleLogSave = "OnlineBattleLogSave";
    static string OnlineIconSave = "OnlineIconSave";
    static string OnlineInformationSave = "OnlineInformationSave";
    static string OnlineServerVersionSave = "OnlineServerVersionSave";
    static string OnlineMaintenanceSave = "OnlineMaintenanceSave";
    static string OnlineWaintingLevelSave = "OnlineWaintingLevelSave";

    /// <summary>
    /// IsVip's setter stores 0 or 1 here, and IsVip treats only exactly 1 as set.
    /// </summary>
    static string LocalVipSave = "LocalVipSave";

    /// <summary>
    /// IsAutoRenewing reads this key and treats any non-zero value as true.
    /// </summary>
    static string LocalAutoRenewingSave = "LocalAutoRenewingSave";
    static string OnlineBattleLimitRestSave = "OnlineBattleLimitRestSave";
    static string OnlineBattleLimitMaxSave = "OnlineBattleLimitMaxSave";
    static string OnlineBattleLimitTimeSave = "OnlineBattleLimitTimeSave";
    static string VipMonthlyBonusTimeSave = "VipMonthlyBonusTimeSave";
    static string VipStartTimeSave = "VipStartTimeSave";
    static string VipEndTimeSave = "VipEndTimeSave";
    static string OnlineBannarActiveSave = "OnlineBannarActiveSave";
    public const string OnlineInductionUsedFlgSave = "OnlineInductionUsedFlgSave";
    public const string NewAppRateJudgeSave = "NewAppRateJudgeSave";
    static string ResultInterstitialPlayCountSave = "ResultInterstitialPlayCountSave";

    //ログインボーナス用
    //変更不可
    static string LoginBonusGetDateSave = "LoginBonusGetDateSave";
    static string ContinuousLoginSave = "ContinuousLoginSave";
    static string TotalLoginSave = "TotalLoginSave";
    static string FirstLoginActionSave = "FirstLoginActionSave";
    static string ContinuousLoginSubSave = "ContinuousLoginSubSave";

    //アプリレビュー用
    //変更不可
    public const string AppRateFlgSave = "AppRateFlgSave";
    public const string AppRateCountSave = "AppRateCountSave";
    public const string FirstAppRateFlgSave = "FirstAppRateFlgSave";
    public const string SecondAppRateFlgSave = "SecondAppRateFlgSave";
    public const string SecondAppRateCountSave = "SecondAppRateCountSave";

    // 言語連携用
    // 駒の言語
    static string LanguageKeySave = "LanguageKeySave";
    static string KomaLanguageKeySave = "KomaLanguageKeySave";

    // ステージセレクト画面チュートリアル完了フラグ
    public const string StageSelectTutorialF = "StageSelectTutorialF";

    // 設定の保存用キー
    static string LogDataNew = "LogDataNew";
    static string LogData = "LogData";
    /// <summary>
    /// These lower-case keys back the ...Original and ...GS properties further down. Each of those
    /// getters supplies its own default when its key is absent.
    /// </summary>
    static string battleType = "battleType";
    static string senteType = "senteType";
    static string cpuLevel = "cpuLevel";
    static string firstPlayer = "firstPlayer";
    static string laterPlayer = "laterPlayer";
    static string hintAILevel = "hintAILevel";
    static string kentouAILevel = "kentouAILevel";
    static string kaisetsuAILevel = "kaisetsuAILevel";
    static string movesMark = "movesMark";
    static string notSleep = "notSleep";
    static string outeLinePrint = "outeLinePrint";
    static string goAbleMark = "goAbleMark";
    static string soundBGM = "soundBGM";
    static string soundKoma = "soundKoma";
    static string moveSpeed = "moveSpeed";
    static string situationGage = "situationGage";

    // 切断用
    static string OnlineDisconnectCountAllSave = "OnlineDisconnectCountAllSave";
    /// <summary>
    /// The lock flag and the unlock date are stored separately. Nothing in this class clears the
    /// lock when the date passes.
    /// </summary>
    static string OnlineDisconnectLockSave = "OnlineDisconnectLockSave";
    static string OnlineDisconnectUnLockDateSave = "OnlineDisconnectUnLockDateSave";
    #endregion


    /// <summary>
    /// Unlike its neighbours, this member does not touch PlayerPrefs. It forwards to
    /// MainManager.User, so it is stored in whatever way that object stores it.
    /// </summary>
    public static string GenerateId
    {
        get { return MainManager.User.GenerateId; }
        set { MainManager.User.GenerateId = value; }
    }
    /// <summary>
    /// OldGenerateIdうまくいった送信用
    /// </summary>
    public static string OldGenerateId
    {
        // No default is given, so a key that was never written reads as an empty string.
        get { return PlayerPrefs.GetString(OldGenerateIdSave); }
        set { PlayerPrefs.SetString(OldGenerateIdSave, value); }
    }
    /// <summary>
    /// 保存しているユーザー名
    /// </summary>
    public static string UserName
    {
        get
        {
            return PlayerPrefs.GetString(RankingUserNameSave);
        }
        set
        {
            PlayerPrefs.SetString(RankingUserNameSave, value);
        }
    }
    /// <summary>
    /// 保存している飛車の数
    /// </summary>
    public static int HitHaveKey
    {
        get
        {
            // GetInt is called without a default, so a missing key reads as 0.
            return PlayerPrefs.GetInt(HitHaveSave);
        }
        set
        {
            PlayerPrefs.SetInt(HitHaveSave, value);
        }
    }
    /// <summary>
    /// 星を記録する
    /// </summary>
    /// <param name="stageNum">ステージ数</param>
    /// <param name="value">星の数</param>
    public static void StarRecord(int stageNum, int value)
    {
        // The key is the prefix followed directly by the stage number, e.g. stage 7 becomes
        // StarSave7. Unlike BestScoreRecord, it ignores difficulty, so all difficulties share one
        // star value per stage.
        PlayerPrefs.SetInt(StarSave + stageNum, value);
    }
    /// <summary>
    /// 星を取得する
    /// </summary>
    /// <param name="stageNum">ステージ数</param>
    /// <returns>星の数</returns>
    public static int StarLoad(int stageNum)
    {
        // Returns 0 for a stage that was never recorded.
        return PlayerPrefs.GetInt(StarSave + stageNum, 0);
    }
    /// <summary>
    /// ハイスコアを記録する
    /// </summary>
    /// <param name="stageNum">ステージ数</param>
    /// <param name="value">ハイスコアの数（手数）</param>
    public static void BestScoreRecord(int stageNum, int value)
    {
        // The key includes the current difficulty word, e.g. Normal and stage 12 give
        // BestScoreSaveThree12. Each difficulty therefore keeps its own best for the same stage.
        // StageSelectManager.NowDifficulty must already hold the intended difficulty when this
        // runs.
        PlayerPrefs.SetInt(BestScoreSave + DifficultString + stageNum, value);
    }
    /// <summary>
    /// ハイスコアを取得する
    /// </summary>
    /// <param name="stageNum">ステージ数</param>
    /// <returns>ハイスコアの数（手数）</returns>
    public static int BestScoreLoad(int stageNum)
    {
        // Reads under whatever difficulty is current at call time. After switching difficulty, the
        // same stage number returns that difficulty's score, or 0 if none was recorded.
        return PlayerPrefs.GetInt(BestScoreSave + DifficultString + stageNum, 0);
    }
    /// <summary>
    /// 難易度文言
    /// </summary>
    public static string DifficultString
    {
        get
        {
            string difficultString = string.Empty;
            // Maps each difficulty to the word placed in keys: Easy to One, Normal to Three, Hard
            // to Five, Master to Seven. Any other value leaves the word empty, so the key becomes
            // the prefix plus the stage number alone.
            switch (StageSelectManager.NowDifficulty)
            {
                case StageSelectManager.Difficulty.Easy:
                    difficultString = "One";
                    break;
                case StageSelectManager.Difficulty.Normal:
                    difficultString = "Three";
                    break;
                case StageSelectManager.Difficulty.Hard:
                    difficultString = "Five";
                    break;
                case StageSelectManager.Difficulty.Master:
                    difficultString = "Seven";
                    break;
                default:
                    break;
            }
            return difficultString;
        }
    }
    public static int UserKifuMax
    {
        get
        {
            // Total kifu slots: the fixed base plus the stored extension, e.g. an extension of 30
            // gives 40 slots. The value is recomputed from PlayerPrefs on every read.
            return UserKifuMaxFix + KifuExtention;
        }
    }
    /// <summary>
    /// ユーザー棋譜を記録する
    /// </summary>
    /// <param name="stageNum">この棋譜のステージ数</param>
    /// <param name="value">棋譜</param>
    public static void UserKifuRecord(int stageNum, string value)
    {
        // Slots are numbered from 1, which matches the loop in UserKifuCount. Writing an empty
        // string makes a slot count as unused.
        PlayerPrefs.SetString(UserKifuSave + stageNum, value);
    }
    /// <summary>
    /// ユーザー棋譜を取得する
    /// </summary>
    /// <param name="stageNum">この棋譜のステージ数</param>
    /// <returns>棋譜</returns>
    public static string UserKifuLoad(int stageNum)
    {
        // A slot that was never written reads as an empty string, and UserKifuCount treats that as
        // unused.
        return PlayerPrefs.GetString(UserKifuSave + stageNum, string.Empty);
    }
    public static int UserKifuCount
    {
        get
        {
            // Counts the non-empty slots from 1 through UserKifuMax inclusive, e.g. with a maximum
            // of 10 it checks slots 1 to 10, which costs 10 PlayerPrefs reads per call. Data in
            // slot 0, or in slots beyond the current maximum, is never counted.
            int userKifuCount = 0;
            //わかりやすいように0じゃなくて1から
            for (int i = 1; i < UserKifuMax + 1; i++)
            {
                if (!string.IsNullOrEmpty(UserKifuLoad(i)))
                {
                    userKifuCount++;
                }
            }
            return userKifuCount;
        }
    }
    public static string GamePause
    {
        get
        {
            // The whole paused offline game is held as one string. With no default, the string
            // reads as empty when never set.
            return PlayerPrefs.GetString(GamePauseSave);
        }
        set
        {
            PlayerPrefs.SetString(GamePauseSave, value);
        }
    }
    public static string GamePauseOnline
    {
        get
        {
            // The online pause uses a separate key, so saving one kind of paused game never
            // overwrites the other.
            return PlayerPrefs.GetString(GamePauseOnlineSave);
        }
        set
        {
            PlayerPrefs.SetString(GamePauseOnlineSave, value);
        }
    }
    public static int StarSum
    {
        get
        {
            // Multiplies each difficulty's stored clear count by that difficulty's entry in
            // StageSelectManager.DifficultGetStarArray and adds the four products. For example,
            // counts 4, 2, 0, 0 with entries a and b give 4a + 2b. These four key literals are the
            // same ones KeyString returns, so both places must change together.
            int starSum = 0;
            starSum += PlayerPrefs.GetInt("StageClear", 0) * StageSelectManager.DifficultGetStarArray[0];
            starSum += PlayerPrefs.GetInt("StageClearNormal", 0) * StageSelectManager.DifficultGetStarArray[1];
            starSum += PlayerPrefs.GetInt("StageClearHard", 0) * StageSelectManager.DifficultGetStarArray[2];
            starSum += PlayerPrefs.GetInt("StageClearMaster", 0) * StageSelectManager.DifficultGetStarArray[3];
            return starSum;
        }
    }

    /// <summary>
    /// 超対局の挑戦最高手数
    /// </summary>
    public static int RandomBestScore
    {
        get
        {
            // GetInt is called without a default, so the value is 0 until a score is stored.
            return PlayerPrefs.GetInt(RandomBestScoreSave);
        }
        set
        {
            PlayerPrefs.SetInt(RandomBestScoreSave, value);
        }
    }
    /// <summary>
    /// ランキング表示を確認したかどうか
    /// </summary>
    public static int RankingCheck
    {
        get
        {
            // Stored as an int flag that reads 0 until set.
            return PlayerPrefs.GetInt(RankingCheckSave);
        }
        set
        {
            PlayerPrefs.SetInt(RankingCheckSave, value);
        }
    }
    /// <summary>
    /// ダイアモンド
    /// </summary>
    public static int Diamond
    {
        get
        {
            // Stored as a plain int. The setter writes any value it receives, including negatives,
            // so balance checks belong to callers.
            return PlayerPrefs.GetInt(DiamondSave);
        }
        set
        {
            PlayerPrefs.SetInt(DiamondSave, value);
        }
    }
    /// <summary>
    /// 砂金
    /// </summary>
    public static int Sakin
    {
        get
        {
            // A separate currency key from Diamond, with the same pass-through behaviour and a
            // default of 0.
            return PlayerPrefs.GetInt(SakinSave);
        }
        set
        {
            PlayerPrefs.SetInt(SakinSave, value);
        }
    }
    /// <summary>
    /// 拡張された棋譜の数
    /// </summary>
    public static int KifuExtention
    {
        get
        {
            // Defaults to 0, which gives the base of 10 slots through UserKifuMax.
            return PlayerPrefs.GetInt(KifuExtentionSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(KifuExtentionSave, value);
        }
    }
    public static void AnswerStageRecord(int stageNum, int value)
    {
        // Keyed in the same way as best scores, by difficulty word and stage, e.g. Hard stage 3
        // becomes AnswerStageSaveFive3.
        PlayerPrefs.SetInt(AnswerStageSave + DifficultString + stageNum, value);
    }
    public static int AnswerStageLoad(int stageNum)
    {
        // Returns 0 when nothing was recorded for this stage under the current difficulty.
        return PlayerPrefs.GetInt(AnswerStageSave + DifficultString + stageNum, 0);
    }
    /// <summary>
    /// おみくじボタンの押せる回数
    /// </summary>
    public static int DivineCount
    {
        get
        {
            // DivineCount, DivineWatchLimit and DivineTime are stored independently. Nothing in
            // this class resets the counts when DivineTime changes.
            return PlayerPrefs.GetInt(DivineCountSave);
        }
        set
        {
            PlayerPrefs.SetInt(DivineCountSave, value);
        }
    }
    /// <summary>
    /// 広告の見れる回数
    /// </summary>
    public static int DivineWatchLimit
    {
        get
        {
            return PlayerPrefs.GetInt(DivineWatchLimitSave);
        }
        set
        {
            PlayerPrefs.SetInt(DivineWatchLimitSave, value);
        }
    }
    /// <summary>
    /// 日付
    /// </summary>
    public static string DivineTime
    {
        get
        {
            // Stored as text, so callers parse it themselves. A key that was never written reads
            // as an empty string.
            return PlayerPrefs.GetString(DivineTimeSave);
        }
        set
        {
            PlayerPrefs.SetString(DivineTimeSave, value);
        }
    }
    /// <summary>
    /// 通知するかしないか
    /// </summary>
    public static int NoticeDivine
    {
        get
        {
            // Defaults to 1 when never set, unlike most flags here, which default to 0.
            // NoticeReturn and NoticeOnlineRestore follow the same pattern.
            return PlayerPrefs.GetInt(NoticeDivineSave, 1);
        }
        set
        {
            PlayerPrefs.SetInt(NoticeDivineSave, value);
        }
    }
    /// <summary>
    /// 放置プレイ通知フラグ
    /// </summary>
    public static int NoticeReturn
    {
        get
        {
            return PlayerPrefs.GetInt(NoticeReturnSave, 1);
        }
        set
        {
            PlayerPrefs.SetInt(NoticeReturnSave, value);
        }
    }
    /// <summary>
    /// 切断前試合復元通知フラグ
    /// </summary>
    public static int NoticeOnlineRestore
    {
        get
        {
            return PlayerPrefs.GetInt(NoticeOnlineRestoreSave, 1);
        }
        set
        {
            PlayerPrefs.SetInt(NoticeOnlineRestoreSave, value);
        }
    }
    /// <summary>
    /// 定跡が表示されているか記録する
    /// </summary>
    /// <param name="stageNum">ステージ数</param>
    public static void JosekiLearnShownRecord(int stageNum, int value)
    {
        // Keyed by stage number only, not by difficulty, e.g. stage 5 becomes
        // JosekiLearnShownSave5.
        PlayerPrefs.SetInt(JosekiLearnShownSave + stageNum, value);
    }
    public static int JosekiLearnShownLoad(int stageNum)
    {
        return PlayerPrefs.GetInt(JosekiLearnShownSave + stageNum, 0);
    }
    /// <summary>
    /// 一戦のみヒント
    /// </summary>
    public static int HintOnePlay
    {
        get
        {
            // The default is -1 rather than 0, so callers can tell a key that was never written
            // from a stored 0.
            return PlayerPrefs.GetInt(HintOnePlaySave, -1);
        }
        set
        {
            PlayerPrefs.SetInt(HintOnePlaySave, value);
        }
    }
    /// <summary>
    /// ヒント価格
    /// </summary>
    public static int PriceHint
    {
        get
        {
            // Returns 5 until a price has been stored.
            return PlayerPrefs.GetInt(PriceHintSave, 5);
        }
        set
        {
            PlayerPrefs.SetInt(PriceHintSave, value);
        }
    }
    public static int SaleHint
    {
        get
        {
            return PlayerPrefs.GetInt(SaleHintSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(SaleHintSave, value);
        }
    }
    /// <summary>
    /// Online棋力
    /// </summary>
    public static int OnlineRank
    {
        get
        {
            // Defaults to 0 and is stored apart from OnlineRate. Nothing here keeps the two
            // consistent.
            return PlayerPrefs.GetInt(OnlineRankSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(OnlineRankSave, value);
        }
    }
    /// <summary>
    /// Onlineレーティング
    /// </summary>
    public static int OnlineRate
    {
        get
        {
            // Defaults to 250, the same default as OnlineBestRate, so the current and best ratings
            // start equal.
            return PlayerPrefs.GetInt(OnlineRateSave, 250);
        }
        set
        {
            PlayerPrefs.SetInt(OnlineRateSave, value);
        }
    }
    /// <summary>
    /// Onlineゲーム回数
    /// </summary>
    public static int OnlineCountAll
    {
        get
        {
            // OnlineCountAll and OnlineCountWin are separate counters. Nothing here keeps wins at
            // or below the total, so callers update both.
            return PlayerPrefs.GetInt(OnlineCountAllSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(OnlineCountAllSave, value);
        }
    }
    /// <summary>
    /// Online勝った回数
    /// </summary>
    public static int OnlineCountWin
    {
        get
        {
            return PlayerPrefs.GetInt(OnlineCountWinSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(OnlineCountWinSave, value);
        }
    }
    /// <summary>
    /// 現在何連勝しているか
    /// </summary>
    public static int OnlineWinConsective
    {
        get
        {
            // Holds the current streak only. OnlineBestWinConsective is a separate key that
            // callers must raise themselves.
            return PlayerPrefs.GetInt(OnlineWinConsectiveSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(OnlineWinConsectiveSave, value);
        }
    }
    /// <summary>
    /// 最後にやった戦型
    /// </summary>
    public static int OnlineTactics
    {
        get
        {
            // Each read first copies SenkeiIDBest into this key and then reads it back. The
            // returned value therefore always equals SenkeiIDBest, and every read also performs a
            // write.
            PlayerPrefs.SetInt(OnlineTacticsSave, SenkeiIDBest);
            return PlayerPrefs.GetInt(OnlineTacticsSave, 0);
        }
        // The setter body is empty, so assigning OnlineTactics stores nothing.
        set
        {
        }
    }

    /// <summary>
    /// オンライン対戦のログ
    /// 最後の10件を参照する
    /// </summary>
    public static string OnlineBattleLog
    {
        get
        {
            // Joins the ten slots ending at the current index, each followed by a comma; e.g. with
            // index 12 it reads slots 3 to 12. With fewer than ten records the range starts below
            // 1 (index 3 reads slots -6 to 3). Slots that were never written read as empty, so the
            // string begins with bare commas.
            string str = string.Empty;

            for (int index = OnlineBattleLogIndex - 9; index <= OnlineBattleLogIndex; index++)
            {
                str += OnlineBattleLogLoad(index) + ",";
            }
            return str;
        }
        set
        {
            // Increments the index before writing, so the first record goes to slot 1 and slot 0
            // stays empty. Each assignment appends a record, and older slots are kept rather than
            // overwritten.
            OnlineBattleLogIndex += 1;
            OnlineBattleLogRecord(OnlineBattleLogIndex, value);
        }
    }
    /// <summary>
    /// Set-only: the assigned value is ignored, and any assignment clears the log.
    /// </summary>
    public static string OnlineBattleLogDelete
    {
        set 
        {
            // Blanks slots 0 through the current index inclusive, then resets the index to 0 so
            // the next append lands in slot 1 again. The reset must come after the loop, because
            // the loop bound reads the index.
            for (int index = 0; index < OnlineBattleLogIndex + 1; index++)
            {
                OnlineBattleLogRecord(index, string.Empty);
            }
            OnlineBattleLogIndex = 0;
        }
    }
    static int OnlineBattleLogIndex
    {
        get
        {
            // Reads 0 before any record has been appended, since the first append raises it to 1.
            return PlayerPrefs.GetInt(OnlineBattleLogIndexSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(OnlineBattleLogIndexSave, value);
        }
    }
    static void OnlineBattleLogRecord(int slotNum, string value)
    {
        // The slot number is appended directly, so the negative slots the getter asks for map to
        // keys such as OnlineBattleLogSave-5. The setter never writes those keys.
        PlayerPrefs.SetString(OnlineBattleLogSave + slotNum, value);
    }
    static string OnlineBattleLogLoad(int slotNum)
    {
        return PlayerPrefs.GetString(OnlineBattleLogSave + slotNum, string.Empty);
    }

    /// <summary>
    /// 男女別のアイコン
    /// </summary>
    public static string OnlineIcon
    {
        get
        {
            // Only a sex type of exactly 1 selects the male icon; every other value, including 0,
            // reads and writes the female key. The two icons are stored under separate keys, so
            // switching type keeps each side's value.
            if (OnlineIconSexType == 1)
            {
                return OnlineIconMale;
            }
            return OnlineIconFemale;
        }
        set
        {
            if (OnlineIconSexType == 1)
            {
                OnlineIconMale = value;
            }
            else
            {
                OnlineIconFemale = value;
            }
        }
    }

    public static string OnlineInformation
    {
        get
        {
            return PlayerPrefs.GetString(OnlineInformationSave, string.Empty);
        }
        set
        {
            PlayerPrefs.SetString(OnlineInformationSave, value);
        }
    }
    /// <summary>
    /// サーバー所持のバージョン
    /// </summary>
    public static int OnlineServerVersion
    {
        get
        {
            return PlayerPrefs.GetInt(OnlineServerVersionSave, 1);
        }
        set
        {
            PlayerPrefs.SetInt(OnlineServerVersionSave, value);
        }
    }

    public static int OnlineMaintenance
    {
        get
        {
            return PlayerPrefs.GetInt(OnlineMaintenanceSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(OnlineMaintenanceSave, value);
        }
    }

    public static int OnlineWaintingLevel
    {
        get
        {
            return PlayerPrefs.GetInt(OnlineWaintingLevelSave, 8);
        }
        set
        {
            PlayerPrefs.SetInt(OnlineWaintingLevelSave, value);
        }
    }

    public static bool IsVip
    {
        get
        {
            // With VipDebug on, the stored flag alone decides the result and the end time is
            // ignored.
            if (SaveData.VipDebug)
            {
                return LocalVip == 1;
            }

            System.DateTime endTime = System.DateTime.MinValue;
            // Otherwise VIP requires the flag at 1, a VipEndTime that DateTime.TryParse accepts
            // under the current culture, and an end time not yet passed by local DateTime.Now. An
            // empty or unparsable end time gives false. For example, an end time of tomorrow gives
            // true, and an end time an hour ago gives false even with the flag set.
            return LocalVip == 1 && System.DateTime.TryParse(VipEndTime, out endTime) && endTime >= System.DateTime.Now;
        }
        set
        {
            // Writes only the flag, not VipEndTime. Outside debug, setting true still reads back
            // false until a future end time is stored.
            if (value)
            {
                LocalVip = 1;
            }
            else
            {
                LocalVip = 0;
            }
        }
    }
    public static int LocalVip
    {
        get
        {
            return PlayerPrefs.GetInt(LocalVipSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(LocalVipSave, value);
        }
    }

    public static bool VipDebug
    {
        // Read live from TitleManager.VipDebug on every call, so IsVip follows that value whenever
        // it changes.
        get { return TitleManager.VipDebug; }
    }

    public static bool IsAutoRenewing
    {
        get
        {
            // Any non-zero stored value counts as true, not only 1.
            if (LocalAutoRenewing == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        set
        {
            // Maps the bool to 1 or 0, the only values this setter writes.
            if (value)
            {
                LocalAutoRenewing = 1;
            }
            else
            {
                LocalAutoRenewing = 0;
            }
        }
    }
    static int LocalAutoRenewing
    {
        get
        {
            return PlayerPrefs.GetInt(LocalAutoRenewingSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(LocalAutoRenewingSave, value);
        }
    }
    /// <summary>
    /// 試合制限の残り
    /// </summary>
    public static int OnlineBattleLimitRest
    {
        // Defaults to 3, the same as OnlineBattleLimitMax, so a new player starts with the
        // remaining count equal to the maximum. Nothing here keeps the remaining count within the
        // maximum.
        get { return PlayerPrefs.GetInt(OnlineBattleLimitRestSave, 3); }
        set { PlayerPrefs.SetInt(OnlineBattleLimitRestSave, value); }
    }
    /// <summary>
    /// 試合制限の回数
    /// </summary>
    public static int OnlineBattleLimitMax
    {
        get { return PlayerPrefs.GetInt(OnlineBattleLimitMaxSave, 3); }
        set { PlayerPrefs.SetInt(OnlineBattleLimitMaxSave, value); }
    }
    /// <summary>
    /// 試合制限の回復時間
    /// </summary>
    public static string OnlineBattleLimitTime
    { 
        // Stored as text, so callers parse it themselves. A key that was never written reads as an
        // empty string.
        get{ return PlayerPrefs.GetString(OnlineBattleLimitTimeSave, string.Empty); } 
        set{ PlayerPrefs.SetString(OnlineBattleLimitTimeSave, value); } 
    }
    /// <summary>
    /// 月額課金申請（購入ボタン押下）時刻
    /// </summary>
    public static string VipMonthlyBonusTime
    {
        // Stored as text with an empty default. It has no link to VipStartTime or VipEndTime
        // inside this class.
        get { return PlayerPrefs.GetString(VipMonthlyBonusTimeSave, string.Empty); }
        set { PlayerPrefs.SetString(VipMonthlyBonusTimeSave, value); }
    }
    /// <summary>
    /// vip時間引き算の最初
    /// </summary>
    public static string VipStartTime
    { 
        // Stored as text with an empty default. IsVip does not read this value; only VipEndTime
        // affects IsVip.
        get{ return PlayerPrefs.GetString(VipStartTimeSave, string.Empty); } 
        set{ PlayerPrefs.SetString(VipStartTimeSave, value); } 
    }
    /// <summary>
    /// vip時間引き算の最後
    /// </summary>
    public static string VipEndTime
    { 
        // IsVip parses this with DateTime.TryParse, so the stored text must be in a form that
        // parses under the device's current culture, or VIP reads as false.
        get{ return PlayerPrefs.GetString(VipEndTimeSave, string.Empty); } 
        set{ PlayerPrefs.SetString(VipEndTimeSave, value); } 
    }
    /// <summary>
    /// Onlineのバナー
    /// </summary>
    public static int OnlineBannarActive
    {
        // Defaults to 1, so the banner flag reads as on until something writes 0.
        get { return PlayerPrefs.GetInt(OnlineBannarActiveSave, 1); }
        set { PlayerPrefs.SetInt(OnlineBannarActiveSave, value); }
    }
    /// <summary>
    /// オンラインゲームの誘導を使ったかどうか
    /// </summary>
    public static int OnlineInductionUsedFlg
    {
        get { return PlayerPrefs.GetInt(OnlineInductionUsedFlgSave, 0); }
        set { PlayerPrefs.SetInt(OnlineInductionUsedFlgSave, value); }
    }
    /// <summary>
    /// 新レビュー判定
    /// </summary>
    public static int NewAppRateJudge
    {
        get { return PlayerPrefs.GetInt(NewAppRateJudgeSave, 0); }
        set { PlayerPrefs.SetInt(NewAppRateJudgeSave, value); }
    }
    public static int ResultInterstitialPlayCount
    {
        get { return PlayerPrefs.GetInt(ResultInterstitialPlayCountSave, 0); }
        set { PlayerPrefs.SetInt(ResultInterstitialPlayCountSave, value); }
    }

    /// <summary>
    /// ログインボーナスの取得日
    /// </summary>
    public static string LoginBonusGetDate
    {
        get
        {
            // Stored as text with no default, so it reads as an empty string before the first
            // bonus is recorded.
            return PlayerPrefs.GetString(LoginBonusGetDateSave);
        }
        set
        {
            PlayerPrefs.SetString(LoginBonusGetDateSave, value);
        }
    }
    /// <summary>
    /// 連続ログイン日数
    /// </summary>
    public static int ContinuousLogin
    {
        get
        {
            // ContinuousLogin, TotalLogin, FirstLoginAction and ContinuousLoginSub are independent
            // ints that each read 0 when unset. Nothing here keeps TotalLogin at or above
            // ContinuousLogin, so callers update them together.
            return PlayerPrefs.GetInt(ContinuousLoginSave);
        }
        set
        {
            PlayerPrefs.SetInt(ContinuousLoginSave, value);
        }
    }
    /// <summary>
    /// 累計ログイン日数
    /// </summary>
    public static int TotalLogin
    {
        get
        {
            return PlayerPrefs.GetInt(TotalLoginSave);
        }
        set
        {
            PlayerPrefs.SetInt(TotalLoginSave, value);
        }
    }
    /// <summary>
    /// 初めてボタンを押した場合とそれ以外で処理を変えたい為
    /// </summary>
    public static int FirstLoginAction
    {
        get
        {
            return PlayerPrefs.GetInt(FirstLoginActionSave);
        }
        set
        {
            PlayerPrefs.SetInt(FirstLoginActionSave, value);
        }
    }
    /// <summary>
    /// 連続ログイン更新サブロジック判定
    /// </summary>
    public static int ContinuousLoginSub
    {
        get
        {
            return PlayerPrefs.GetInt(ContinuousLoginSubSave);
        }
        set
        {
            PlayerPrefs.SetInt(ContinuousLoginSubSave, value);
        }
    }

    /// <summary>
    /// アプリレビューフラグ
    /// </summary>
    public static int AppRateFlg
    {
        get
        {
            // AppRateFlg and AppRateCount call GetInt without a default, which also gives 0. The
            // key names are public constants, so other code can also reach them directly.
            return PlayerPrefs.GetInt(AppRateFlgSave);
        }
        set
        {
            PlayerPrefs.SetInt(AppRateFlgSave, value);
        }
    }

    /// <summary>
    /// アプリレビューカウンタ
    /// </summary>
    public static int AppRateCount
    {
        get
        {
            return PlayerPrefs.GetInt(AppRateCountSave);
        }
        set
        {
            PlayerPrefs.SetInt(AppRateCountSave, value);
        }
    }

    public static int FirstAppRateFlg
    {
        get
        {
            // These three review values default to 0 and are stored independently of AppRateFlg
            // and AppRateCount.
            return PlayerPrefs.GetInt(FirstAppRateFlgSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(FirstAppRateFlgSave, value);
        }
    }

    public static int SecondAppRateFlg
    {
        get
        {
            return PlayerPrefs.GetInt(SecondAppRateFlgSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(SecondAppRateFlgSave, value);
        }
    }

    public static int SecondAppRateCount
    {
        get
        {
            return PlayerPrefs.GetInt(SecondAppRateCountSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(SecondAppRateCountSave, value);
        }
    }

    public static int LanguageKey
    {
        // Defaults to -1 rather than 0, so callers can tell that no language has ever been stored.
        get { return PlayerPrefs.GetInt(LanguageKeySave, -1); }
        set { PlayerPrefs.SetInt(LanguageKeySave, value); }
    }
    public static int KomaLanguageKey
    {
        // Defaults to 0 and is kept apart from LanguageKey, so the piece language can differ from
        // the interface language.
        get { return PlayerPrefs.GetInt(KomaLanguageKeySave, 0); }
        set { PlayerPrefs.SetInt(KomaLanguageKeySave, value); }
    }

    /// <summary>
    /// 保存されてるステージクリア数取得
    /// keyStringにより難易度を取得している
    /// </summary>
    /// <returns>ステージクリア数</returns>
    public static int StageClear
    {
        get
        {
            // Reads the clear counter for the current difficulty through KeyString, so the result
            // depends on StageSelectManager.NowDifficulty at the moment of the call.
            return PlayerPrefs.GetInt(KeyString, 0);
        }
        set
        {
            // Only raises the stored count; a lower or equal value is ignored. For example, with 8
            // stored, assigning 5 leaves 8, while assigning 9 stores 9.
            int checkClearStage = StageClear;
            if (checkClearStage < value)
            {
                // The write is followed by PlayerPrefs.Save, so a new clear reaches disk at once.
                // No other setter in this class flushes; those rely on a later save.
                PlayerPrefs.SetInt(KeyString, value);
                // 即時書き込み
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// 難易度によって、セーブデータのキーを変更している
    /// </summary>
    public static string KeyString
    {
        get
        {
            // Starts at the Easy key, so any difficulty not listed in the switch shares the Easy
            // counter. These literals must match the ones StarSum reads.
            string keyString = "StageClear";

            switch (StageSelectManager.NowDifficulty)
            {
                case StageSelectManager.Difficulty.Easy:
                    keyString = "StageClear";
                    break;
                case StageSelectManager.Difficulty.Normal:
                    keyString = "StageClearNormal";
                    break;
                case StageSelectManager.Difficulty.Hard:
                    keyString = "StageClearHard";
                    break;
                case StageSelectManager.Difficulty.Master:
                    keyString = "StageClearMaster";
                    break;
                default:
                    break;
            }
            return keyString;
        }
    }

    /// <summary>
    /// ステージセレクト画面チュートリアル完了フラグ
    /// </summary>
    public static int StageSelectTutorial
    {
        get
        {
            // Reads 0 until the tutorial flag is written. The key constant is public, so other
            // code can also reach it directly.
            return PlayerPrefs.GetInt(StageSelectTutorialF, 0);
        }
        set
        {
            PlayerPrefs.SetInt(StageSelectTutorialF, value);
        }
    }

    //前回
    public static string LogDataNewOriginal
    {
        // LogDataNewOriginal and LogDataOriginal are two separate text slots with empty defaults.
        // Nothing here moves data from one to the other.
        get { return PlayerPrefs.GetString(LogDataNew, string.Empty); }
        set { PlayerPrefs.SetString(LogDataNew, value); }
    }
    public static string LogDataOriginal
    {
        get { return PlayerPrefs.GetString(LogData, string.Empty); }
        set { PlayerPrefs.SetString(LogData, value); }
    }
    public static int battleTypeOriginal
    {
        // The game-setup values below return 0 when unset, except where a getter names another
        // default.
        get { return PlayerPrefs.GetInt(battleType, 0); }
        set { PlayerPrefs.SetInt(battleType, value); }
    }
    public static int senteTypeOriginal
    {
        get { return PlayerPrefs.GetInt(senteType, 0); }
        set { PlayerPrefs.SetInt(senteType, value); }
    }
    public static int cpuLevelOriginal
    {
        get { return PlayerPrefs.GetInt(cpuLevel, 0); }
        set { PlayerPrefs.SetInt(cpuLevel, value); }
    }
    public static int firstPlayerGS
    {
        get { return PlayerPrefs.GetInt(firstPlayer, 0); }
        set { PlayerPrefs.SetInt(firstPlayer, value); }
    }
    public static int laterPlayerGS
    {
        // Defaults to 1 while firstPlayerGS defaults to 0, so the two player settings differ until
        // one is changed.
        get { return PlayerPrefs.GetInt(laterPlayer, 1); }
        set { PlayerPrefs.SetInt(laterPlayer, value); }
    }
    public static int hintAILevelGS
    {
        // The three AI levels each default to 1 and are stored under separate keys, so hint,
        // kentou and kaisetsu can hold different levels.
        get { return PlayerPrefs.GetInt(hintAILevel, 1); }
        set { PlayerPrefs.SetInt(hintAILevel, value); }
    }
    public static int kentouAILevelGS
    {
        get { return PlayerPrefs.GetInt(kentouAILevel, 1); }
        set { PlayerPrefs.SetInt(kentouAILevel, value); }
    }
    public static int kaisetsuAILevelGS
    {
        get { return PlayerPrefs.GetInt(kaisetsuAILevel, 1); }
        set { PlayerPrefs.SetInt(kaisetsuAILevel, value); }
    }
    public static int movesMarkGS
    {
        get { return PlayerPrefs.GetInt(movesMark, 1); }
        set { PlayerPrefs.SetInt(movesMark, value); }
    }
    public static int notSleepGS
    {
        get { return PlayerPrefs.GetInt(notSleep, 1); }
        set { PlayerPrefs.SetInt(notSleep, value); }
    }
    public static int outeLinePrintGS
    {
        get { return PlayerPrefs.GetInt(outeLinePrint, 1); }
        set { PlayerPrefs.SetInt(outeLinePrint, value); }
    }
    public static int goAbleMarkGS
    {
        // Defaults to 0, unlike the neighbouring display toggles, which default to 1.
        get { return PlayerPrefs.GetInt(goAbleMark, 0); }
        set { PlayerPrefs.SetInt(goAbleMark, value); }
    }
    public static int soundBGMGS
    {
        get { return PlayerPrefs.GetInt(soundBGM, 1); }
        set { PlayerPrefs.SetInt(soundBGM, value); }
    }
    public static int soundKomaGS
    {
        get { return PlayerPrefs.GetInt(soundKoma, 1); }
        set { PlayerPrefs.SetInt(soundKoma, value); }
    }
    public static int moveSpeedGS
    {
        // Defaults to 0. The value is stored as given, with no range check.
        get { return PlayerPrefs.GetInt(moveSpeed, 0); }
        set { PlayerPrefs.SetInt(moveSpeed, value); }
    }
    public static int situationGageGS
    {
        get { return PlayerPrefs.GetInt(situationGage, 1); }
        set { PlayerPrefs.SetInt(situationGage, value); }
    }

    /// <summary>
    /// 切断の回数
    /// </summary>
    public static int OnlineDisconnectCountAll
    {
        // A stored running total, separate from OnlineDisconnectCountNow, which recounts from the
        // recent log on each read.
        get { return PlayerPrefs.GetInt(OnlineDisconnectCountAllSave, 0); }
        set { PlayerPrefs.SetInt(OnlineDisconnectCountAllSave, value); }
    }
    public static int OnlineDisconnectCountNow
    {
        get
        {
            // Works only over the ten slots OnlineBattleLog returns, so the count covers that
            // window and not all games.
            string battleLog = SaveData.OnlineBattleLog;
            int countNow = 0;

            if (!string.IsNullOrEmpty(battleLog))
            {
                char key = ',';
                char key2 = '_';

                // Splitting on ',' gives the ten slot values plus one empty entry from the
                // trailing comma. Empty entries, from that comma or from unwritten slots, are
                // skipped.
                string[] battleRecords = battleLog.Split(key);
                for (int i = 0; i < battleRecords.Length; i++)
                {
                    if (string.IsNullOrEmpty(battleRecords[i]))
                    {
                        continue;
                    }
                    // Each record is read as fields joined by '_', and it is counted when its
                    // second field parses to 3. A non-empty record without '_' makes stone[1]
                    // throw IndexOutOfRangeException, and a non-numeric field makes int.Parse
                    // throw FormatException, so log records must keep this shape.
                    string[] stone = battleRecords[i].Split(key2);
                    int gameID = int.Parse(stone[0]);
                    int judgement = int.Parse(((object)stone[1]).ToString());
                    if (judgement == 3)
                    {
                        countNow++;
                    }
                }
            }

            return countNow;
        }
    }
    /// <summary>
    /// 切断のロック
    /// </summary>
    public static int OnlineDisconnectLock
    {
        // Defaults to 0. This flag and OnlineDisconnectUnLockDate are stored independently.
        get { return PlayerPrefs.GetInt(OnlineDisconnectLockSave, 0); }
        set { PlayerPrefs.SetInt(OnlineDisconnectLockSave, value); }
    }
    /// <summary>
    /// 切断のロック解除日
    /// </summary>
    public static string OnlineDisconnectUnLockDate
    {
        // Stored as text with an empty default, so callers parse it themselves.
        get { return PlayerPrefs.GetString(OnlineDisconnectUnLockDateSave, string.Empty); }
        set { PlayerPrefs.SetString(OnlineDisconnectUnLockDateSave, value); }
    }

    /// <summary>
    /// 引き継ぎ用
    /// ゲーム記録
    /// </summary>
    private const string TakeoverRecordGameSave = "TakeoverRecordGameSave";
    public static void TakeoverRecordGameRecord(int level, string value)
    {
        // The key is the prefix followed by the level number, e.g. level 2 becomes
        // TakeoverRecordGameSave2.
        PlayerPrefs.SetString(TakeoverRecordGameSave + level, value);
    }
    public static string TakeoverRecordGameLoad(int level)
    {
        return PlayerPrefs.GetString(TakeoverRecordGameSave + level, string.Empty);
    }

    /// <summary>
    /// 対局ログ
    /// </summary>
    private const string TaikyokuLogSave = "TaikyokuLogSave";
    public static void TaikyokuLogRecord(int i, string value)
    {
        // Indexed the same way, by the number appended to the prefix, with an empty string for
        // slots never written.
        PlayerPrefs.SetString(TaikyokuLogSave + i, value);
    }
    public static string TaikyokuLogLoad(int i)
    {
        return PlayerPrefs.GetString(TaikyokuLogSave + i, string.Empty);
    }

    /// <summary>
    /// 拡張前ユーザー棋譜を記録する
    /// </summary>
    /// <param name="stageNum">この棋譜のステージ数</param>
    /// <param name="value">棋譜</param>
    public static void OldUserKifuSaveRecord(int stageNum, string value)
    {
        // Uses a different prefix from UserKifuSave, so these slots never share keys with the
        // current kifu slots. The constant is declared below this method, which C# allows for
        // members.
        PlayerPrefs.SetString(OldUserKifuSave + stageNum, value);
    }
    /// <summary>
    /// 拡張前ユーザー棋譜を取得する
    /// </summary>
    /// <param name="stageNum">この棋譜のステージ数</param>
    /// <returns>棋譜</returns>
    public static string OldUserKifuSaveLoad(int stageNum)
    {
        return PlayerPrefs.GetString(OldUserKifuSave + stageNum, string.Empty);
    }
    private const string OldUserKifuSave = "OldUserKifuSave";
    public const string TitleAppRateCountSave = "TitleAppRateCountSave";
    public const string SetUpSelectionSave = "SetUpSelectionSave";
    public const string SetUpGameModeSave = "SetUpGameModeSave";
    public const string OnlineTotleCountSave = "OnlineTotleCountSave";
    /// <summary>
    /// 最長連勝数
    /// </summary>
    private const string OnlineBestWinConsectiveSave = "OnlineBestWinConsectiveSave";
    /// <summary>
    /// 最高棋力
    /// </summary>
    private const string OnlineBestRateSave = "OnlineBestRateSave";

    public static int TitleAppRateCount
    {
        // Defaults to 0. The key constant is public, so other code can also reach it directly.
        get { return PlayerPrefs.GetInt(TitleAppRateCountSave, 0); }
        set { PlayerPrefs.SetInt(TitleAppRateCountSave, value); }
    }
    public static int SetUpSelection
    {
        // Defaults to 1, while SetUpGameMode defaults to 0.
        get { return PlayerPrefs.GetInt(SetUpSelectionSave, 1); }
        set { PlayerPrefs.SetInt(SetUpSelectionSave, value); }
    }
    public static int SetUpGameMode
    {
        get { return PlayerPrefs.GetInt(SetUpGameModeSave, 0); }
        set { PlayerPrefs.SetInt(SetUpGameModeSave, value); }
    }
    public static int OnlineTotleCount
    {
        // A stored total kept apart from OnlineCountAll. Nothing in this class links the two.
        get { return PlayerPrefs.GetInt(OnlineTotleCountSave, 0); }
        set { PlayerPrefs.SetInt(OnlineTotleCountSave, value); }
    }
    /// <summary>
    /// 最長連勝数
    /// </summary>
    public static int OnlineBestWinConsective
    {
        // Defaults to 0. Raising it when the current streak exceeds it is left to callers.
        get { return PlayerPrefs.GetInt(OnlineBestWinConsectiveSave, 0); }
        set { PlayerPrefs.SetInt(OnlineBestWinConsectiveSave, value); }
    }
    /// <summary>
    /// 最高棋力
    /// </summary>
    public static int OnlineBestRate
    {
        // Defaults to 250, matching OnlineRate, so the best rating starts equal to the current
        // rating.
        get { return PlayerPrefs.GetInt(OnlineBestRateSave, 250); }
        set { PlayerPrefs.SetInt(OnlineBestRateSave, value); }
    }

    /// <summary>
    /// 飛車使用数
    /// </summary>
    private const string OnlineHishaSuziSave = "OnlineHishaSuziSave";
    public static void OnlineHishaSuziRecord(int type, int value)
    {
        // The key is the prefix plus the type number, e.g. type 4 becomes OnlineHishaSuziSave4.
        // Values are stored as given, so a caller increments a count by loading it, adding one and
        // recording the result.
        PlayerPrefs.SetInt(OnlineHishaSuziSave + type, value);
    }
    public static int OnlineHishaSuziLoad(int type)
    {
        return PlayerPrefs.GetInt(OnlineHishaSuziSave + type, 0);
    }

    /// <summary>
    /// オンラインで使用した駒の回数
    /// </summary>
    private const string OnlineKomaUseCountSave = "OnlineKomaUseCountSave";
    public static void OnlineKomaUseCountRecord(int type, int value)
    {
        // Keyed per type in the same way. The stored counts are not summed into
        // OnlineTotleKomaUseCount here.
        PlayerPrefs.SetInt(OnlineKomaUseCountSave + type, value);
    }
    public static int OnlineKomaUseCountLoad(int type)
    {
        return PlayerPrefs.GetInt(OnlineKomaUseCountSave + type, 0);
    }

    /// <summary>
    /// 合計の使用回数
    /// </summary>
    public const string OnlineTotleKomaUseCountSave = "OnlineTotleKomaUseCountSave";
    public static int OnlineTotleKomaUseCount
    {
        get
        {
            // A separate running total that callers must update alongside the per-type counts.
            return PlayerPrefs.GetInt(OnlineTotleKomaUseCountSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(OnlineTotleKomaUseCountSave, value);
        }
    }
    /// <summary>
    /// 連勝中の総手数
    /// </summary>
    public const string OnlineWinConsectiveTotleTeSave = "OnlineWinConsectiveTotleTeSave";
    public static int OnlineWinConsectiveTotleTe
    {
        get
        {
            // OnlineWinConsectiveTotleTe and OnlineTotleTe are separate totals. Nothing here
            // resets the streak total when OnlineWinConsective returns to 0.
            return PlayerPrefs.GetInt(OnlineWinConsectiveTotleTeSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(OnlineWinConsectiveTotleTeSave, value);
        }
    }
    /// <summary>
    /// オンラインの総手数
    /// </summary>
    public const string OnlineTotleTeSave = "OnlineTotleTeSave";
    public static int OnlineTotleTe
    {
        get
        {
            return PlayerPrefs.GetInt(OnlineTotleTeSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(OnlineTotleTeSave, value);
        }
    }
    /// <summary>
    /// 合計の考慮時間
    /// float
    /// </summary>
    public const string OnlineTotleThinkTimeSave = "OnlineTotleThinkTimeSave";
    public static float OnlineTotleThinkTime
    {
        get
        {
            // Stored as a float, so the key must always be read with GetFloat. Reading it with
            // GetInt would not return this value.
            return PlayerPrefs.GetFloat(OnlineTotleThinkTimeSave, 0.0f);
        }
        set
        {
            PlayerPrefs.SetFloat(OnlineTotleThinkTimeSave, value);
        }
    }
    /// <summary>
    /// 合計自分王手
    /// </summary>
    public const string OnlineTotleOuteSave = "OnlineTotleOuteSave";
    public static int OnlineTotleOute
    {
        get
        {
            // The own-side and enemy totals are separate keys that each default to 0.
            return PlayerPrefs.GetInt(OnlineTotleOuteSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(OnlineTotleOuteSave, value);
        }
    }
    /// <summary>
    /// 合計敵王手
    /// </summary>
    public const string OnlineTotleEnemyOuteSave = "OnlineTotleEnemyOuteSave";
    public static int OnlineTotleEnemyOute
    {
        get
        {
            return PlayerPrefs.GetInt(OnlineTotleEnemyOuteSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(OnlineTotleEnemyOuteSave, value);
        }
    }

    /// <summary>
    /// 男女
    /// </summary>
    private const string OnlineIconSexTypeSave = "OnlineIconSexTypeSave";
    public static int OnlineIconSexType
    {
        // Defaults to 1, so OnlineIcon uses the male key until a different type is stored.
        get { return PlayerPrefs.GetInt(OnlineIconSexTypeSave, 1); }
        set { PlayerPrefs.SetInt(OnlineIconSexTypeSave, value); }
    }
    private const string OnlineIconMaleSave = "OnlineIconMaleSave";
    public static string OnlineIconMale
    {
        // Each icon is text with an empty default, read and written through OnlineIcon according
        // to the sex type.
        get { return PlayerPrefs.GetString(OnlineIconMaleSave, string.Empty); }
        set { PlayerPrefs.SetString(OnlineIconMaleSave, value); }
    }
    private const string OnlineIconFemaleSave = "OnlineIconFemaleSave";
    public static string OnlineIconFemale
    {
        get { return PlayerPrefs.GetString(OnlineIconFemaleSave, string.Empty); }
        set { PlayerPrefs.SetString(OnlineIconFemaleSave, value); }
    }
    private const string OnlineIconBuySave = "OnlineIconBuySave";
    /// <summary>
    /// お着替え入手判定
    /// </summary>
    public static void OnlineIconBuyRecord(int category, int categoryID, int value)
    {
        // The '_' between category and ID keeps keys distinct: category 1 with ID 12 gives
        // OnlineIconBuySave1_12, while category 11 with ID 2 gives OnlineIconBuySave11_2. Without
        // the separator, both would become OnlineIconBuySave112.
        PlayerPrefs.SetInt(OnlineIconBuySave + category + "_" + categoryID, value);
    }
    public static int OnlineIconBuyLoad(int category, int categoryID)
    {
        // Returns 0 for any category and ID pair that was never recorded.
        return PlayerPrefs.GetInt(OnlineIconBuySave + category + "_" + categoryID, 0);
    }
    /// <summary>
    /// 戦型回数
    /// </summary>
    private const string SenkeiCountSave = "SenkeiCountSave";
    /// <summary>
    /// 戦型回数記録
    /// </summary>
    public static void SenkeiCountSaveRecord(int senkeiID, int value)
    {
        // The key is the prefix plus the ID, e.g. ID 7 becomes SenkeiCountSave7. SenkeiBest reads
        // these counts.
        PlayerPrefs.SetInt(SenkeiCountSave + senkeiID, value);
    }
    /// <summary>
    /// 戦型回数取得
    /// </summary>
    public static int SenkeiCountLoad(int senkeiID)
    {
        return PlayerPrefs.GetInt(SenkeiCountSave + senkeiID, 0);
    }

    /// <summary>
    /// 戦型勝利回数
    /// </summary>
    private const string SenkeiWinCountSave = "SenkeiWinCountSave";
    /// <summary>
    /// 戦型勝利回数記録
    /// </summary>
    public static void SenkeiWinCountSaveRecord(int senkeiID, int value)
    {
        // Win counts are kept under their own prefix, so recording a win does not change the play
        // count.
        PlayerPrefs.SetInt(SenkeiWinCountSave + senkeiID, value);
    }
    /// <summary>
    /// 戦型勝利回数取得
    /// </summary>
    public static int SenkeiWinCountLoad(int senkeiID)
    {
        return PlayerPrefs.GetInt(SenkeiWinCountSave + senkeiID, 0);
    }

    /// <summary>
    /// もっともよく使っている戦型を返す
    /// </summary>
    public static int SenkeiBest
    {
        get
        {
            // Scans a fresh SenkeiData's SenkeiDataString from index 1, skipping entry 0, and
            // parses each entry's second '_'-separated field as an ID. It keeps the ID with the
            // strictly highest count, so a tie goes to the earlier entry, and it returns 0 if
            // every count is 0. For example, counts 3, 5, 5 for IDs 2, 7, 9 give 7.
            int senkeiID = 0;
            int maxCount = 0;
            SenkeiData senkeiData = new SenkeiData();

            char key = '_';
            char key2 = ',';

            string strToParse = string.Empty;
            for (int i = 1; i < senkeiData.SenkeiDataString.Length; i++)
            {
                strToParse = senkeiData.SenkeiDataString[i];
                string[] me = strToParse.Split(key);
                string shortName = me[0];
                // An entry without a second field, or with a non-numeric one, makes this throw, so
                // every entry after the first must have the form name_number.
                int senkeiIDTemp = int.Parse(me[1]);

                if (SaveData.SenkeiCountLoad(senkeiIDTemp) > maxCount)
                {
                    maxCount = SaveData.SenkeiCountLoad(senkeiIDTemp);
                    senkeiID = senkeiIDTemp;
                }
            }
            return senkeiID;
        }
    }
    /// <summary>
    /// もっともよく使っている戦型
    /// </summary>
    private const string SenkeiIDBestSave = "SenkeiIDBestSave";
    public static int SenkeiIDBest
    {
        get
        {
            // A stored value, not recomputed from SenkeiBest. It changes only when assigned, and
            // OnlineTactics copies it on every read.
            return PlayerPrefs.GetInt(SenkeiIDBestSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(SenkeiIDBestSave, value);
        }
    }

    /// <summary>
    /// お試しvipを経験済みか
    /// </summary>
    private const string TrialVipUsedSave = "TrialVipUsedSave";
    public static int TrialVipUsed
    {
        get
        {
            // Defaults to 0 and is stored apart from the VIP flag and times.
            return PlayerPrefs.GetInt(TrialVipUsedSave, 0);
        }
        set
        {
            PlayerPrefs.SetInt(TrialVipUsedSave, value);
        }
    }

    private const string GenerateIdHistorySave = "GenerateIdHistorySave";
    public static string GenerateIdHistory
    {
        // Stored as one text value with an empty default. Any list structure inside it is up to
        // callers.
        get { return PlayerPrefs.GetString(GenerateIdHistorySave, string.Empty); }
        set { PlayerPrefs.SetString(GenerateIdHistorySave, value); }
    }

    private const string VipMonthlyBonusTimeChangedLastSave = "VipMonthlyBonusTimeChangedLastSave";

    /// <summary>
    /// 試合制限の最終お知らせからの差分（秒）
    /// </summary>
    public static int VipMonthlyBonusTimeChangedLast
    {
        // An int with a default of 0, stored independently of VipMonthlyBonusTime.
        get { return PlayerPrefs.GetInt(VipMonthlyBonusTimeChangedLastSave, 0); }
        set { PlayerPrefs.SetInt(VipMonthlyBonusTimeChangedLastSave, value); }
    }

    /// <summary>
    /// ユーザーイベントの報酬受取済みフラグ
    /// ユーザー毎に実績のご褒美の受取済みフラグを設定
    /// </summary>
    private const string UserEventRewardSave = "UserEventRewardSave";
    /// <summary>
    /// 実績の報酬受取有無の保存
    /// </summary>
    public static void UserEventRewardRecord(int event_id, int event_sub_id, int value)
    {
        // The key joins the prefix, event ID and sub-ID with '_', e.g. event 3 with sub-ID 10
        // becomes UserEventRewardSave_3_10, so different pairs never share a key.
        PlayerPrefs.SetInt(UserEventRewardSave + "_" + event_id + "_" + event_sub_id, value);
    }
    /// <summary>
    /// 実績の報酬受取有無の取り出し
    /// </summary>
    public static int UserEventRewardLoad(int event_id, int event_sub_id)
    {
        // Returns 0 for any event pair that has not been recorded.
        return PlayerPrefs.GetInt(UserEventRewardSave + "_" + event_id + "_" + event_sub_id, 0);
    }

    /// <summary>
    /// ユーザーイベントの説明済みフラグ
    /// ユーザー毎に実績の説明UIの表示/非表示フラグを設定
    /// </summary>
    private const string UserEventDescriptionShowSave = "UserEventDescriptionShowSave";
    /// <summary>
    /// 実績の説明済み有無の保存
    /// </summary>
    public static void UserEventDescriptionShowRecord(int event_id, int value)
    {
        // Keyed by event ID alone, e.g. event 3 becomes UserEventDescriptionShowSave_3, so the
        // flag is shared across that event's sub-IDs.
        PlayerPrefs.SetInt(UserEventDescriptionShowSave + "_" + event_id, value);
    }
    /// <summary>
    /// 実績の説明済み有無の読み込み
    /// </summary>
    public static int UserEventDescriptionShowLoad(int event_id)
    {
        return PlayerPrefs.GetInt(UserEventDescriptionShowSave + "_" + event_id, 0);
    }

    private const string DenshoSave = "DenshoSave";
    public static int Densho
    {
        // Defaults to 1 rather than 0 when never set.
        get { return PlayerPrefs.GetInt(DenshoSave, 1); }
        set { PlayerPrefs.SetInt(DenshoSave, value); }
    }

    private const string OnlineRankingMonthlyScoreSave = "OnlineRankingMonthlyScoreSave";
    /// <summary>
    /// 月間ランキング
    /// 
    /// 現在値
    /// </summary>
    public static int OnlineRankingMonthlyScore
    {
        // The monthly and daily scores are stored apart from their date strings. Nothing here
        // resets a score when its date changes.
        get { return PlayerPrefs.GetInt(OnlineRankingMonthlyScoreSave, 0); }
        set { PlayerPrefs.SetInt(OnlineRankingMonthlyScoreSave, value); }
    }

    private const string OnlineRankingDailyScoreSave = "OnlineRankingDailyScoreSave";
    /// <summary>
    /// 日間ランキング
    /// 
    /// 現在値
    /// </summary>
    public static int OnlineRankingDailyScore
    {
        get { return PlayerPrefs.GetInt(OnlineRankingDailyScoreSave, 0); }
        set { PlayerPrefs.SetInt(OnlineRankingDailyScoreSave, value); }
    }

    private const string OnlineRankingMonthlyDateTimeSave = "OnlineRankingMonthlyDateTimeSave";
    /// <summary>
    /// 月間ランキング記録日時途中
    /// </summary>
    public static string OnlineRankingMonthlyDateTime
    {
        // Stored as text with an empty default, so callers parse and compare it themselves.
        get { return PlayerPrefs.GetString(OnlineRankingMonthlyDateTimeSave, string.Empty); }
        set { PlayerPrefs.SetString(OnlineRankingMonthlyDateTimeSave, value); }
    }

    private const string OnlineRankingDailyDateTimeSave = "OnlineRankingDailyDateTimeSave";
    /// <summary>
    /// 日間ランキング記録日時途中
    /// </summary>
    public static string OnlineRankingDailyDateTime
    {
        get { return PlayerPrefs.GetString(OnlineRankingDailyDateTimeSave, string.Empty); }
        set { PlayerPrefs.SetString(OnlineRankingDailyDateTimeSave, value); }
    }

    private const string OnlinePlayIdCountSave = "OnlinePlayIdCountSave";
    /// <summary>
    /// AIになる為にソフトを終了して復帰した場合何回目のIdなのか
    /// </summary>
    public static int OnlinePlayIdCount
    {
        // Defaults to 0 and is stored as given.
        get { return PlayerPrefs.GetInt(OnlinePlayIdCountSave, 0); }
        set { PlayerPrefs.SetInt(OnlinePlayIdCountSave, value); }
    }

    private const string TagSaveCountSave = "TagSaveCountSave";
    /// <summary>
    /// タグ機能の発光ON/OFFのカウンターで、
    /// タグ機能を使える状態になった場合にこのセーブデータに１を設定する。
    /// </summary>
    public static int TagSaveCount
    {
        // Defaults to 0. Callers write 1 to it as described in the summary above.
        get { return PlayerPrefs.GetInt(TagSaveCountSave, 0); }
        set { PlayerPrefs.SetInt(TagSaveCountSave, value); }
    }

    private const string OnlineTagNewLogSave = "OnlineTagNewLogSave";
    public static string OnlineTagNewLog
    {
        // The new, liked and NG tag logs are three separate text values with empty defaults.
        get { return PlayerPrefs.GetString(OnlineTagNewLogSave, string.Empty);  }
        set { PlayerPrefs.SetString(OnlineTagNewLogSave, value); }
    }

    private const string OnlineTagLikeLogSave = "OnlineTagLikeLogSave";
    public static string OnlineTagLikeLog
    {
        get { return PlayerPrefs.GetString(OnlineTagLikeLogSave, string.Empty); }
        set { PlayerPrefs.SetString(OnlineTagLikeLogSave, value); }
    }

    private const string OnlineTagNGLogSave = "OnlineTagNGLogSave";
    public static string OnlineTagNGLog
    {
        get { return PlayerPrefs.GetString(OnlineTagNGLogSave, string.Empty); }
        set { PlayerPrefs.SetString(OnlineTagNGLogSave, value); }
    }

    /// <summary>
    /// 新レビュー直前のGenerateIdも保存する
    /// </summary>
    private const string OldSaveDataGenerateIdKeySave = "OldSaveDataGenerateIdKeySave";
    public static string OldSaveDataGenerateId
    {
        // Stored apart from OldGenerateId and GenerateIdHistory, so each holds its own copy of an
        // ID.
        get { return PlayerPrefs.GetString(OldSaveDataGenerateIdKeySave, string.Empty); }
        set { PlayerPrefs.SetString(OldSaveDataGenerateIdKeySave, value); }
    }

    /// <summary>
    /// プチVIP
    /// </summary>
    private const string IsPetitVipSave = "IsPetitVipSave";
    public static int IsPetitVip
    {
        // An int flag separate from LocalVip. IsVip does not read it.
        get { return PlayerPrefs.GetInt(IsPetitVipSave, 0); }
        set { PlayerPrefs.SetInt(IsPetitVipSave, value); }
    }
    private const string PetitVipRestTimeSave = "PetitVipRestTimeSave";
    public static float PetitVipRestTime
    {
        // Stored as a float with a default of 0, so the key must be read with GetFloat.
        get { return PlayerPrefs.GetFloat(PetitVipRestTimeSave, 0f); }
        set { PlayerPrefs.SetFloat(PetitVipRestTimeSave, value); }
    }

    private const string DailyTsumeSave = "DailyTsumeSave";
    public static void DailyTsumeRecord(string slotNum, string value)
    {
        // The slot is a string and is appended as-is, e.g. slot "A" becomes DailyTsumeSaveA.
        PlayerPrefs.SetString(DailyTsumeSave + slotNum, value);
    }
    public static string DailyTsumeLoad(string slotNum)
    {
        return PlayerPrefs.GetString(DailyTsumeSave + slotNum, string.Empty);
    }

    private const string DailyTsumeSettingSave = "DailyTsumeSettingSave";
    public static int DailyTsumeSetting
    {
        // Defaults to -1, which differs from any stored 0 or positive setting.
        get { return PlayerPrefs.GetInt(DailyTsumeSettingSave, -1); }
        set { PlayerPrefs.SetInt(DailyTsumeSettingSave, value); }
    }

    private const string TeaiSettingSave = "TeaiSettingSave";
    public static int TeaiSetting
    {
        // Defaults to 0 and is stored as given.
        get { return PlayerPrefs.GetInt(TeaiSettingSave, 0); }
        set { PlayerPrefs.SetInt(TeaiSettingSave, value); }
    }

    /// <summary>
    /// セーブデータバージョン
    /// </summary>
    public static int SaveDataVer = 1;
}
