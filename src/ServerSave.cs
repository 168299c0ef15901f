/*
 * Stores app settings in PlayerPrefs through static properties, each pairing a key constant with a
 * typed getter and setter. Getters read PlayerPrefs on every access and return a built-in default
 * until a value is written, so the defaults stand in whenever nothing is stored. A few properties
 * derive values: a float parsed from a string, a version-gated flag, and two setters that turn a
 * percentage into a random 0 or 1. The static fields near the end keep rate-dialog and
 * trial-membership text in memory only, so they return to their initializers on each launch.
 */
using UnityEngine;
using JALNEDOR;

public class ServerSave : MonoBehaviour {

    //基本設定1
    const string TitleRateDialogShowCountSave   = "TitleRateDialogShowCountSave";
    /// <summary>
    /// The key strings are the stored identity: renaming one leaves values saved under the old key
    /// unread. Public keys let other classes call PlayerPrefs with them directly.
    /// </summary>
    const string TitleRateDialogActiveSave      = "TitleRateDialogActiveSave";
    const string ServerVideoMattaOneGameSave    = "ServerVideoMattaOneGameSave";
    const string ServerVideoMattaOneDaySave     = "ServerVideoMattaOneDaySave";
    const string ServerVideoMattaDayLimitSave   = "ServerVideoMattaDayLimitSave";
    const string ServerDivineCoolTimeSave       = "ServerDivineCoolTimeSave";
    public const string NewAppRateActiveSave    = "NewAppRateActiveSave";
    public const string NewAppRateFlgSave       = "NewAppRateFlgSave";
    public const string NewAppRateCountSave     = "NewAppRateCountSave";
    public const string NewAppRateIntervalListSave = "NewAppRateIntervalListSave";
    const string ServerUrlButtonUse2Save        = "ServerUrlButtonUse2Save";
    const string ServerButtonTitleString2Save   = "ServerButtonTitleString2Save";
    const string ServerButtonTitleStringEN2Save = "ServerButtonTitleStringEN2Save";
    const string ServerButtonUrlString2Save     = "ServerButtonUrlString2Save";
    public const string FreeVipSave             = "FreeVipSave";

