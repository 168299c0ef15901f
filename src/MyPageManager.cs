/*
 * Drives the profile screen. Start fills the labels, play history and avatar from SaveData, then
 * sets the VIP frame, a second enlarged avatar, the free-VIP badge and the online-limit text. The
 * purchase and restore flows run through callbacks. Each callback writes membership data to
 * SaveData and PlayerPrefs, then reruns VipInitialize, FreeVipJudge and OnlineBattleTimeInitialize
 * to refresh the screen. The static flags VipSolicitation and AgreementReceptedFlg are read here
 * and may be set elsewhere, and avatar choices are saved as an underscore-separated string in
 * SaveData.OnlineIcon.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using JALNEDOR;
using CF.Purchase4;
using CF.Purchase4.Android.Subscription;
using System;

public class MyPageManager : MonoBehaviour 
{
	/// <summary>
	/// Read once by Start. When it is true, Start resets it to false and, for a non-VIP user,
	/// starts the purchase flow at once, so setting it before this scene loads opens the purchase
	/// on arrival.
	/// </summary>
	public static bool VipSolicitation = false;

	[Header("----- Field AllUser -----")]
	[SerializeField] private MyPageData myPageDataPrefab;
	[SerializeField] private Text userNameText;
	[SerializeField] private Text userRankText;
	[SerializeField] private Text userRateText;
	[SerializeField] private Text userBattleWinCountText;
	[SerializeField] private Text userWinParcentText;
	[SerializeField] private Text userWinConsectiveText;

	[SerializeField] private PlayHistory playHistoryOriginal;
	/// <summary>
	/// Filled from the saved battle log. Initialize rebuilds it only while it is null or empty, so
	/// repeated calls do not add duplicate rows.
	/// </summary>
	private List<PlayHistory> playHistoryList;

	[SerializeField] private Image iconOriginal;
	private List<Image> iconImageList;
	[SerializeField] private InputField registerInputField;
	[SerializeField] private GameObject registerNameDialog;

	[SerializeField] private GameObject iosRestoreButton;


	/// <summary>
	/// The small avatar in the profile area. Initialize creates it on its first call only, and
	/// AvatarRandomChangeButton reuses it.
	/// </summary>
	private AvatarItem avatarItem;

	/// <summary>
	/// Separator that AvatarDataSave writes after every avatar slot, the last one included.
	/// </summary>
	static private char splitCharAvatar = '_';

	/// <summary>
	/// The enlarged avatar in the change panel, created by ChageAvatarGenerate.
	/// AvatarRandomChangeButton expects it to exist already.
	/// </summary>
	private AvatarItem avatarItemChange;
	[SerializeField] private GameObject avatarChageParentObject;
	[SerializeField] private GameObject debugObject;

	[SerializeField] private Text onlineBattleTimeText;


	#region Vip

	[Header("----- Field Vip -----")]
	[SerializeField] private GameObject buySuccessDialog;
	[SerializeField] private GameObject buyFailedDialog;
	[SerializeField] private GameObject cancelSuccessDialog;
	[SerializeField] private GameObject cancelFailedDialog;
	[SerializeField] private GameObject cancelSelectDialog;

	[SerializeField] private Text startTimeText;
	[SerializeField] private Text endTimeText;
	[SerializeField] private GameObject vipFrame;
	[SerializeField] private GameObject normalFrame;
	[SerializeField] private GameObject vipReturnButton;
	[SerializeField] private GameObject iOSWithdrawalButton;
	[SerializeField] private GameObject iOSRestoreSuccessDialog;
	[SerializeField] private GameObject iOSRestoreFailedDialog;

	[SerializeField] private GameObject iOSButton;

	//プレミアム会員利用規約
	[SerializeField] private GameObject agreementDialog;
	[SerializeField] private GameObject agreementErrorDialog;
	[SerializeField] private Text agreementText;
	[SerializeField] private Text agreementText2;
	[SerializeField] private Text agreementText3;

	//Android/IOS
	[SerializeField] private GameObject mainFrameAndroid;
	[SerializeField] private GameObject mainFrameIOS;
	[SerializeField] private GameObject iOSSubscriptionAgreeDialog;

	//無料VIP判定
	[SerializeField] private Image freeVipIcon;
	/// <summary>
	/// FreeVipJudge uses index 0 when ServerSave.FreeVip is 1 and index 1 when it is 2, so those
	/// cases need two sprites here.
	/// </summary>
	[SerializeField] private List<Sprite> freeVipSpriteList;
	[SerializeField] private GameObject freeVipDialog;
	[SerializeField] private Text freeVipTitleText;
	[SerializeField] private Text freeVipMessageText;
	[SerializeField] private Text freeVipAttentionText;

	//VIP説明
	public List<VipDescriptionMaster> vipDescriptionMasterList = new List<VipDescriptionMaster>()
	{
		new VipDescriptionMaster(1,0,"通常対局","Normal game","普通游戏","○","✓","✓","○","✓","✓"),
		new VipDescriptionMaster(2,0,"オフライン棋譜の保存","Save offline game record","保存离线游戏记录","○","✓","✓","○","✓","✓"),
		new VipDescriptionMaster(3,0,"オフライン棋譜の外部出力","External output of offline game record","离线游戏记录的外部输出","○","✓","✓","○","✓","✓"),
		new VipDescriptionMaster(4,0,"詰将棋","Tshogi","詰将棋","○","✓","✓","○","✓","✓"),
		new VipDescriptionMaster(5,0,"感想戦でAI相手に対局再開","Impression warfare function","印象战功能","○","✓","✓","○","✓","✓"),
		new VipDescriptionMaster(6,0,"通常対局の戦績データ","Browsing of Ko History Data","浏览历史数据","○","✓","✓","○","✓","✓"),
		new VipDescriptionMaster(7,0,"小判の配布","Distribution of Gold","黄金的分配","×","X","X","580円相当","✓","✓"),
		new VipDescriptionMaster(8,0,"広告の非表示","Hide ads","隐藏广告","×","X","X","全ページ","All pages","✓"),
		new VipDescriptionMaster(9,0,"オンライン対局","Online game","网络游戏","1日3回","3 times a day","每天3次","無制限","Unlimited","无限"),
		new VipDescriptionMaster(10,0,"対局時のメッセージの送信","Send message at the time of game","在游戏时发送消息","○","✓","✓","○","✓","✓"),
		new VipDescriptionMaster(11,0,"オンライン棋譜の外部出力","External output of online game record","外部输出的在线游戏记录","×","X","X","○","✓","✓"),
		new VipDescriptionMaster(12,0,"過去の対局棋譜閲覧","Browsing past gamut records","浏览过去的色域记录","７日分","7 days","7天价值","3ヶ月分","Three months","三个月"),
		new VipDescriptionMaster(13,0,"他のユーザーの棋譜を閲覧","Browse game records of other users","浏览其他用户的游戏记录","×","X","X","○","✓","✓"),
		new VipDescriptionMaster(14,0,"過去の棋譜を戦型で検索","Search past game notes by battle pattern","通过战斗模式搜索游戏笔记","×","X","X","○","✓","✓"),
		new VipDescriptionMaster(15,0,"対戦相手のデータが見れる","You can see the opponent's data","你可以看到对手的数据","○","✓","✓","○","✓","✓"),
		new VipDescriptionMaster(16,0,"オンライン棋譜の感想戦","Impression game of online game record","印象游戏的在线游戏记录","×","X","X","○","✓","✓"),
		new VipDescriptionMaster(17,0,"全ユーザーの統計データを確認","Confirm statistical data of all users","确认所有用户的统计数据","×","X","X","○","✓","✓"),
		new VipDescriptionMaster(18,0,"ユーザーの詳しいプレイデータ","User's detailed play data","用户详细的播放数据","○","✓","✓","○","✓","✓"),
	};
	/// <summary>
	/// Template row, hidden and cloned once per entry of vipDescriptionMasterList by
	/// VipDescriptionOpenButton.
	/// </summary>
	[SerializeField] private VipDescriptionItem vipDescriptionItem;
	private List<VipDescriptionItem> vipDescriptionItemList;
	[SerializeField] private GameObject vipDescriptionDialog;

	//プレミアム会員利用規約
	public static bool AgreementReceptedFlg = false;
	/// <summary>
	/// Three texts indexed by (int)Language.NowLanguage in the order Japanese, English, simplified
	/// Chinese, so the language value must map into 0 to 2 in that order. Start and
	/// AgreementOpenButton use them only while AgreementReceptedFlg is true.
	/// </summary>
	public static string[] AgreementStringArray = 
	{
		//日本語
		"500円/月(税抜)をお支払いいただくことで、プレミアム会員となり以下のサービスを受けられます。\n\n ・ オンライン対戦指し放題\n ・ 毎月1回ログイン時に25小判(580円相当)\n ・ 表示される広告の解除\n\n" +
			"<b>■プライバシーポリシーと利用規約について</b>\n・本アプリのプライバシーポリシーと利用規約についてはマイページ内の各リンクよりご確認いただけます。\n\n" +
			"<b>■定期購入について</b>\n・百鍛将棋プレミアム会員は1ヶ月単位の定期購読コンテンツです。\n・月額500円をお支払いいただくことでプレミアム会員サービスをお受け頂くことができます。\n" +
			"・購読期間終了の24時間前までにプレミアム会員サービスを解約しない限り、購読期間は1ヶ月自動更新されます。\n\n" +
			"<b>■お支払について</b>\n・お支払はiTunesアカウントに請求されます。\n・更新分の購読期間分（1ヶ月分）の利用料は、購読期間終了時点からさかのぼって24時間以内に金額が確定し、請求されます。\n\n" +
			"<b>■アカウントについて</b>\n・購読はユーザーによって管理され、購入後にユーザーのアカウント設定に移動すると自動更新がオフになることがあります。\n" +
			"・無料試用期間の未使用部分は、プレミアム会員サービスに加入すると失効します。\n・既にプレミアム会員サービスを継続されている状態で新しいプレミアムをご登録された場合、古いプレミアム会員登録は解除されます。（解約された古いプレミアム会員サービス料金も当月分が発生します。）\n\n" +
			"<b>■小判を受け取るタイミングについて</b>\n・定期購入を契約されたタイミング以降に、タイトル画面に進むと小判が付与されます。\n・また定期購読利用者は、1ヶ月毎の契約が更新されたタイミング以降に、タイトル画面に進むと小判が付与されます。\n\n" +
			"<b>■定期購読の解除方法</b>\n会員状況の確認と退会は下記より可能です。\n1. App Storeアプリを開く\n2.「おすすめ」タブの最下部までスクロール\n3.「Apple ID」をタップする" +
			"\n4. 表示されたポップアップの内の「Apple IDを表示」をタップする\n5. 必要に応じてサインインする\n6.「アカウント」画面の「登録」をタップする\n" +
			"次回の自動更新日時の確認や、自動更新の解除・設定はこの画面にてお願いいたします。\n※ アプリ内からiTunes Store決済でご利用中のプレミアムサービスの解約は行うことはできませんので、ご注意ください。\n\n" +
			"・当月分のキャンセル\nプレミアムサービスの当月分のキャンセルについては受け付けておりません。\n\n" +
			"<b>■定期購読の引き継ぎ方法</b>\n1.定期購読の解除は行わないで下さい。\n2.引き継ぎを行いたい端末にて、AppStoreアプリで定期購読契約を行ったAppleID（iTuneアカウント）でサインインし、" +
			"本アプリをインストールして下さい。\n3.アプリ内タイトルページにある、マイページへ進んで下さい。\n4.画面下部にある「復元」ボタンをタップして下さい。\n\n" +
			"・上記操作では定期購読情報の引き継ぎしかされません。\n　ゲームデータを引き継ぐ場合は、設定画面内のデータバックアップ機能をご利用下さい。"
			,
		//English
		"By paying 500 yen / month (tax excluded), you can become a premium member and receive the following services.\n\n" +
			"\u00A0· No online match restrictions\n\u00A0· 25 oval (equivalent to 580 yen) at the time of logging in once a month\n" +
			"\u00A0· Canceled ads displayed\n\n" +
			"<b> ■ About privacy policy and terms of use </ b>\n" +
			"· You can check the privacy policy and terms of use of this application from each link in My page.\n\n" +
			"<b> ■About subscription </ b>\n" +
			"· Premium members are subscription contents on a monthly basis.\n" +
			"· You can receive premium membership service by paying monthly fee of 500 yen.\n" +
			"· The subscription period is automatically renewed one month unless you cancel the premium membership service 24 hours before the end of the subscription period.\n\n" + 
			"<b> ■ About payment </ b>\n" +
			"· Payment will be charged to your iTunes account.\n" +
			"· The usage fee for the renewal subscription period (one month worth) will be fixed and will be charged within 24 hours from the end of the subscription period.\n\n" + 
			"<b> ■ About account </ b>\n" +
			"· Subscriptions are managed by users and automatic updates may be turned off when you go to your account settings after purchase.\n" +
			"· The unused portion of the free trial period expires when you join the premium membership service.\n" +
			"· If you register a new premium with the premium member service already ongoing, old premium member registration will be canceled. (Old Premium Membership Service Charge canceled will also occur for the current month.)\n\n" + 
			"<b> ■About timing to receive gold </ b>\n" +
			"· When you go to the title screen after the timing when you subscribed to the subscription, gold is given.\n" +
			"· Subscribers also will be granted an gold if they go to the title screen after the timing of contract renewal every month.\n\n" + 
			"<b> ■ How to cancel subscription </ b>\n" +
			"Confirmation of member status and withdrawal can be done from the following.\n1. Open the App Store application\n2. Scroll to the bottom of the \"Recommended\" tab\n" +
			"3. Tap \"Apple ID\"\n4. Tap \"Show Apple ID\" in the displayed pop-up\n5. Sign in as needed\n6. Tap \"Register\" on the \"Account\" screen\n" +
			"Please confirm the next automatic update date and time and cancel / setting automatic update on this screen.\n" +
			"* Please note that cancellation of the premium service currently in use by iTunes Store payment from within the application can not be done.\n\n" + 
			"· Cancellation for the current month\n" +
			"We do not accept cancellation of the premium service for the current month.\n\n" + 
			"<b> ■ How to inherit subscription </ b>\n" +
			"1. Do not cancel subscription.\n2. Sign in with the AppleID (iTune account) that you subscribed to in " +
			"the AppStore application on the terminal you wish to take over and install this application.\n3. Go to My page in the in-app title page.\n" +
			"4. Tap the \"Restore\" button at the bottom of the screen.\n\n" + 
			"· In the above operation, only the subscription information is handed over.\n" +
			"To inherit game data, please use the data backup function in the setting screen."
			,
		//中国語(簡体字)
		"通过支付500日元/月（不含税），您可以成为高级会员并获得以下服务。\n\n\u00A0· 没有在线比赛限制\n\u00A0· 每月登录一次25金币（相当于580日元）\n" +
			"\u00A0· 显示取消的广告\n\n" +
			"<b>■关于隐私政策和使用条款</ b>\n" +
			"·您可以从我的页面中的每个链接查看此应用程序的隐私政策和使用条款。\n\n" +
			"<b>关于订阅</ b>\n" +
			"·高级会员是按月订阅的内容。\n" +
			"·您可以通过支付每月500日元的费用获得高级会员服务。\n" +
			"·除非您在订阅期结束前24小时取消高级会员服务，否则订阅期将自动延期一个月。\n\n" + 
			"<b>■关于付款</ b>\n" +
			"·付款将记入您的iTunes帐户。\n" +
			"·续订认购期限（一个月）的使用费将固定，并将在认购期结束后24小时内收取。\n\n" + 
			"<b>■关于帐户</ b>\n" +
			"·订阅由用户管理，当您在购买后进入帐户设置时，可能会关闭自动更新。\n" +
			"·加入高级会员服务时，免费试用期的未使用部分到期。\n" +
			"·如果您在高级会员服务中注册新的保费，旧的高级会员注册将被取消。 （旧的高级会员服务费用也将在当月发生。）\n\n" + 
			"<b>关于接收金币的时间</ b>\n" +
			"·当您订阅订阅的时间后进入标题屏幕时，金币将被授予。\n" +
			"·订阅者每月在续约时间后进入标题屏幕时也会收到金币。\n\n" + 
			"<b>■如何取消订阅</ b>\n" +
			"确认会员身份和退出可以从以下内容中完成。\n1.打开App Store应用程序\n2.滚动到“推荐”选项卡的底部\n" +
			"3.点击“Apple ID”\n4.在显示的弹出窗口中点击“显示Apple ID”\n5.根据需要登录\n6.点击“账户”屏幕上的“注册”\n" +
			"请确认下一次自动更新日期和时间，并在此屏幕上取消/设置自动更新。\n" +
			"*请注意，iTunes应用程序当前正在使用的应用程序中使用的高级服务无法完成。\n\n" + 
			"·当月取消\n" +
			"我们不接受取消当月的优质服务。\n\n" + 
			"<b>■如何继承订阅</ b>\n" +
			"1.不要取消订阅。\n2.使用您希望接管的终端上的AppStore应用程序中订阅的AppleID（iTune帐户）登录并安装此应用程序。\n" +
			"3.在应用内标题页面转到我的页面。\n4.点击屏幕底部的“恢复”按钮。\n\n" + 
			"·在上述操作中，只有订阅信息被移交。\n" +
			"要继承游戏数据，请使用设置画面中的数据备份功能。"
	};

	//無料VIP
	[SerializeField] private List<GameObject> reductionList;
	#endregion

	/// <summary>
	/// Shown only while SaveData.IsVip is true; VipInitialize toggles it.
	/// </summary>
	[SerializeField] private GameObject androidCancelButton;
	

	/// <summary>
	/// Builds the whole screen in one pass, then handles the solicitation flag and the agreement
	/// texts. The last two lines always show the Android frame and hide the iOS one, with no
	/// platform check.
	/// </summary>
	void Start () 
	{
		Initialize();
		// VipInitialize never yields a frame, so it finishes here, before the avatar panel is
		// built.
		StartCoroutine( VipInitialize() );
		ChageAvatarGenerate();
		FreeVipJudge();
		OnlineBattleTimeInitialize();

		if( VipSolicitation == true )
		{
			// The flag is cleared before the VIP check, so one setting triggers at most one
			// purchase attempt, and a VIP user simply loses it.
			VipSolicitation = false;
			if( SaveData.IsVip == false )
			{
				//課金画面を開く
				IOSSubscriptionAgreeDialogOpenButton();
			}
		}
			
		if( AgreementReceptedFlg == true )
		{
			if( agreementText2 != null )
			{
				agreementText2.text = AgreementStringArray[(int)Language.NowLanguage];
			}
			if( agreementText3 != null )
			{
				agreementText3.text = AgreementStringArray[(int)Language.NowLanguage];
			}
		}

		mainFrameAndroid.gameObject.SetActive(true);
		mainFrameIOS.gameObject.SetActive(false);
	}

	/// <summary>
	/// Copies the saved profile into the labels. NameRegistration also calls it, which is why the
	/// history and avatar parts only create objects on the first call.
	/// </summary>
	void Initialize()
	{
		string userNameString = SaveData.UserName;
		int rank = SaveData.OnlineRank;
		int rate = SaveData.OnlineRate;
		int battleCount = SaveData.OnlineCountAll;
		int winCount = SaveData.OnlineCountWin;
		int winConsective = SaveData.OnlineWinConsective;
		string battleLog = SaveData.OnlineBattleLog;
		string iconString = SaveData.OnlineIcon;

		if( Language.NowLanguage == Language.LANGUAGE.Chinese )
		{
			if( FontManager.Incetanse != null )
			{
				FontManager.Incetanse.ChinieseSet( ref userRankText );
				FontManager.Incetanse.ChinieseSet( ref userRateText );
				FontManager.Incetanse.ChinieseSet( ref userBattleWinCountText );
				FontManager.Incetanse.ChinieseSet( ref userWinParcentText );
			}
		}

		userNameText.text = userNameString;

		//ランクに応じて表示を変更
		FontManager.Incetanse.ChinieseSet( ref userRankText );
		// RankMaster is indexed directly by the saved rank, so the rank must be a valid index.
		// Every language except Japanese, Chinese included, gets rankStringEN.
		userRankText.text = Language.NowLanguage == Language.LANGUAGE.Japanese ? MyPageData.RankMaster[rank].rankString : MyPageData.RankMaster[rank].rankStringEN;

		FontManager.Incetanse.ChinieseSet( ref userRateText );
		string rateString = "レート ";
		string languageRateString = Localization.GetText("268");
		// The Japanese literal is replaced at once by localized text 268 plus a space. The battle,
		// win and win-rate labels below follow the same pattern with texts 269, 270 and 91.
		rateString = languageRateString + " ";
		userRateText.text = rateString + rate;

		FontManager.Incetanse.ChinieseSet( ref userBattleWinCountText );
		string battleString = "戦";
		string languageBattleString = Localization.GetText("269");
		battleString = languageBattleString;
		string winString = "勝";
		string languageWinString = Localization.GetText("270");
		winString = languageWinString;
		userBattleWinCountText.text = battleCount + battleString + " " + winCount + winString;

		FontManager.Incetanse.ChinieseSet( ref userWinParcentText );
		string winParcentString = "勝率";
		// Line breaks in text 91 become spaces so the label stays on one line of the Text.
		string languageWinParentString = Localization.GetText("91").Replace( "\n" , " " );
		winParcentString = languageWinParentString + " ";
		// The cast truncates: 7 wins in 20 battles gives 35, and 2 in 3 gives 66, not 67. With no
		// battles, 0 divided by 0 is NaN in float arithmetic, so the check below resets that case
		// to 0.
		int winParcent = (int)((float)winCount / (float)battleCount * 100f);
		if( winCount == 0 && battleCount == 0 )
		{
			winParcent = 0;
		}
		userWinParcentText.text = winParcentString + winParcent + "%";

		// The streak label appears only for a positive streak; zero or a negative value hides it.
		if( winConsective > 0 )
		{
			userWinConsectiveText.text = winConsective.ToString();
			userWinConsectiveText.gameObject.SetActive(true);
		}
		else
		{
			userWinConsectiveText.gameObject.SetActive(false);
		}

		//対局履歴
		if( string.IsNullOrEmpty( battleLog ) == false )
		{
			// Once rows exist they are kept as they are, even if the saved log has changed since.
			if( playHistoryList == null || playHistoryList.Count == 0 )
			{
				playHistoryList = new List<PlayHistory>();
				char splitCharComma = ',';
				char splitCharUnderBar = '_';
				// The log is a comma-separated list of rank_win pairs, and empty pieces such as
				// one after a trailing comma are skipped. For example, "3_1,5_0," gives two rows:
				// rank 3 with win 1 and rank 5 with win 0. int.Parse throws FormatException on a
				// non-numeric part, and a piece without '_' throws IndexOutOfRangeException.
				string[] splitStringComma = battleLog.Split(splitCharComma);
				for(int i = 0 ; i < splitStringComma.Length ; ++i )
				{
					if( string.IsNullOrEmpty( splitStringComma[i] ) == true )
					{
						continue;
					}
					string[] splitStringUnderBar = splitStringComma[i].Split(splitCharUnderBar);
					int historyRank = int.Parse(splitStringUnderBar[0]);
					int historyWin = int.Parse(splitStringUnderBar[1].ToString());
					// Each clone sits under the template's parent and copies its scale and local
					// position, so every row starts at the same local spot.
					PlayHistory playHistory = Instantiate( playHistoryOriginal );
					playHistory.transform.parent = playHistoryOriginal.transform.parent;
					playHistory.transform.localScale = playHistoryOriginal.transform.localScale;
					playHistory.transform.localPosition = new Vector3( playHistoryOriginal.transform.localPosition.x, playHistoryOriginal.transform.localPosition.y, playHistoryOriginal.transform.localPosition.z );

					string rankString = Language.NowLanguage == Language.LANGUAGE.Japanese ? MyPageData.RankMaster[ historyRank ].rankString : MyPageData.RankMaster[historyRank ].rankStringEN;
					playHistory.Initialize( rankString , historyWin );
					playHistory.gameObject.SetActive(true);
					// The object name is the piece's index in the split log, skipped empty pieces
					// included, so the names can have gaps.
					playHistory.name = i.ToString();

					playHistoryList.Add( playHistory );
				}
			}
		}

		// The local variable below shadows this field and is stored into it at the end, so later
		// calls skip the whole block.
		if( avatarItem == null )
		{
			// アバター生成
			AvatarData avatarData = AvatarManager.AvatarLoad( SaveData.OnlineIcon , SaveData.OnlineIconSexType );
			AvatarItem avatarItem = Instantiate( myPageDataPrefab.avatarItem );
			avatarItem.transform.parent = iconOriginal.transform.parent;
			// This copy is drawn at 0.72 of the prefab scale; the change-panel copy uses 2.
			avatarItem.transform.localScale = myPageDataPrefab.avatarItem.transform.localScale * 0.72f;
			avatarItem.transform.localPosition = iconOriginal.transform.localPosition;
			avatarItem.Initialize( avatarData , false , false );
			avatarItem.gameObject.SetActive(true);
			this.avatarItem = avatarItem;
		}

		//無料VIP
		if( Language.NowLanguage == Language.LANGUAGE.Japanese )
		{
			// reductionList is indexed by language: 0 for Japanese, 1 for English and 2 for any
			// other. It therefore needs at least three entries, and exactly one of them is shown.
			reductionList[0].gameObject.SetActive(true);
			reductionList[1].gameObject.SetActive(false);
			reductionList[2].gameObject.SetActive(false);
		}
		else if( Language.NowLanguage == Language.LANGUAGE.English )
		{
			reductionList[0].gameObject.SetActive(false);
			reductionList[1].gameObject.SetActive(true);
			reductionList[2].gameObject.SetActive(false);
		}
		else
		{
			reductionList[0].gameObject.SetActive(false);
			reductionList[1].gameObject.SetActive(false);
			reductionList[2].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Empty input does nothing. Otherwise the name is saved and flushed, the dialog is closed and
	/// the profile is refreshed, and Initialize's guards keep the history and avatar from being
	/// duplicated.
	/// </summary>
	public void NameRegistration()
	{
		if( registerInputField.text.Length > 0 )
		{
			SaveData.UserName = registerInputField.text;
			PlayerPrefs.Save();

			registerNameDialog.SetActive( false );

			Initialize();

			Online.UpdateAll();

			// The ranking name is sent only once an id exists. The success callback only logs, and
			// null is passed in place of a failure callback.
			if( string.IsNullOrEmpty( SaveData.GenerateId ) == false )
			{
				JALNEDOR.Ranking.UpDateRankingNameList( (RankingJson json ) =>
				{
					Debug.Log( "ランキング名更新" );
				},
				null);
			}
		}
	}

	public void TitleButton()
	{
		SceneChanger.SceneChangeStart( ShogiSingleton.SceneName.Title.ToString() );
	}

	/// <summary>
	/// Although this is a coroutine, its only yield is the final yield break, so StartCoroutine
	/// runs the whole body at once and the UI is updated before that call returns.
	/// </summary>
	IEnumerator VipInitialize()
	{
		if( SaveData.IsVip == true )
		{
			//切り替え
			vipFrame.gameObject.SetActive(true);
			normalFrame.gameObject.SetActive(false);

			//開始日付
			DateTime startDate = string.IsNullOrEmpty( SaveData.VipStartTime ) == true ? new DateTime() : DateTime.Parse( SaveData.VipStartTime );
			//終了日付
			DateTime endDate = string.IsNullOrEmpty( SaveData.VipEndTime ) == true ? new DateTime() : DateTime.Parse( SaveData.VipEndTime );

			//文字列セット
			string startDateString = "開始日";
			string endDateString = "更新日";
			startDateString = Localization.GetText("278");
			endDateString = Localization.GetText("279");

			// In a custom format string, '/' stands for the culture's date separator, so the
			// output need not contain slashes.
			string startString = startDate == new DateTime() ? "-" : startDate.ToString("yyyy/MM/dd" );
			string endString =   endDate == new DateTime()   ? "-" : endDate.ToString("yyyy/MM/dd" );
			if( Language.NowLanguage == Language.LANGUAGE.Chinese )
			{
				if( FontManager.Incetanse != null )
				{
					FontManager.Incetanse.ChinieseSet( ref startTimeText );
					FontManager.Incetanse.ChinieseSet( ref endTimeText );
				}
			}
			// string.Empty adds nothing, so the date follows the localized label directly, and any
			// gap must come from text 278 or 279.
			startTimeText.text = startDateString + string.Empty + startString;
			endTimeText.text = endDateString + string.Empty + endString;

			// A VIP gets the cancel button and never the withdrawal button. The restore button is
			// hidden only in the non-VIP branch, so in this branch it keeps its earlier state.
			iOSWithdrawalButton.gameObject.SetActive(false);
			androidCancelButton.gameObject.SetActive(true);
		}
		else
		{
			vipFrame.gameObject.SetActive(false);
			normalFrame.gameObject.SetActive(true);

			iosRestoreButton.gameObject.SetActive(false);
			androidCancelButton.gameObject.SetActive(false);
		}

		// Shown whenever auto-renewal is off, for VIP and non-VIP users alike; iOSButton is hidden
		// in every case.
		vipReturnButton.gameObject.SetActive( !SaveData.IsAutoRenewing );

		iOSButton.gameObject.SetActive( false );

		yield break;
	}

	public void SubscriptionBuyButton()
	{
		// The buyer gets the saved id, product "shogi_subscription_1" and the two callbacks below,
		// and is not stored. The loading overlay shown next is hidden again by BuyFailed or
		// VipLogin.
		ProductBuyer loader = new ProductBuyer( SaveData.GenerateId , "shogi_subscription_1" , BuySuccess , BuyFailed );
		iOSSubscriptionAgreeDialog.gameObject.SetActive(false);
		if( MainManager.Instance != null && MainManager.Instance.loadingObject != null )
		{
			MainManager.Instance.loadingObject.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Any exception from the cast or the purchase data is swallowed so that VipLogin still runs.
	/// VipLogin saves the same times again when the purchase is valid.
	/// </summary>
	private void BuySuccess( IPurchase purchase )
	{
		//1か月課金状態を保存
		try
		{
			ProductBuyer buyer = (ProductBuyer)purchase;
			// StartTime and ExpiryTime are stored with ToString, and VipInitialize reads them back
			// with DateTime.Parse.
			SaveData.VipStartTime = buyer.PurchaseJson.StartTime.ToString();
			SaveData.VipEndTime = buyer.PurchaseJson.ExpiryTime.ToString();
			PlayerPrefs.Save();
		}
		catch
		{
		}

		VipLogin( purchase , "shogi_subscription_1" );
	}

	/// <summary>
	/// Shows the failure dialog and hides the overlay if there is one; no saved state changes.
	/// </summary>
	private void BuyFailed( IPurchase purchase )
	{
		ProductBuyer buyer = (ProductBuyer)purchase;
		buyFailedDialog.gameObject.SetActive(true);
		if( MainManager.Instance != null && MainManager.Instance.loadingObject != null )
		{
			MainManager.Instance.loadingObject.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Reads membership from PurchaseJson. Missing data or a false purchaseState hides the overlay
	/// and returns to the title scene without saving anything. Otherwise the VIP flags are stored,
	/// the trial is marked used, and the frame, banner, dialogs and online limit are refreshed.
	/// </summary>
	private void VipLogin( IPurchase buyer , string productId )
	{
		ProductBuyer buyer2 = (ProductBuyer)buyer;

		if( buyer2.PurchaseJson == null || buyer2.PurchaseJson.purchaseState == false )
		{
			MainManager.Instance.loadingObject.gameObject.SetActive(false);
			TitleButton();
		}
		else
		{
			//vip情報保存
			SaveData.IsVip = buyer2.PurchaseJson.purchaseState;
			// Marking the trial as used makes FreeVipJudge return early from now on, even after
			// VIP ends.
			SaveData.TrialVipUsed = 1;
			SaveData.IsAutoRenewing = buyer2.PurchaseJson.autoRenewing;
			SaveData.VipStartTime = buyer2.PurchaseJson.StartTime.ToString();
			SaveData.VipEndTime = buyer2.PurchaseJson.ExpiryTime.ToString();

			PlayerPrefs.Save();
			UnityEngine.Debug.Log("【ユーザー情報】 プレミアム会員");

			//vip化
			StartCoroutine( VipInitialize() );

			if( MainManager.Instance != null )
			{
				MainManager.Instance.BannerOff();
			}
			if( MainManager.Instance != null && MainManager.Instance.loadingObject != null )
			{
				MainManager.Instance.loadingObject.gameObject.SetActive(false);
			}

			buySuccessDialog.gameObject.SetActive(true);

			//無料Vipに入ってるか判定
			freeVipDialog.gameObject.SetActive( false );
			// IsVip is already true here, so FreeVipJudge returns at its first check. The badge
			// keeps its earlier state; only the dialog closed above changes.
			FreeVipJudge();

			vipDescriptionDialog.gameObject.SetActive( false );

			//オンライン制限
			OnlineBattleTimeInitialize();
		}
	}

	/// <summary>
	/// Starts a restore with the id from MainManager.User rather than SaveData. Every callback path
	/// below ends by hiding the overlay shown here.
	/// </summary>
	public void RestoreButton()
	{
		ProductLoader loader = new ProductLoader( MainManager.User.GenerateId , RestoreResult , RestoreFailure );
		MainManager.Instance.loadingObject.gameObject.SetActive(true);
	}

	/// <summary>
	/// A true result from Restore goes on to check the receipt for "shogi_subscription_1"; false
	/// ends in the failure dialog.
	/// </summary>
	private void RestoreResult( IPurchase loader )
	{
		ProductLoader loader2 = (ProductLoader)loader;
		loader2.Restore( ( bool result ) =>
		{
			if( result == true )
			{
				RestoreSuccess( loader2 , "shogi_subscription_1" );
			}
			else
			{
				RestoreFailure( loader2 );
			}
		});
	}

	/// <summary>
	/// Builds two callbacks and passes them to CheckReceipt. A purchased receipt is saved and
	/// refreshed as VipLogin does, but shows the restore success dialog instead of the buy one. A
	/// false purchaseState or any error shows the restore failure dialog.
	/// </summary>
	private void RestoreSuccess( IPurchase loader , string productId )
	{
		ProductLoader loader2 = (ProductLoader)loader;
		Action<PurchaseJson> successed = new Action<PurchaseJson>( ( purchaseJson ) => 
		{
			if( purchaseJson.purchaseState == true )
			{
				//vip情報保存
				SaveData.IsVip = purchaseJson.purchaseState;
				SaveData.TrialVipUsed = 1;
				SaveData.IsAutoRenewing = purchaseJson.autoRenewing;
				SaveData.VipStartTime = purchaseJson.StartTime.ToString();
				SaveData.VipEndTime = purchaseJson.ExpiryTime.ToString();

				PlayerPrefs.Save();
				UnityEngine.Debug.Log("【ユーザー情報】 プレミアム会員");

				//vip化
				StartCoroutine( VipInitialize() );

				if( MainManager.Instance != null )
				{
					MainManager.Instance.BannerOff();
				}
				if( MainManager.Instance != null && MainManager.Instance.loadingObject != null )
				{
					MainManager.Instance.loadingObject.gameObject.SetActive(false);
				}

				//無料Vipに入ってるか判定
				freeVipDialog.gameObject.SetActive( false );
				FreeVipJudge();

				vipDescriptionDialog.gameObject.SetActive( false );

				//オンライン制限
				OnlineBattleTimeInitialize();

				iOSRestoreSuccessDialog.gameObject.SetActive(true);
				MainManager.Instance.loadingObject.gameObject.SetActive(false);
			}
			else
			{
				iOSRestoreFailedDialog.gameObject.SetActive(true);
				MainManager.Instance.loadingObject.gameObject.SetActive(false);
			}
		} );

		// None of the switch cases does anything, so every error type, None included, ends in the
		// failure dialog.
		Action<CheckReceiptErrorType> failed = new Action<CheckReceiptErrorType>( ( error ) =>
		{
			switch( error )
			{
			case CheckReceiptErrorType.None:
			case CheckReceiptErrorType.MarketNotIncluded:		
				break;
			case CheckReceiptErrorType.CommunicationError:
				break;
			}
			iOSRestoreFailedDialog.gameObject.SetActive(true);
			MainManager.Instance.loadingObject.gameObject.SetActive(false);
		} );

		loader2.CheckReceipt( productId , successed , failed );
	}

	/// <summary>
	/// Serves both as the loader's failure callback and as the handler for a false Restore result.
	/// </summary>
	private void RestoreFailure( IPurchase buyer )
	{
		iOSRestoreFailedDialog.gameObject.SetActive(true);
		MainManager.Instance.loadingObject.gameObject.SetActive(false);
	}

	//プレミアム会員利用規約
	public void AgreementOpenButton()
	{
		// Without the accepted flag, only the error dialog opens.
		if( AgreementReceptedFlg == true )
		{
			if( Language.NowLanguage == Language.LANGUAGE.Chinese )
			{
				if( FontManager.Incetanse != null )
				{
					FontManager.Incetanse.ChinieseSet( ref agreementText );
				}
			}
			agreementText.text = AgreementStringArray[(int)Language.NowLanguage];
			// Switching the dialog on, off and on again makes Unity run OnDisable and OnEnable on
			// its components even when it was already open, and leaves it visible.
			agreementDialog.gameObject.SetActive(true);
			agreementDialog.gameObject.SetActive(false);
			agreementDialog.gameObject.SetActive(true);
		}
		else
		{
			agreementErrorDialog.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Starts the purchase directly through SubscriptionBuyButton without showing
	/// iOSSubscriptionAgreeDialog; that method only hides it.
	/// </summary>
	public void IOSSubscriptionAgreeDialogOpenButton()
	{
		SubscriptionBuyButton();
	}




	//アバターランダム変更ボタン
	public void AvatarRandomChangeButton()
	{
		// The prefab's sprite lists give the number of choices for each slot.
		AvatarItem tempItem = myPageDataPrefab.avatarItem;
		// Parts are numbered from 1 to the length of their sprite list; an accessory may also be
		// 0, none. Random.Range with integers excludes the upper bound.
		int hair = UnityEngine.Random.Range( 1 , tempItem.hair1SpriteList.Count + 1 );
		int face = UnityEngine.Random.Range( 1 , tempItem.faceSpriteList.Count + 1 );
		int head = UnityEngine.Random.Range( 1 , tempItem.headSpriteList.Count + 1 );
		int body = UnityEngine.Random.Range( 1 , tempItem.bodySpriteList.Count + 1 );
		int accessory = UnityEngine.Random.Range( 0 , tempItem.accessory1SpriteList.Count + 1 );
		int accessory2 = UnityEngine.Random.Range( 0 , tempItem.accessory2SpriteList.Count + 1 );
		int decoration = UnityEngine.Random.Range( 1 , tempItem.decorationSpriteList.Count + 1 );
		int food = UnityEngine.Random.Range( 1 , tempItem.foodSpriteList.Count + 1 );
		int cushion = UnityEngine.Random.Range( 1 , tempItem.cushionSpriteList.Count + 1 );

		// The argument order is hair, face, head, body, the two accessories, decoration, food and
		// cushion, the same order AvatarDataSave writes.
		AvatarData avatarData = new AvatarData( hair , face , head , body , accessory , accessory2 , decoration , food , cushion );
		
		// Both views get the new look at once. avatarItemChange must already exist, which Start
		// ensures by calling ChageAvatarGenerate.
		avatarItem.Initialize( avatarData , false , false );
		avatarItemChange.Initialize( avatarData , false , false );

		AvatarDataSave( avatarData );
	}

	/// <summary>
	/// The icon string holds the nine slots in the order AvatarManager.AvatarLoad reads them, each
	/// followed by '_'.
	/// </summary>
	public static void AvatarDataSave( AvatarData ad )
	{
		// Example: hair 3, face 1, head 2, body 4, accessories 0 and 5, decoration 1, food 2 and
		// cushion 1 give "3_1_2_4_0_5_1_2_1_", with a trailing separator. The string replaces the
		// previous icon and is flushed at once; the sex type is left unchanged.
		string saveString = string.Empty;
		saveString += ad.hair + splitCharAvatar.ToString();
		saveString += ad.face + splitCharAvatar.ToString();
		saveString += ad.head + splitCharAvatar.ToString();
		saveString += ad.body + splitCharAvatar.ToString();
		saveString += ad.accessory1 + splitCharAvatar.ToString();
		saveString += ad.accessory2 + splitCharAvatar.ToString();
		saveString += ad.decoration + splitCharAvatar.ToString();
		saveString += ad.food + splitCharAvatar.ToString();
		saveString += ad.cushion + splitCharAvatar.ToString();
		SaveData.OnlineIcon = saveString;
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Builds the change-panel avatar from the saved icon once, at twice the prefab scale and at
	/// the origin of avatarChageParentObject. Later calls do nothing while it exists.
	/// </summary>
	private void ChageAvatarGenerate()
	{
		if( avatarItemChange == null )
		{
			// アバター生成
			AvatarData avatarData = AvatarManager.AvatarLoad( SaveData.OnlineIcon , SaveData.OnlineIconSexType );
			AvatarItem avatarItem = Instantiate( myPageDataPrefab.avatarItem );
			avatarItem.transform.parent = avatarChageParentObject.transform;
			avatarItem.transform.localScale = myPageDataPrefab.avatarItem.transform.localScale * 2;
			avatarItem.transform.localPosition = Vector3.zero;
			avatarItem.Initialize( avatarData , false , false );
			avatarItem.gameObject.SetActive(true);
			this.avatarItemChange = avatarItem;
		}
	}

	//アバターチェンジシーンへ移行
	public void AvatarChangeSceneButton()
	{
		SceneChanger.SceneChangeStart( ShogiSingleton.SceneName.AvatarChange.ToString() );
	}

	//アバターショップシーンへ移行
	public void AvatarShopSceneButton()
	{
		SceneChanger.SceneChangeStart( ShogiSingleton.SceneName.AvatarShop.ToString() );
	}

	#region 無料Vip

	//無料Vipかどうか判定
	private void FreeVipJudge()
	{
		// Neither a VIP nor a user who has used the trial gets the badge or texts updated; both
		// early returns leave the UI as it was.
		if( SaveData.IsVip == true )
		{
			return;
		}

		if( SaveData.TrialVipUsed == 1 )
		{
			return;
		}

		// A FreeVip value of 1 shows the badge with sprite 0, 2 loads sprite 1 but keeps the badge
		// hidden, and any other value hides it.
		if( ServerSave.FreeVip == 1 )
		{
			freeVipIcon.sprite = freeVipSpriteList[0];
			freeVipIcon.transform.parent.gameObject.SetActive(true);
		}
		else if( ServerSave.FreeVip == 2 )
		{
			freeVipIcon.sprite = freeVipSpriteList[1];
			freeVipIcon.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			freeVipIcon.transform.parent.gameObject.SetActive(false);
		}

		//テキストセット
		if( Language.NowLanguage == Language.LANGUAGE.Japanese )
		{
			// The texts come from ServerSave for each language, with the Chinese set used for
			// every language but Japanese and English. They are filled whatever the badge state.
			freeVipTitleText.text = ServerSave.FreeVipTitleJP;
			freeVipMessageText.text = ServerSave.FreeVipMessageJP;
			freeVipAttentionText.text = ServerSave.FreeVipAttentionJP;
		}
		else if( Language.NowLanguage == Language.LANGUAGE.English )
		{
			freeVipTitleText.text = ServerSave.FreeVipTitleUS;
			freeVipMessageText.text = ServerSave.FreeVipMessageUS;
			freeVipAttentionText.text = ServerSave.FreeVipAttentionUS;
		}
		else
		{
			freeVipTitleText.text = ServerSave.FreeVipTitleCN;
			freeVipMessageText.text = ServerSave.FreeVipMessageCN;
			freeVipAttentionText.text = ServerSave.FreeVipAttentionCN;
		}
	}

	#endregion

	#region VIP説明
	/// <summary>
	/// Creates the comparison rows on the first open only and reuses them after that; every call
	/// shows the dialog.
	/// </summary>
	public void VipDescriptionOpenButton()
	{
		if( vipDescriptionItemList == null || vipDescriptionItemList.Count == 0 )
		{
			vipDescriptionItemList = new List<VipDescriptionItem>();
			vipDescriptionItem.gameObject.SetActive(false);
			for( int i = 0; i < vipDescriptionMasterList.Count ; ++i )
			{
				VipDescriptionItem vipd = Instantiate( vipDescriptionItem );
				vipd.transform.parent = vipDescriptionItem.transform.parent;
				vipd.transform.localScale = vipDescriptionItem.transform.localScale;
				vipd.transform.localPosition = vipDescriptionItem.transform.localPosition;

				// Each master entry holds an id, a second value that is 0 in every row, and the
				// feature name in Japanese, English and Chinese. Two value triples follow in the
				// same language order. In rows such as 7, 9 and 12, the first triple holds the
				// limited values and the second the full ones.
				vipd.Initialize( vipDescriptionMasterList[i] );
				vipd.gameObject.SetActive(true);

				vipDescriptionItemList.Add( vipd );
			}

		}
		vipDescriptionDialog.gameObject.SetActive(true);
	}
	#endregion

	/// <summary>
	/// Hides the limit panel for a VIP or while OnlineUnlimitedManager reports unlimited play.
	/// Otherwise it shows the remaining count, enlarged with a size tag.
	/// </summary>
	private void OnlineBattleTimeInitialize()
	{
		if( SaveData.IsVip == true || OnlineUnlimitedManager.OnlineUnlimitedNow == true )
		{
			onlineBattleTimeText.gameObject.transform.parent.gameObject.SetActive( false );
		}
		else
		{
			string limitString = "オンライン残り";
			string limitFinishString = "回";

			// Every language but Japanese, Chinese included, uses the English prefix with no
			// suffix. With 2 games left that gives "Online limit <size=37>2</size>"; in Japanese
			// it gives "オンライン残り<size=37>2</size>回".
			if( Language.NowLanguage != Language.LANGUAGE.Japanese )
			{
				limitString = "Online limit ";
				limitFinishString = string.Empty;
			}

			if( Language.NowLanguage == Language.LANGUAGE.Chinese )
			{
				if( FontManager.Incetanse != null )
				{
					FontManager.Incetanse.ChinieseSet( ref onlineBattleTimeText );
				}
			}
			onlineBattleTimeText.text = limitString + "<size=37>" + SaveData.OnlineBattleLimitRest + "</size>" + limitFinishString;
			onlineBattleTimeText.gameObject.transform.parent.gameObject.SetActive( true );
		}
	}
}
