/*
 * Drives the game's meta features through TestApp and checks saved and displayed state with Print.
 * Each test begins with TestApp.Start, which gives a fresh data folder, restores the game's static
 * fields and seeds Random with 1, so random draws repeat from run to run. TestApp.Restart quits
 * and starts again on the same folder, which is how a test checks what survives a relaunch. Tests
 * that need server data start their own seeded server with TestApp.Seeded and stop it in a finally
 * block. Some of them then call TestApp.Server() to point the game back at the shared server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Shogi.Tests
{
    /// <summary>The meta layer: avatars and their shops, currencies, login bonus, gifts, offers, notifications, sound.</summary>
    public class MetaTests
    {
        /// <summary>
        /// Compares the expected text with what TestApp.Print formats for the path, so every value
        /// is checked as a string, such as "True" or "95".
        /// </summary>
        static void Is(string expected, string path) { Assert.Equal(expected, TestApp.Print(path)); }

        [Fact]
        public void DressUpIsKeptPerSex()
        {
            // A new temporary data folder, so no avatar is saved yet and the default sex is the
            // one whose catalogue holds items 115 and 244.
            TestApp.Start();
            // Catalogue items 115 and 244 are the free male hair 20 and body 6.
            TestApp.Run("scene AvatarChange", "frames 1", "call AvatarManager.avatarCatalogItemList[115].ButtonTap()",
                "call AvatarManager.CatalogTabChangeButton(3)", "call AvatarManager.avatarCatalogItemList[244].ButtonTap()");
            // Confirms that item 244 is the body part; its sprite name carries its own index, 5,
            // not the body number 6.
            Is("bodySpriteList5", "AvatarManager.avatarCatalogItemList[244].avatarParts1.sprite.name");
            // Quitting and starting on the same folder shows that both taps were written to saved
            // data, not only kept in memory.
            TestApp.Restart();
            TestApp.Run("scene AvatarChange", "frames 1");
            // Hair 20 and body 6 are read back from the saved avatar after the relaunch.
            Is("20", "AvatarManager.nowAvatarData.hair");
            Is("6", "AvatarManager.nowAvatarData.body");
            // Switching to sex 2 loads that sex's own outfit, which still has hair 1, and hides
            // the other sex's catalogue items such as 115.
            TestApp.Run("call AvatarManager.AvatarSexTypeChangeButton(2)");
            Is("1", "AvatarManager.nowAvatarData.hair");
            Is("False", "AvatarManager.avatarCatalogItemList[115].gameObject.activeSelf");
            TestApp.Run("call AvatarManager.AvatarSexTypeChangeButton(1)");
            // Switching back restores hair 20 and body 6, so each sex keeps a separate outfit
            // rather than sharing one.
            Is("20_2_6_6_0_0_1_1_1_", "SaveData.OnlineIcon");
        }

        [Fact]
        public void RandomAvatarsAreSavedInTheFormTheyAreReadIn()
        {
            TestApp.Start();
            TestApp.Run("scene AvatarChange", "frames 1");
            var heads = new SortedSet<int>();
            // Because Start seeds Random with 1, these 60 draws are the same on every run, and
            // they are enough to hit all twelve heads.
            for (int i = 0; i < 60; i++)
            {
                TestApp.Run("call AvatarManager.AvatarRandomChangeButton()");
                // Each random avatar is read back from the saved string, which tests the write and
                // the read together.
                AvatarData ad = AvatarManager.AvatarLoad(SaveData.OnlineIcon, 1);
                heads.Add(ad.head);
                foreach (AvatarCategory c in new[] { AvatarCategory.Hair, AvatarCategory.Face, AvatarCategory.Head, AvatarCategory.Body, AvatarCategory.Cushion })
                {
                    // Index 0 would mean an empty slot, and a random avatar must fill each of
                    // these five categories.
                    Assert.NotEqual(0, ad.GetAvatarFullIndex(c));
                }
            }
            // The set of heads drawn must be exactly 1 to 12, with none missing and none outside
            // that range.
            Assert.Equal(new SortedSet<int>(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }), heads);
            // A part tapped after a random avatar changes that part alone.
            AvatarData random = AvatarManager.AvatarLoad(SaveData.OnlineIcon, 1);
            // Catalogue item 1 is tapped on top of the last random avatar.
            TestApp.Run("call AvatarCatalogItem[1].ButtonTap()");
            AvatarData tapped = AvatarManager.AvatarLoad(SaveData.OnlineIcon, 1);
            // Face, body and cushion are compared before and after the tap, so a part left over
            // from the random avatar must not be reset.
            Assert.Equal(new[] { random.face, random.body, random.cushion }, new[] { tapped.face, tapped.body, tapped.cushion });
            // My page keeps the same nine slots.
            var mine = new AvatarData(5, 4, 3, 7, 2, 9, 6, 8, 10);
            // My page writes the avatar through its own save method, and AvatarManager must read
            // all nine slots back in the same order.
            MyPageManager.AvatarDataSave(mine);
            AvatarData back = AvatarManager.AvatarLoad(SaveData.OnlineIcon, 1);
            Assert.Equal(new[] { 5, 4, 3, 7, 2, 9, 6, 8, 10 }, new[] { back.hair, back.face, back.head, back.body, back.accessory1, back.accessory2, back.decoration, back.food, back.cushion });
        }

        [Fact]
        public void ShopSellsPartsAndDiscountedSetsFor小判()
        {
            TestApp.Start();
            // Starts with 100 小判 so that both purchases below can be paid for.
            TestApp.Run("scene AvatarShop", "frames 1", "set SaveData.Diamond 100",
                // Item 228 is the head 2 of the Milady set (5 小判).
                "call AvatarShopManager.CatalogTabChangeButton(2)", "call AvatarShopManager.avatarCatalogItemList[228].ButtonTap()");
            Is("5小判", "AvatarShopManager.buyAvatarPriceOneText");
            TestApp.Run("call AvatarShopManager.OneBuyButton()");
            // 100 − 5 = 95 after the single part.
            Is("95", "SaveData.Diamond");
            // The purchase is recorded as owned under category 3, index 2.
            Is("1", "SaveData.OnlineIconBuyLoad(3, 2)");
            // An owned part is hidden from the shop's catalogue.
            Is("False", "AvatarShopManager.avatarCatalogItemList[228].gameObject.activeSelf");
            // The set's other five parts cost 64, 30% off and cut down: 44.
            TestApp.Run("call AvatarShopManager.avatarShopSetSaleItemList[0].BuyButton()");
            // The shop prices the set without the head that is already owned.
            Is("44小判", "AvatarShopManager.buyAvatarPriceSetText");
            Is("30%OFF", "AvatarShopManager.offParcentText");
            TestApp.Run("call AvatarShopManager.SetBuyButton()", "call AvatarShopManager.BuyChangeButton()");
            // 95 − 44 = 51 after the set.
            Is("51", "SaveData.Diamond");
            // The guard over the set's buy button shows once the whole set is owned.
            Is("True", "AvatarShopManager.avatarShopSetSaleItemList[0].buyButtonGuard.activeSelf");
            // Buying the set also switches the saved sex to 2.
            Is("2", "SaveData.OnlineIconSexType");
            Is("166_1_2_71_2_0_25_31_1_", "SaveData.OnlineIcon");
            // Too few 小判: the 小判 shop opens and nothing is bought.
            TestApp.Run("set SaveData.Diamond 10", "call AvatarShopManager.avatarShopSetSaleItemList[1].BuyButton()", "call AvatarShopManager.SetBuyButton()");
            Is("True", "PurchaseShopManager.gameObject.activeSelf");
            Is("10", "SaveData.Diamond");
            // Nothing is charged and no part of the second set is recorded as owned.
            Is("0", "SaveData.OnlineIconBuyLoad(4, 70)");
        }

        [Fact]
        public void FittingRoomChargesTheTriedPartsOnLeaving()
        {
            TestApp.Start();
            // Female hair 21 (5 小判) and body 10 (15 小判), not owned, tried on.
            TestApp.Run("set SaveData.OnlineIconSexType 2", "scene AvatarTry", "frames 1", "call AvatarTryManager.avatarCatalogItemList[2].ButtonTap()",
                "call AvatarTryManager.CatalogTabChangeButton(3)", "call AvatarTryManager.avatarCatalogItemList[248].ButtonTap()",
                "set SaveData.Diamond 19", "call AvatarTryManager.TryLeaveCheck()");
            Is("True", "AvatarTryLeaveManager.gameObject.activeSelf");
            Is("20小判", "AvatarTryLeaveManager.priceText");
            // Leaving has only opened the dialog, so the avatar is still unsaved, which is the
            // empty string.
            Is("", "SaveData.OnlineIcon");
            // With 19 of the 20 小判 needed, Yes opens the 小判 shop instead of buying.
            TestApp.Run("call AvatarTryLeaveManager.TryLeaveYes()");
            Is("True", "PurchaseShopManager.gameObject.activeSelf");
            // Hair 21 is still unowned after the refused payment.
            Is("0", "SaveData.OnlineIconBuyLoad(0, 21)");
            // 25 − 20 = 5: this time both parts are charged together.
            TestApp.Run("set SaveData.Diamond 25", "call AvatarTryLeaveManager.TryLeaveYes()");
            Is("5", "SaveData.Diamond");
            Is("1", "SaveData.OnlineIconBuyLoad(4, 10)");
            // The tried-on hair and body become the saved avatar only after payment.
            Is("21_1_1_10_0_0_1_1_1_", "SaveData.OnlineIcon");
            Is("True", "AvatarTryManager.buyResultDialog.activeSelf");
        }

        [Fact]
        public void Buying小判AnswersUnpaidAndLeavesItUnchanged()
        {
            TestApp.Start();
            // 3 小判 is too few for the set, so SetBuyButton opens the 小判 shop; the frame lets it
            // appear before its button is tapped.
            TestApp.Run("scene AvatarShop", "frames 1", "set SaveData.Diamond 3", "call AvatarShopManager.avatarShopSetSaleItemList[0].BuyButton()",
                "call AvatarShopManager.SetBuyButton()", "frames 1", "call PurchaseShopManager.purchaseShopButtonList[5].PurchaseButton()");
            // The store answers on a later frame, so a second tap finds no purchase under way.
            Is("False", "PurchaseShopManager.failure.activeSelf");
            // On the next frame the store's unpaid answer arrives and the failure panel is shown.
            TestApp.Run("frames 1");
            Is("True", "PurchaseShopManager.failure.activeSelf");
            // The panel is hidden before the second tap, so its reappearance below comes from the
            // new purchase alone.
            TestApp.Run("call PurchaseShopManager.failure.SetActive(false)", "call PurchaseShopManager.purchaseShopButtonList[0].PurchaseButton()");
            Is("False", "PurchaseShopManager.failure.activeSelf");
            TestApp.Run("frames 1");
            Is("True", "PurchaseShopManager.failure.activeSelf");
            Is("False", "PurchaseShopManager.success.activeSelf");
            // No failed purchase changes the 小判 count.
            Is("3", "SaveData.Diamond");
        }

        [Fact]
        public void PremiumGatesRefuseANonMember()
        {
            TestApp.Start();
            var dialog = UnityEngine.Object.FindObjectOfType<PremiumOnlyDialog>();
            int done = 0;
            // Counts how often the gate's first event fires, which happens only when the gate lets
            // the player through.
            dialog.unityEvent[0].AddListener(() => done++);
            // The member flag alone, without a paid period, is no membership.
            TestApp.Run("set SaveData.LocalVip 1", "call PremiumOnlyDialog.Chack(0)");
            // Chack shows the premium-only dialog instead of passing.
            Is("True", "PremiumOnlyDialog.obj.activeSelf");
            TestApp.Run("call PremiumOnlyDialog.ChackCustom(0)");
            // ChackCustom fired nothing for a member flag without a paid period.
            Assert.Equal(0, done);
            // A petit member passes only the gates that let petit members in.
            TestApp.Run("set SaveData.IsPetitVip 1", "call PremiumOnlyDialog.Chack(0)", "call PremiumOnlyDialog.ChackCustom(0)");
            // Of the two gate calls made by a petit member, the event fires for one.
            Assert.Equal(1, done);
            // The dialog shown earlier is closed at this point.
            Is("False", "PremiumOnlyDialog.obj.activeSelf");
        }

        [Fact]
        public void 銅貨AreExchangedFiveFor1小判And電将AreBought()
        {
            TestApp.Start();
            // 12 銅貨 make 2 小判 at five each, using 10 and leaving 2.
            TestApp.Run("set SaveData.Sakin 12", "scene AvatarShop", "frames 1", "call SakinExchangeManager.Exchange()");
            Is("2", "SaveData.Sakin");
            Is("2", "SaveData.Diamond");
            // 2 銅貨 are under five, so a second exchange gives nothing.
            TestApp.Run("call SakinExchangeManager.Exchange()");
            Is("2", "SaveData.Diamond");
            // Button 1 costs 40 小判 for 10 電将: 44 − 40 = 4.
            TestApp.Run("set SaveData.Diamond 44", "call DenshoShopManager.purchaseShopButtonList[1].PurchaseButton()", "call DenshoShopManager.ConfirmButton()");
            Is("10", "SaveData.Densho");
            Is("4", "SaveData.Diamond");
            Is("True", "DenshoShopManager.success.activeSelf");
            // Button 0 can't be paid with 4 小判, so no 電将 is added and the 小判 shop opens.
            TestApp.Run("call DenshoShopManager.purchaseShopButtonList[0].PurchaseButton()", "call DenshoShopManager.ConfirmButton()");
            Is("10", "SaveData.Densho");
            Is("True", "PurchaseShopManager.gameObject.activeSelf");
            // After 60 frames the 小判 label must show the saved 4.
            TestApp.Run("frames 60");
            Is("4", "DiamondTextSet.uILabel");
        }

        [Fact]
        public void LoginBonusIsGivenOnceADayInAWeeklyRound()
        {
            TestApp.Start();
            // LoginTimer.NowDateTime is the day the bonus is given for; the frame lets the dialog
            // appear.
            TestApp.Run("call LoginBonusManager.BonusLogin(LoginTimer.NowDateTime)", "frames 1");
            Is("True", "LoginBonusManager.LoginBonusDialog.activeSelf");
            Is("銅貨を1個ゲットしました！", "LoginBonusManager.coinGetText");
            // A relaunch on the same day must neither show the dialog nor give the bonus again.
            TestApp.Restart();
            TestApp.Run("call LoginBonusManager.BonusLogin(LoginTimer.NowDateTime)", "frames 1");
            Is("False", "LoginBonusManager.LoginBonusDialog.activeSelf");
            Is("1", "SaveData.Sakin");
            // Days 2 to 8: 銅貨 1, 小判 1, 銅貨 1, 銅貨 1, 小判 1, 小判 3, then the round starts again.
            for (int day = 1; day < 8; day++) TestApp.Run("call LoginBonusManager.BonusLogin(LoginTimer.NowDateTime.AddDays(" + day + "))", "frames 1");
            Is("5", "SaveData.Sakin");
            Is("5", "SaveData.Diamond");
            Is("連続ログイン日数 8日目", "LoginBonusManager.continuousText");
            // A missed day starts the count and the round again.
            TestApp.Run("call LoginBonusManager.BonusLogin(LoginTimer.NowDateTime.AddDays(9))", "frames 1");
            Is("連続ログイン日数 1日目", "LoginBonusManager.continuousText");
            // The new round opens with 銅貨 again: 5 + 1 = 6.
            Is("6", "SaveData.Sakin");
        }

        [Fact]
        public void AGiftIsReceivedOnce()
        {
            string dir = TestApp.Start();
            // Seeds three presents. The one with an empty generate_id and the one for "gift-user"
            // should be listed; the one for "someone" should not.
            GameServer.Server server = TestApp.Seeded("{\"present\": [" +
                "{\"id\": 1, \"generate_id\": \"\", \"itemId\": 1, \"count\": 30, \"description\": \"お詫び\", \"start\": \"2020-01-01 00:00:00\"}," +
                "{\"id\": 2, \"generate_id\": \"gift-user\", \"itemId\": 3, \"count\": 2, \"description\": \"髪型\", \"start\": \"2020-01-01 00:00:00\"}," +
                "{\"id\": 3, \"generate_id\": \"someone\", \"itemId\": 2, \"count\": 9, \"description\": \"-\", \"start\": \"2020-01-01 00:00:00\"}]}", out _);
            try
            {
                // The two frames let the title's server requests be answered.
                TestApp.Run("set MainManager.User.GenerateId \"gift-user\"", "scene Title", "frames 2");
                // Two presents are listed, so the one for "someone" is left out.
                Is("2", "GiftWinodw.indexList.Count");
                Is("True", "GiftWinodw.newLabel.activeSelf");
                // Taps the first present twice. The 小判 total below is 30, not 60, so the second
                // tap gives nothing.
                TestApp.Run("call GiftWinodw.indexList[0].GetButton()", "call GiftWinodw.indexList[0].GetButton()", "call GiftWinodw.indexList[1].GetButton()", "frames 1");
                Is("30", "SaveData.Diamond");
                // The second present is recorded as an owned avatar part.
                Is("1", "SaveData.OnlineIconBuyLoad(0, 2)");
                Is("False", "GiftWinodw.newLabel.activeSelf");
                TestApp.Run("call GiftWinodw.GetHistory()", "frames 1");
                Is("2", "GiftWinodw.indexHistoryList.Count");
                // After a relaunch the received presents are no longer listed, and the 小判 are
                // neither lost nor given again.
                TestApp.Restart();
                TestApp.Run("frames 2");
                Is("0", "GiftWinodw.indexList.Count");
                Is("30", "SaveData.Diamond");
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void TheIncentiveOfferIsGivenOnce()
        {
            TestApp.Start();
            // The offer gives incentiveVolume 5 of type 2 and opens the listed url when the player
            // answers Yes.
            GameServer.Server server = TestApp.Seeded("{\"incentive\": [{\"id\": 4, \"title\": \"お願い\", \"message\": \"小判5枚\", \"textOk\": \"はい\", \"textNg\": \"いいえ\", " +
                "\"incentiveType\": 2, \"incentiveVolume\": 5, \"url\": \"market://details?id=shogi\"}]}", out _);
            try
            {
                // The title's first request is answered before the offer is looked at again.
                TestApp.Run("frames 2", "set IncentiveManager2.Shown false", "scene Title", "frames 2");
                Is("True", "IncentiveManager2.incentiveDialog.activeSelf");
                Is("小判5枚", "IncentiveManager2.messageText");
                // Yes gives the 5 小判 and opens the offer's url.
                TestApp.Run("call IncentiveManager2.Yes()");
                Is("5", "SaveData.Diamond");
                Assert.Contains("market://details?id=shogi", Application.OpenedUrls);
                // After a relaunch the same offer id is not shown again, even with the Shown flag
                // cleared.
                TestApp.Restart();
                TestApp.Run("frames 2", "set IncentiveManager2.Shown false", "scene Title", "frames 2");
                Is("False", "IncentiveManager2.incentiveDialog.activeSelf");
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void RemindersAreScheduledOnPauseAndClearedOnResume()
        {
            TestApp.Start();
            // Pausing schedules the return reminder: 432000 s = 5 × 86400, five days.
            TestApp.Run("call Runtime.Pause(true)");
            Is("{1: 百鍛将棋: 将棋を指してみませんか？ (in 432000 s)}", "JALNEDOR.LocalNotification.Scheduled");
            TestApp.Run("call Runtime.Pause(false)");
            // Resuming clears all scheduled reminders.
            Is("{}", "JALNEDOR.LocalNotification.Scheduled");
            // A fortune drawn just now: its reminder comes first, after the cool time.
            TestApp.Run("set SaveData.DivineTime LoginTimer.NowDateTime.ToString()", "set SaveData.NoticeReturn 0", "call Runtime.Pause(true)");
            // The regex accepts 287xx or 288xx seconds, so seconds passing during the run don't
            // fail the test.
            Assert.Matches(@"^\{1: 百鍛将棋: おみくじが引けるよ！運勢を確かめよう！ \(in 28[78]\d\d s\)\}$", TestApp.Print("JALNEDOR.LocalNotification.Scheduled"));
        }

        [Fact]
        public void RateDialogsCountAndKeepTheServerText()
        {
            TestApp.Start();
            // The title's dialog comes on the third start, counted once a start.
            for (int start = 1; start <= 3; start++)
            {
                // The flag is cleared as a new start would clear it, and RateCheck is called
                // twice, yet the count rises by one only.
                TestApp.Run("set RateDialogTitle.TitleRateShownFlg false", "call RateDialogTitle.RateCheck()", "call RateDialogTitle.RateCheck()");
                Is(start.ToString(), "SaveData.TitleAppRateCount");
                // The dialog is shown on the third start alone.
                Is(start == 3 ? "True" : "False", "RateDialogTitle.rateDialog.activeSelf");
                // The third start is not restarted, so its dialog can be checked.
                if (start < 3) TestApp.Restart();
            }
            // The win-count dialog keeps the server's message in English.
            var dialog = new GameObject("RateDialog2").AddComponent<RateDialog2>();
            Player.SceneBuilder.Fill(dialog, new List<Component>(), 0);
            ServerSave.RateDialogMessageUS2 = "Rate us!";
            // ServerSave values are set directly instead of coming from a server.
            ServerSave.NewAppRateCount = 1;
            Language.NowLanguage = Language.LANGUAGE.English;
            try
            {
                // Initialize returns true when the dialog is to be shown.
                Assert.True(dialog.Initialize(true, true));
                Assert.Equal("Rate us!", TestApp.Print("RateDialog2.messageText"));
                Assert.Equal("Congratulations 2 wins !!", TestApp.Print("RateDialog2.message2Text"));
                // A trailing separator in the server's interval list matches no win.
                ServerSave.NewAppRateIntervalList = "2_4_";
                // With "2_4_" as the interval list, Initialize returns false.
                Assert.False(dialog.Initialize(true, true));
            }
            finally { Language.NowLanguage = Language.LANGUAGE.Japanese; }
        }

        [Fact]
        public void TheRateDialogsCommentIsSentOnceAndAnEmptyOneIsRefused()
        {
            TestApp.Start();
            // The returned file is the seeded server's data file, read below to see what was
            // posted.
            GameServer.Server server = TestApp.Seeded("{}", out string file);
            try
            {
                // The second tap is made with an empty input field, and dialog2 stays open, so an
                // empty comment is not sent.
                TestApp.Run("frames 2", "scene NormalGame", "frames 2", "call GameController.secondRateDialog.Dialognegative1()",
                    "call GameController.secondRateDialog.DialogPositive2()");
                Is("True", "GameController.secondRateDialog.dialog2.activeSelf");
                // A real comment is sent; the frames let the post finish.
                TestApp.Run("set GameController.secondRateDialog.inputField.text \"駒が見にくい\"", "call GameController.secondRateDialog.DialogPositive2()", "frames 2");
                Is("False", "GameController.secondRateDialog.dialog2.activeSelf");
                // Assert.Single fails if the comment was posted twice or not at all.
                Newtonsoft.Json.Linq.JToken sent = Assert.Single(Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(file))["feedback"]);
                Assert.Equal("駒が見にくい", (string)sent["comment"]);
            }
            finally { server.Stop(); TestApp.Server(); }
        }

        [Fact]
        public void ATipFromTheServersListIsShown()
        {
            // The server is seeded before Start. Start restores the static fields but skips the
            // Url type, so the game stays pointed at this server.
            GameServer.Server server = TestApp.Seeded("{\"tips\": [{\"id\": 40, \"active\": 1, \"target\": 0, \"title\": \"定跡\", \"message\": \"定跡を覚えよう\", \"time_count\": \"8\"}]}", out _);
            try
            {
                TestApp.Start();
                TestApp.Run("frames 2", "scene Title", "frames 2");
                // The tip's message comes from the seeded list, so the title shows the server's
                // text.
                Is("定跡を覚えよう", "TipsManager.messageText");
            }
            finally { server.Stop(); TestApp.Server(); }
        }

        [Fact]
        public void SoundSwitchedOffStaysOff()
        {
            TestApp.Start();
            TestApp.Run("frames 1");
            Is("True", "SoundManager.audioSource.isPlaying");
            // Turns both the setting flags and the sound manager off for background music and
            // sound effects.
            TestApp.Run("set ShogiSingleton.instance.gameSetting.soundBGM false", "call SoundManager.instance.SettingChengeBGM(false)",
                "set ShogiSingleton.instance.gameSetting.soundKoma false", "call SoundManager.instance.SettingChengeSE(false)");
            Is("False", "SoundManager.audioSource.isPlaying");
            // After the relaunch the saved settings must keep the sound off.
            TestApp.Restart();
            TestApp.Run("scene AvatarChange", "frames 1", "call SoundManager.instance.CallSE(1)");
            Is("False", "SoundManager.audioSource.isPlaying");
            // Null means CallSE played no one-shot clip.
            Is("null", "SoundManager.audioSource.lastOneShot");
        }

        [Fact]
        public void ShopTextsFollowTheLanguage()
        {
            TestApp.Start();
            // Key 1 gives English, set through Language.SetLanguage before the shop scene loads.
            TestApp.Run("set SaveData.LanguageKey 1", "call Language.SetLanguage()", "scene AvatarShop", "frames 1",
                "call AvatarShopManager.avatarCatalogItemList[1].ButtonTap()", "call AvatarShopManager.avatarShopSetSaleItemList[0].BuyButton()");
            Is("Hair_2", "AvatarShopManager.buyAvatarNameOneText");
            Is("5 Gold", "AvatarShopManager.buyAvatarPriceOneText");
            Is("Milady Set", "AvatarShopManager.buyAvatarNameSetText");
            // The scene is loaded again so that its texts are built in the new language.
            TestApp.Run("set SaveData.LanguageKey 2", "call Language.SetLanguage()", "scene AvatarShop", "frames 1",
                "call AvatarShopManager.avatarShopSetSaleItemList[0].BuyButton()", "frames 2");
            Is("小姐套装", "AvatarShopManager.buyAvatarNameSetText");
            // The price still reads in 小判 here. With no part of the set bought on this device, it
            // is 48, not the 44 seen once the head was owned.
            Is("48小判", "AvatarShopManager.buyAvatarPriceSetText");
        }
    }
}