    /// <summary>
    /// Returns 3 while the key is absent; the setter writes any int as given, with no range check.
    /// </summary>
    public static int TitleRateDialogShowCount
    {
        get { return PlayerPrefs.GetInt(TitleRateDialogShowCountSave, 3); }
        set { PlayerPrefs.SetInt(TitleRateDialogShowCountSave, value); }
    }
    /// <summary>
    /// Returns 1 until a value is written.
    /// </summary>
    public static int TitleRateDialogActive
    {
        get { return PlayerPrefs.GetInt(TitleRateDialogActiveSave, 1); }
        set { PlayerPrefs.SetInt(TitleRateDialogActiveSave, value); }
    }
    /// <summary>
    /// This and the next two follow one pattern, with defaults 2, 10 and 10 when their keys are
    /// absent.
    /// </summary>
    public static int ServerVideoMattaOneGame
    {
        get { return PlayerPrefs.GetInt(ServerVideoMattaOneGameSave, 2); }
        set { PlayerPrefs.SetInt(ServerVideoMattaOneGameSave, value); }
    }
    public static int ServerVideoMattaOneDay
    {
        get { return PlayerPrefs.GetInt(ServerVideoMattaOneDaySave, 10); }
        set { PlayerPrefs.SetInt(ServerVideoMattaOneDaySave, value); }
    }
    public static int ServerVideoMattaDayLimit
    {
        get { return PlayerPrefs.GetInt(ServerVideoMattaDayLimitSave, 10); }
        set { PlayerPrefs.SetInt(ServerVideoMattaDayLimitSave, value); }
    }
    /// <summary>
    /// Returns 28800 while the key is absent.
    /// </summary>
    public static int ServerDivineCoolTime
    {
        get { return PlayerPrefs.GetInt(ServerDivineCoolTimeSave, 28800); }
        set { PlayerPrefs.SetInt(ServerDivineCoolTimeSave, value); }
    }
    /// <summary>
    /// The four NewAppRate keys are public, so other code can read or delete them by key; Active
    /// defaults to 1, Flg and Count to 0.
    /// </summary>
    public static int NewAppRateActive
    {
        get { return PlayerPrefs.GetInt(NewAppRateActiveSave, 1); }
        set { PlayerPrefs.SetInt(NewAppRateActiveSave, value); }
    }
    public static int NewAppRateFlg
    {
        get { return PlayerPrefs.GetInt(NewAppRateFlgSave, 0); }
        set { PlayerPrefs.SetInt(NewAppRateFlgSave, value); }
    }
    public static int NewAppRateCount
    {
        get { return PlayerPrefs.GetInt(NewAppRateCountSave, 0); }
        set { PlayerPrefs.SetInt(NewAppRateCountSave, value); }
    }
    /// <summary>
    /// Returns the raw string, default "2_4_6", without splitting or parsing it; turning it into
    /// numbers is left to whoever reads it.
    /// </summary>
    public static string NewAppRateIntervalList
    {
        get { return PlayerPrefs.GetString(NewAppRateIntervalListSave, "2_4_6"); }
        set { PlayerPrefs.SetString(NewAppRateIntervalListSave, value); }
    }
    /// <summary>
    /// Returns 0 until a value is written.
    /// </summary>
    public static int ServerUrlButtonUse2
    {
        get { return PlayerPrefs.GetInt(ServerUrlButtonUse2Save, 0); }
        set { PlayerPrefs.SetInt(ServerUrlButtonUse2Save, value); }
    }
    /// <summary>
    /// This and the next two strings return string.Empty until a value is written, so empty means
    /// nothing stored.
    /// </summary>
    public static string ServerButtonTitleString2
    {
        get { return PlayerPrefs.GetString(ServerButtonTitleString2Save, string.Empty); }
        set { PlayerPrefs.SetString(ServerButtonTitleString2Save, value); }
    }
    public static string ServerButtonTitleStringEN2
    {
        get { return PlayerPrefs.GetString(ServerButtonTitleStringEN2Save, string.Empty); }
        set { PlayerPrefs.SetString(ServerButtonTitleStringEN2Save, value); }
    }
    public static string ServerButtonUrlString2
    {
        get { return PlayerPrefs.GetString(ServerButtonUrlString2Save, string.Empty); }
        set { PlayerPrefs.SetString(ServerButtonUrlString2Save, value); }
    }
    /// <summary>
    /// Returns 0 while absent; its key is public for direct PlayerPrefs use elsewhere.
    /// </summary>
    public static int FreeVip
    {
        get { return PlayerPrefs.GetInt(FreeVipSave, 0); }
        set { PlayerPrefs.SetInt(FreeVipSave, value); }
    }

