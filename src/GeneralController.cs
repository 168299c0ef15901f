/*
 * Fetches the server's general settings list and copies each entry into static fields on other
 * classes (ServerSave, SaveData, and several dialogs and managers) that the rest of the game reads
 * later. GeneralGet sends the request with a success callback and a failure callback. Start calls
 * it once when this component starts, and because it is static it can also be called from
 * elsewhere. On success, the server timestamp first drives the login bonus and title login, and
 * then each settings row is dispatched by its id. On failure, only the title login runs, using the
 * device clock.
 */
using System;
using UnityEngine;

public class GeneralController : MonoBehaviour
{
    public static bool ShowFlg = false;
    /// <summary>
    /// Static, so once id 28 has been applied it stays true for the rest of the process, and later
    /// fetches leave the ad settings untouched.
    /// </summary>
    public static bool AdInitedFlg = false;

    private void Start()
    {
        GeneralGet();
    }

    public static void GeneralGet()
    {
        // Captured by the success lambda and local to each GeneralGet call, so it only stops the
        // login handling from repeating within callbacks of the same request; a new call starts
        // again at false.
        bool login = false;

        JALNEDOR.General si = new JALNEDOR.General();
        si.GetGeneralList(
            // 成功時
            (JALNEDOR.GeneralJson json) =>
            {
                // A missing response or timestamp ends the whole callback, so neither the login
                // handling nor any setting is applied.
                if (json == null)
                {
                    Debug.LogError("jsonが空");
                    return;
                }
                if (string.IsNullOrEmpty(json.serverDateTime))
                {
                    Debug.LogError("json.serverDateTimeが空");
                    return;
                }

                //ログインボーナス
                if (!login)
                {
                    login = true;
                    // DateTime.Parse throws FormatException on a string it cannot read as a date,
                    // which would end this callback before any setting is applied.
                    DateTime server = DateTime.Parse(json.serverDateTime);

                    // A timestamp that parses to DateTime's default value skips both login calls.
                    if (server != default(DateTime))
                    {
                        LoginBonusManager.BonusLogin(server);
                        TitleManager.TitleLogin(server);
                    }
                }

                //設定がなければ終了
                if (json.generalList == null || json.generalList.Count == 0)
                {
                    // An empty or missing list still leaves the login step above in effect, since
                    // it has already run; only the settings and the success log are skipped.
                    return;
                }

                // Rows are applied in list order, so if two rows share an id the later one wins.
                // Ids with no case below are ignored.
                for (int i = 0; i < json.generalList.Count; i++)
                {
                    JALNEDOR.GeneralDto obj = json.generalList[i];

                    // Each row is a generic record (string1–4, int1–4) whose meaning depends on
                    // its id; each case maps those slots onto named fields.
                    switch (obj.id)
                    {
                        case 1:
                            // Id 1 passes three strings and two ints straight to
                            // MarketInduction.DataSet.
                            MarketInduction.DataSet(obj.string1, obj.string2, obj.string3, obj.int1, obj.int2);
                            break;
                        case 2:
                            // Ids 2, 4 and 9 fill separate sets of rate-dialog fields (no suffix,
                            // 2 and 4), so each dialog variant is configured independently.
                            ServerSave.RateDialogShowCount = obj.int1;
                            ServerSave.RateDialogTitleJP = obj.string1;
                            ServerSave.RateDialogMessageJP = obj.string2;
                            ServerSave.RateDialogRateButtonJP = obj.string3;
                            break;
                        case 3:
                            SecondRateDialog.ServerSecondRateUseFlg = obj.int1;
                            SecondRateDialog.ServerSecondRateCountMax = obj.int2;
                            SecondRateDialog.secondRateMeesageString = obj.string1;
                            SecondRateDialog.secondRateButtonYString = obj.string2;
                            SecondRateDialog.secondRateButtonNoString = obj.string3;
                            break;
                        case 4:
                            ServerSave.NewAppRateActive = obj.int1;
                            ServerSave.RateDialogTitleJP2 = obj.string1;
                            ServerSave.RateDialogMessageJP2 = obj.string2;
                            ServerSave.RateDialogRateButtonJP2 = obj.string3;
                            ServerSave.NewAppRateIntervalList = obj.string4;
                            break;
                        case 5:
                            ServerSave.ServerVideoMattaOneGame = obj.int1;
                            // The per-day count is reset only when the server's day limit differs
                            // from the stored one. Example: stored limit 3, server sends 5, so
                            // ServerVideoMattaOneDay becomes 5 and the limit 5; a later fetch that
                            // sends 5 again leaves the day count as it is.
                            if (ServerSave.ServerVideoMattaDayLimit != obj.int2)
                            {
                                ServerSave.ServerVideoMattaOneDay = obj.int2;
                            }
                            ServerSave.ServerVideoMattaDayLimit = obj.int2;
                            // Read by LocalNotificationController as the fortune cool-down in
                            // seconds.
                            ServerSave.ServerDivineCoolTime = obj.int3;
                            break;
                        case 6:
                            // Id 6 writes to SaveData rather than ServerSave.
                            SaveData.PriceHint = obj.int1;
                            SaveData.HintOnePlay = obj.int2;
                            SaveData.SaleHint = obj.int3;
                            break;
                        case 7:
                            ServerSave.ServerUrlButtonUse2 = obj.int1;
                            ServerSave.ServerButtonTitleString2 = obj.string1;
                            // Slots are not in order here: string3 is the English title and
                            // string2 the URL.
                            ServerSave.ServerButtonTitleStringEN2 = obj.string3;
                            ServerSave.ServerButtonUrlString2 = obj.string2;
                            break;
                        case 8:
                            SaveData.OnlineServerVersion = obj.int1;
                            SaveData.OnlineMaintenance = obj.int2;
                            //もし制限数に増減があれば、自動変更して制限回数表示もする
                            if (SaveData.OnlineBattleLimitMax != obj.int3)
                            {
                                // Example: stored max 5 with 2 left, server sends 8, so the rest
                                // becomes 8 and the max 8. If the server then sends 5 again, the
                                // limit changes and the rest is refilled to 5; an unchanged value
                                // keeps the current rest.
                                SaveData.OnlineBattleLimitRest = obj.int3;
                            }
                            SaveData.OnlineBattleLimitMax = obj.int3;
                            SaveData.OnlineBannarActive = obj.int4;
                            // Only Japanese, English and Chinese pick a message; any other
                            // language keeps whatever MaintenanceManager.MessageString already
                            // held. The same applies to ids 20 and 21.
                            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
                            {
                                MaintenanceManager.MessageString = obj.string1;
                            }
                            else if (Language.NowLanguage == Language.LANGUAGE.English)
                            {
                                MaintenanceManager.MessageString = obj.string2;
                            }
                            else if (Language.NowLanguage == Language.LANGUAGE.Chinese)
                            {
                                MaintenanceManager.MessageString = obj.string3;
                            }
                            break;
                        case 9:
                            ServerSave.TitleRateDialogShowCount = obj.int1;
                            ServerSave.TitleRateDialogActive = obj.int2;
                            ServerSave.RateDialogTitleJP4 = obj.string1;
                            ServerSave.RateDialogMessageJP4 = obj.string2;
                            ServerSave.RateDialogRateButtonJP4 = obj.string3;
                            break;
                        case 10:
                            SaveData.SetUpSelection = obj.int1;
                            break;
                        case 11:
                            // Id 11 is applied only when string1 is non-empty. All three array
                            // slots and the accepted flag are then set together, while an empty
                            // string1 leaves earlier values in place.
                            if (!string.IsNullOrEmpty(obj.string1))
                            {
                                MyPageManager.AgreementStringArray[0] = obj.string1;
                                MyPageManager.AgreementStringArray[1] = obj.string2;
                                MyPageManager.AgreementStringArray[2] = obj.string3;
                                MyPageManager.AgreementReceptedFlg = true;
                            }
                            break;
                        case 12:
                            // Ids 12–14 spread the free-VIP title, message and attention texts
                            // over three rows, each holding Japanese, US and Chinese text in
                            // string1–3.
                            ServerSave.FreeVip = obj.int1;
                            ServerSave.FreeVipTitleJP = obj.string1;
                            ServerSave.FreeVipTitleUS = obj.string2;
                            ServerSave.FreeVipTitleCN = obj.string3;
                            break;
                        case 13:
                            ServerSave.FreeVipMessageJP = obj.string1;
                            ServerSave.FreeVipMessageUS = obj.string2;
                            ServerSave.FreeVipMessageCN = obj.string3;
                            break;
                        case 14:
                            ServerSave.FreeVipAttentionJP = obj.string1;
                            ServerSave.FreeVipAttentionUS = obj.string2;
                            ServerSave.FreeVipAttentionCN = obj.string3;
                            break;
                        case 15:
                            ServerSave.DoublePointSend = obj.int1;
                            ServerSave.DoublePointLimit = obj.int2;
                            ServerSave.DoubleHandtFix = obj.int3;
                            ServerSave.DoublePointTime = obj.string1;
                            break;
                        case 16:
                            ServerSave.MatchingTimeOutTime = obj.int1;
                            ServerSave.MatchingNewSystem = obj.int2;
                            break;
                        case 17:
                            // Id 17 reads int2 to int4; int1 is not read.
                            ServerSave.OnlineMatchingForceEscapeUse = obj.int2;
                            ServerSave.OnlineMatchingForceEscapeTime = obj.int3;
                            ServerSave.OnlineMatchingRevUse = obj.int4;
                            break;
                        case 18:
                            ServerSave.DenshoEnableTurn = obj.int1;
                            ServerSave.DenshoSituationUse = obj.int2;
                            break;
                        case 19:
                            ServerSave.RankingUseSetting = obj.int1; //ランキング機能の事
                            ServerSave.RankingSendSetting = obj.int2; //インサートの事
                            break;
                        case 20:
                            // Only int1 == 1 opens the notice; any other value, 0 or 2 alike, sets
                            // it closed.
                            NoticeManager.IsOpen = obj.int1 == 1;
                            NoticeManager.NoticeNumber = obj.int2;
                            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
                            {
                                NoticeManager.MessageString = obj.string1;
                            }

                            else if (Language.NowLanguage == Language.LANGUAGE.English)
                            {
                                NoticeManager.MessageString = obj.string2;
                            }

                            else if (Language.NowLanguage == Language.LANGUAGE.Chinese)
                            {
                                NoticeManager.MessageString = obj.string3;
                            }
                            break;
                        case 21:
                            UpdateContentsDialog.IsOpen = obj.int1 == 1;
                            // string1 carries the version here, so the localized messages are
                            // shifted to string2–4.
                            UpdateContentsDialog.VerString = obj.string1;
                            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
                            {
                                UpdateContentsDialog.MessageString = obj.string2;
                            }

                            else if (Language.NowLanguage == Language.LANGUAGE.English)
                            {
                                UpdateContentsDialog.MessageString = obj.string3;
                            }

                            else if (Language.NowLanguage == Language.LANGUAGE.Chinese)
                            {
                                UpdateContentsDialog.MessageString = obj.string4;
                            }
                            break;
                        case 22:
                            ServerSave.UserEventHistoryLog = obj.int1;
                            break;
                        case 23:
                            ServerSave.TitleGameButtonType = obj.int1;
                            break;
                        case 24:
                            ServerSave.OnlineMatchingRateSelectUse = obj.int1;
                            ServerSave.OnlineMatchingRateSelectDiff = obj.int2;
                            ServerSave.OnlineMatchingRateSelectLastUser = obj.int3;
                            break;
                        case 25:
                            ServerSave.OnlineTagUse = obj.int1;
                            ServerSave.OnlineTagLikeGetNum = obj.int2;
                            ServerSave.OnlineTagEnableVersion = obj.string1;
                            break;
                        case 26:
                            ServerSave.PetitVipUse = obj.int1;
                            //日付が違った時は回復させる。
                            if (ServerSave.PetitVipDayLimit != obj.int2)
                            {
                                // The new limit is already stored when PetitVipManager.Repair is
                                // called; the assignment after this block writes the same value
                                // again.
                                ServerSave.PetitVipDayLimit = obj.int2;

                                PetitVipManager.Repair(); //修復する
                            }
                            ServerSave.PetitVipDayLimit = obj.int2;
                            break;
                        case 27:
                            //日付が違った時は回復させる。
                            if (ServerSave.KobanUseOnlineDayLimit != obj.int1)
                            {
                                // Same rule as id 5: the rest is refilled to the new limit only
                                // when the limit changes. For example, 3 to 4 sets the rest to 4,
                                // while an unchanged 3 keeps the current rest.
                                ServerSave.KobanUseOnlineDayRest = obj.int1;
                            }
                            ServerSave.KobanUseOnlineDayLimit = obj.int1;
                            ServerSave.KobanUseOnlinePrice = obj.int2;
                            break;
                        case 28:
                            //一度取得したら変更できない
                            if (!AdInitedFlg)
                            {
                                // After AdInitedFlg turns true, ad settings in later responses
                                // during this process are ignored.
                                ServerSave.MopubBannerUse = obj.int1;
                                ServerSave.MopubInterstitialUse = obj.int2;
                                ServerSave.MopubInterstitialPercent = obj.int3;
                                AdInitedFlg = true;
                            }
                            break;
                    }
                }
                // Reached only when the list was non-empty and no exception occurred.
                Debug.Log("【サーバーチェック】成功");
            },
            // 失敗時
            () =>
            {
                // Without a server timestamp the title login falls back to DateTime.Now and
                // LoginBonusManager.BonusLogin is not called. No settings change, so earlier
                // values stay.
                TitleManager.TitleLogin(DateTime.Now);
                Debug.Log("<color=yellow>【サーバーチェック】失敗</color>");
            }
        );
    }
}