    //基本設定2
    public const string DoublePointSendSave     = "DoublePointSendSave";
    public const string DoublePointLimitSave    = "DoublePointLimitSave";
    public const string DoublePointTimeSave     = "DoublePointTimeSave";
    public const string DoubleHandtFixSave      = "DoubleHandtFixSave";
    public const string MatchingTimeOutTimeSave = "MatchingTimeOutTimeSave";
    public const string MatchingNewSystemSave   = "MatchingNewSystemSave";
    /// <summary>
    /// Keys from here down are private, so only the properties in this class read or write them.
    /// </summary>
    const string OnlineMatchingForceEscapeUseSave   = "OnlineMatchingForceEscapeUseSave";
    const string OnlineMatchingForceEscapeTimeSave  = "OnlineMatchingForceEscapeTimeSave";
    const string OnlineMatchingRevUseSave           = "OnlineMatchingRevUseSave";
    const string DenshoEnableTurnSave   = "DenshoEnableTurnSave";
    const string DenshoSituationUseSave = "DenshoSituationUseSave";
    const string RankingUseSettingSave  = "RankingUseSettingSave";
    const string RankingSendSettingSave = "RankingSendSettingSave";
    const string UserEventHistoryLogSave = "UserEventHistoryLogSave";
    const string TitleGameButtonTypeSave = "TitleGameButtonTypeSave";
    const string OnlineMatchingRateSelectUseSave        = "OnlineMatchingRateSelectUseSave";
    const string OnlineMatchingRateSelectDiffSave       = "OnlineMatchingRateSelectDiffSave";
    const string OnlineMatchingRateSelectLastUserSave   = "OnlineMatchingRateSelectLastUserSave";
    const string OnlineTagUseSave           = "OnlineTagUseSave";
    const string OnlineTagEnableVersionSave = "OnlineTagEnableVersionSave";
    const string OnlineTagLikeGetNumSave    = "OnlineTagLikeGetNumSave";
    const string PetitVipUseSave        = "PetitVipUseSave";
    const string PetitVipDayLimitSave   = "PetitVipDayLimitSave";
    const string PetitVipDayRestNumSave = "PetitVipDayRestNumSave";
    const string KobanUseOnlineDayLimitSave = "KobanUseOnlineDayLimitSave";
    const string KobanUseOnlineDayRestSave  = "KobanUseOnlineDayRestSave";
    const string KobanUseOnlinePriceSave    = "KobanUseOnlinePriceSave";
    const string MopubBannerUseSave = "MopubBannerUseSave";
    const string MopubInterstitialUseSave       = "MopubInterstitialUseSave";
    const string MopubInterstitialPercentSave   = "MopubInterstitialPercentSave";

    /// <summary>
    /// DoublePointSend and DoublePointLimit both return 0 while their keys are absent.
    /// </summary>
    public static int DoublePointSend
    {
        get { return PlayerPrefs.GetInt(DoublePointSendSave, 0); }
        set { PlayerPrefs.SetInt(DoublePointSendSave, value); }
    }
    public static int DoublePointLimit
    {
        get { return PlayerPrefs.GetInt(DoublePointLimitSave, 0); }
        set { PlayerPrefs.SetInt(DoublePointLimitSave, value); }
    }
    /// <summary>
    /// Kept as text rather than a float; GetDoublePointTime converts it for use.
    /// </summary>
    public static string DoublePointTime
    {
        get { return PlayerPrefs.GetString(DoublePointTimeSave, "0.1"); }
        set { PlayerPrefs.SetString(DoublePointTimeSave, value); }
    }
    /// <summary>
    /// Any string that float.Parse rejects yields 0.1, since the empty catch swallows every
    /// exception. float.Parse uses the invariant culture.
    /// </summary>
    public static float GetDoublePointTime
    {
        get
        {
            float time = 0.1f;
            try
            {
                // Example: a stored "0.25" yields 0.25f; the default "0.1" parses to 0.1f, the
                // same as the fallback.
                time = float.Parse(DoublePointTime, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch { }
            return time;
        }
    }
    /// <summary>
    /// Returns 1 until a value is written.
    /// </summary>
    public static int DoubleHandtFix
    {
        get { return PlayerPrefs.GetInt(DoubleHandtFixSave, 1); }
        set { PlayerPrefs.SetInt(DoubleHandtFixSave, value); }
    }
    /// <summary>
    /// Returns 20 while absent; this property fixes no unit.
    /// </summary>
    public static int MatchingTimeOutTime
    {
        get { return PlayerPrefs.GetInt(MatchingTimeOutTimeSave, 20); }
        set { PlayerPrefs.SetInt(MatchingTimeOutTimeSave, value); }
    }
    /// <summary>
    /// Returns 0 until a value is written.
    /// </summary>
    public static int MatchingNewSystem
    {
        get { return PlayerPrefs.GetInt(MatchingNewSystemSave, 0); }
        set { PlayerPrefs.SetInt(MatchingNewSystemSave, value); }
    }
    /// <summary>
    /// The force-escape and rev settings default to 1, 60 and 1 when their keys are absent.
    /// </summary>
    public static int OnlineMatchingForceEscapeUse
    {
        get { return PlayerPrefs.GetInt(OnlineMatchingForceEscapeUseSave, 1); }
        set { PlayerPrefs.SetInt(OnlineMatchingForceEscapeUseSave, value); }
    }
    public static int OnlineMatchingForceEscapeTime
    {
        get { return PlayerPrefs.GetInt(OnlineMatchingForceEscapeTimeSave, 60); }
        set { PlayerPrefs.SetInt(OnlineMatchingForceEscapeTimeSave, value); }
    }
    public static int OnlineMatchingRevUse
    {
        get { return PlayerPrefs.GetInt(OnlineMatchingRevUseSave, 1); }
        set { PlayerPrefs.SetInt(OnlineMatchingRevUseSave, value); }
    }
    /// <summary>
    /// Returns 9 while the key is absent.
    /// </summary>
    public static int DenshoEnableTurn
    {
        get { return PlayerPrefs.GetInt(DenshoEnableTurnSave, 9); }
        set { PlayerPrefs.SetInt(DenshoEnableTurnSave, value); }
    }
    public static int DenshoSituationUse
    {
        get { return PlayerPrefs.GetInt(DenshoSituationUseSave, 0); }
        set { PlayerPrefs.SetInt(DenshoSituationUseSave, value); }
    }
    /// <summary>
    /// Both ranking settings return 0 until written.
    /// </summary>
    public static int RankingUseSetting
    {
        get { return PlayerPrefs.GetInt(RankingUseSettingSave, 0); }
        set { PlayerPrefs.SetInt(RankingUseSettingSave, value); }
    }
    public static int RankingSendSetting
    {
        get { return PlayerPrefs.GetInt(RankingSendSettingSave, 0); }
        set { PlayerPrefs.SetInt(RankingSendSettingSave, value); }
    }
    /// <summary>
    /// This and TitleGameButtonType return 1 until written.
    /// </summary>
    public static int UserEventHistoryLog
    {
        get { return PlayerPrefs.GetInt(UserEventHistoryLogSave, 1); }
        set { PlayerPrefs.SetInt(UserEventHistoryLogSave, value); }
    }
    public static int TitleGameButtonType
    {
        get { return PlayerPrefs.GetInt(TitleGameButtonTypeSave, 1); }
        set { PlayerPrefs.SetInt(TitleGameButtonTypeSave, value); }
    }
    /// <summary>
    /// Rate-select defaults when absent: use 1, diff 600, last-user 1.
    /// </summary>
    public static int OnlineMatchingRateSelectUse
    {
        get { return PlayerPrefs.GetInt(OnlineMatchingRateSelectUseSave, 1); }
        set { PlayerPrefs.SetInt(OnlineMatchingRateSelectUseSave, value); }
    }
    public static int OnlineMatchingRateSelectDiff
    {
        get { return PlayerPrefs.GetInt(OnlineMatchingRateSelectDiffSave, 600); }
        set { PlayerPrefs.SetInt(OnlineMatchingRateSelectDiffSave, value); }
    }
    public static int OnlineMatchingRateSelectLastUser
    {
        get { return PlayerPrefs.GetInt(OnlineMatchingRateSelectLastUserSave, 1); }
        set { PlayerPrefs.SetInt(OnlineMatchingRateSelectLastUserSave, value); }
    }
    /// <summary>
    /// Plain static field, not persisted: it starts empty on every launch and holds only what code
    /// assigns during the session.
    /// </summary>
    public static string OnlineMatchingRateSelectLastUserId = string.Empty;
    
    /// <summary>
    /// True only when OnlineTagUse is 1 and CompareVersion of the running Application.version
    /// against OnlineTagEnableVersion is not negative; with OnlineTagUse at any other value the
    /// versions are never compared.
    /// </summary>
    public static bool IsOnlineTagUse
    {
        get
        {
            bool isActive = false;
            if (OnlineTagUse == 1)
            {
                if(JALNEDOR.ApplicationExtensions.CompareVersion(Application.version, OnlineTagEnableVersion) >= 0) isActive = true;
            }
            return isActive;
        }
    }
    public static int OnlineTagUse
    {
        get { return PlayerPrefs.GetInt(OnlineTagUseSave, 1); }
        set { PlayerPrefs.SetInt(OnlineTagUseSave, value); }
    }
    /// <summary>
    /// Returns "5.1.17" while absent; IsOnlineTagUse compares it against Application.version.
    /// </summary>
    public static string OnlineTagEnableVersion
    {
        get { return PlayerPrefs.GetString(OnlineTagEnableVersionSave, "5.1.17"); }
        set { PlayerPrefs.SetString(OnlineTagEnableVersionSave, value); }
    }
    /// <summary>
    /// Returns 1 until a value is written.
    /// </summary>
    public static int OnlineTagLikeGetNum
    {
        get { return PlayerPrefs.GetInt(OnlineTagLikeGetNumSave, 1); }
        set { PlayerPrefs.SetInt(OnlineTagLikeGetNumSave, value); }
    }
    /// <summary>
    /// The three PetitVip settings all return 0 until written.
    /// </summary>
    public static int PetitVipUse
    {
        get { return PlayerPrefs.GetInt(PetitVipUseSave, 0); }
        set { PlayerPrefs.SetInt(PetitVipUseSave, value); }
    }
    public static int PetitVipDayLimit
    {
        get { return PlayerPrefs.GetInt(PetitVipDayLimitSave, 0); }
        set { PlayerPrefs.SetInt(PetitVipDayLimitSave, value); }
    }
    public static int PetitVipDayRestNum
    {
        get { return PlayerPrefs.GetInt(PetitVipDayRestNumSave, 0); }
        set { PlayerPrefs.SetInt(PetitVipDayRestNumSave, value); }
    }

    /// <summary>
    /// KobanUseOnline settings default when absent to limit 0, rest 0 and price 5.
    /// </summary>
    public static int KobanUseOnlineDayLimit
    {
        get { return PlayerPrefs.GetInt(KobanUseOnlineDayLimitSave, 0); }
        set { PlayerPrefs.SetInt(KobanUseOnlineDayLimitSave, value); }
    }
    public static int KobanUseOnlineDayRest
    {
        get { return PlayerPrefs.GetInt(KobanUseOnlineDayRestSave, 0); }
        set { PlayerPrefs.SetInt(KobanUseOnlineDayRestSave, value); }
    }
    public static int KobanUseOnlinePrice
    {
        get { return PlayerPrefs.GetInt(KobanUseOnlinePriceSave, 5); }
        set { PlayerPrefs.SetInt(KobanUseOnlinePriceSave, value); }
    }

    /// <summary>
    /// The getter returns the stored roll result, 0 or 1, not the percentage that was assigned.
    /// </summary>
    public static int MopubBannerUse
    {
        get { return PlayerPrefs.GetInt(MopubBannerUseSave, 0); }
        // The setter takes a percentage and stores a roll instead: Random.Range(0, 100) returns 0
        // to 99, so value 30 stores 1 with a 30% chance, 0 never stores 1, and 100 or more always
        // does.
        set { PlayerPrefs.SetInt(MopubBannerUseSave, UnityEngine.Random.Range(0, 100) < value ? 1 : 0); }
    }
    public static int MopubInterstitialUse
    {
        get { return PlayerPrefs.GetInt(MopubInterstitialUseSave, 0); }
        // Same roll as the banner setter; every assignment rerolls, so writing the same percentage
        // twice can change the stored result.
        set { PlayerPrefs.SetInt(MopubInterstitialUseSave, UnityEngine.Random.Range(0, 100) < value ? 1 : 0); }
    }
    /// <summary>
    /// True only when the stored banner roll is 1; this and the next property read the rolls rather
    /// than any percentage.
    /// </summary>
    public static bool IsMopubBanner
    {
        get
        {
            bool isBool = false;
            if (MopubBannerUse == 1) isBool = true;
            return isBool;
        }
    }
    /// <summary>
    /// True only when the stored interstitial roll is 1.
    /// </summary>
    public static bool IsMopubInterstitial
    {
        get
        {
            bool isBool = false;
            if (MopubInterstitialUse == 1) isBool = true;
            return isBool;
        }
    }
    /// <summary>
    /// A separate percentage, default 30 while absent; it is stored as given with no roll, unlike
    /// the two setters above.
    /// </summary>
    public static int MopubInterstitialPercent
    {
        get { return PlayerPrefs.GetInt(MopubInterstitialPercentSave, 30); }
        set { PlayerPrefs.SetInt(MopubInterstitialPercentSave, value); }
    }

    //レイティングダイアログの表示制御２



    public static int RateDialogShowCount = 3;
    /// <summary>
    /// In-memory fields from here down reset to these initializers on each launch;
    /// RateDialogShowCount and RateDialogInterval start at 3 and are separate from the persisted
    /// TitleRateDialogShowCount.
    /// </summary>
    public static int RateDialogInterval = 3;

    /// <summary>
    /// Title, message and button text come in JP and US pairs across three sets, with no suffix, 2
    /// and 4; each starts empty until code assigns it.
    /// </summary>
    public static string RateDialogTitleJP = string.Empty;
    public static string RateDialogTitleUS = string.Empty;

    public static string RateDialogMessageJP = string.Empty;
    public static string RateDialogMessageUS = string.Empty;

    public static string RateDialogRateButtonJP = string.Empty;
    public static string RateDialogRateButtonUS = string.Empty;

    public static string RateDialogTitleJP2 = string.Empty;
    public static string RateDialogTitleUS2 = string.Empty;

    public static string RateDialogMessageJP2 = string.Empty;
    public static string RateDialogMessageUS2 = string.Empty;

    public static string RateDialogRateButtonJP2 = string.Empty;
    public static string RateDialogRateButtonUS2 = string.Empty;

    public static string RateDialogTitleJP4 = string.Empty;
    public static string RateDialogTitleUS4 = string.Empty;

    public static string RateDialogMessageJP4 = string.Empty;
    public static string RateDialogMessageUS4 = string.Empty;

    public static string RateDialogRateButtonJP4 = string.Empty;
    public static string RateDialogRateButtonUS4 = string.Empty;

    //プレミアム会員お試し制御
    public static string FreeVipTitleJP = "お試し会員";
    /// <summary>
    /// Trial membership text comes in JP, US and CN variants of title, message and attention; all
    /// are public static, so any code may replace them at runtime.
    /// </summary>
    public static string FreeVipTitleUS = "Trial member";
    public static string FreeVipTitleCN = "试用会员";
    /// <summary>
    /// Line breaks are embedded as \n inside the strings, so a display that drops them runs the
    /// lines together.
    /// </summary>
    public static string FreeVipMessageJP = "プレミアム会員にまだ、ご加入されていない方が\nお試しいただけるキャンペーンです！\n\n通常500円/月（税別）かかる\nプレミアム会員向けのコンテンツが\n7日間無料で試しいただけます。\n\nもっとオンライン対戦を楽しみたい！\nもっと快適に将棋を指したい！\nという方におすすめです。";
    public static string FreeVipMessageUS = "Those who have not joined the premium member yet\nIt's a campaign you can try!\n\nIt usually costs 500 yen / month (excluding tax)\nContent intended for premium members\nYou can try it free for 7 days.\n\nI want to enjoy more online matches!\nI want to point shogi more comfortably!\nRecommended for those who like it.";
    public static string FreeVipMessageCN = "那些还没有加入优质会员的人\n这是一个你可以尝试的活动！\n\n一般每月500日元（不含税）\n内容旨在为高级会员\n你可以免费试用7天。\n\n我想享受更多的在线比赛！\n我想要更舒服地指点将棋！\n推荐给那些喜欢的人。";
    public static string FreeVipAttentionJP = "※本キャンペーンは7日間の無料期間の後、\n自動的に有料期間に更新され、その期間から\n1ヶ月毎のご利用につき、500円+税の課金対象となります。";
    public static string FreeVipAttentionUS = "After 7 days free period,\nIt is automatically updated to pay period, and from that period\nFor every month's usage, it will be charged.";
    public static string FreeVipAttentionCN = "7天免费期后，\n自动更新以支付期限，并从那段期间\n对于每个月的使用量，它将被收取。";
}
