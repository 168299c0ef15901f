/*
 * Runs the daily login bonus. A seven-day reward table decides whether each day of a repeating
 * week gives coins (Sakin) or gold (Diamond), the dialog shows the reward and login counts in
 * Japanese, English or Chinese, and seven egg icons mark the claimed days. BonusLogin only stores
 * the time and sets a static flag; the next Update calls Login, so the grant runs inside the frame
 * loop. Login compares calendar dates with the saved LoginBonusGetDate: on a new day it resets
 * daily allowances, advances the counters and grants the reward, and it redraws the eggs in every
 * case. Update later switches today's egg to its opened look after a frame-counted delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class LoginBonusManager : MonoBehaviour
{
    /// <summary>
    /// LoginBonusList is the active table, set in Start to LoginBonus1List before seven total
    /// logins and to LoginBonus2List after.
    /// </summary>
    public static List<DLB> LoginBonusList = new List<DLB>();
    public static List<DLB> LoginBonus1List = new List<DLB>();
    public static List<DLB> LoginBonus2List = new List<DLB>();

    public static DateTime LoginTime;
    public static bool LoginFlg = false;

    /// <summary>
    /// Indexed by (int)GiftType, so index 0 is the coin name and index 1 the gold name in each
    /// language.
    /// </summary>
    public static String[] jpItemNameString = new String[] { "銅貨", "小判" };
    public static String[] usItemNameString = new String[] { "Coin", "Gold" };
    public static String[] cnItemNameString = new String[] { "铜币", "小判" };

    /// <summary>
    /// The numeric values double as indices into the name arrays and giftSpriteList, so the enum
    /// order must match both.
    /// </summary>
    public enum GiftType
    {
        Coin = 0,
        Gold = 1,
    }

    public class DLB
    {
        public GiftType giftType = GiftType.Coin;
        public int giftNum = 1;

        public DLB(GiftType giftType, int giftNum)
        {
            this.giftType = giftType;
            this.giftNum = giftNum;
        }
    }

    [SerializeField]
    GameObject LoginBonusDialog;
    [SerializeField]
    Image coinGetImage;
    [SerializeField]
    Text coinGetNumText;
    [SerializeField]
    Text totalText;
    [SerializeField]
    Text continuousText;
    [SerializeField]
    Text coinGetText;
    [SerializeField]
    GameObject bonusEffect;
    [SerializeField]
    GameObject pinkBack;
    /// <summary>
    /// One icon per cycle day; index i is day i + 1 of ContinuousLoginSub.
    /// </summary>
    [SerializeField]
    LoginBonusIcon[] bonusCoin = new LoginBonusIcon[7];
    LoginBonusIcon nowIcon;
    int continiousKeep;
    /// <summary>
    /// Drops by 0.05 per frame rather than per second, so after Login sets it to 1.0 the egg opens
    /// on about the 41st frame, once it is below -1.
    /// </summary>
    float timer = 0.0f;
    //ゆっくりタマゴを開けるためのタイマー

    bool loginFlg = false;

    public List<Sprite> giftSpriteList = new List<Sprite>();

    [SerializeField]
    GameObject moneyBonusParent;
    [SerializeField]
    UnityEngine.UI.Text moneyDummy;

    float dummyCoin = 0.0f;

    bool countFlg;

    bool finalFlg;

    float finaltimer;

    // Use this for initialization
    void Start()
    {
        #region ログインボーナスリスト
        LoginBonus1List.Add(new DLB(GiftType.Coin, 1));
        LoginBonus1List.Add(new DLB(GiftType.Coin, 1));
        LoginBonus1List.Add(new DLB(GiftType.Gold, 1));
        LoginBonus1List.Add(new DLB(GiftType.Coin, 1));
        LoginBonus1List.Add(new DLB(GiftType.Coin, 1));
        LoginBonus1List.Add(new DLB(GiftType.Gold, 1));
        LoginBonus1List.Add(new DLB(GiftType.Gold, 3));

        LoginBonus2List.Add(new DLB(GiftType.Coin, 1));
        LoginBonus2List.Add(new DLB(GiftType.Coin, 1));
        LoginBonus2List.Add(new DLB(GiftType.Gold, 1));
        LoginBonus2List.Add(new DLB(GiftType.Coin, 1));
        LoginBonus2List.Add(new DLB(GiftType.Coin, 1));
        LoginBonus2List.Add(new DLB(GiftType.Gold, 1));
        LoginBonus2List.Add(new DLB(GiftType.Gold, 3));
        #endregion

        #region ログインボーナスリスト
        LoginBonusList = new List<DLB>();
        // Read before today's Login adds to TotalLogin, so the day that reaches seven still uses
        // the first table.
        if (SaveData.TotalLogin < 7)
        {
            LoginBonusList = LoginBonus1List;
        }
        else
        {
            LoginBonusList = LoginBonus2List;
        }

        //アイコンの設定
        for (int i = 0, len = bonusCoin.Length; i < len; i++)
        {
            if (bonusCoin[i] == null)
            {
                continue;
            }
            // Reads LoginBonusList at each icon index, so the table needs at least as many entries
            // as there are icons.
            bonusCoin[i].numText.text = "x" + LoginBonusList[i].giftNum;
            bonusCoin[i].giftImage.sprite = giftSpriteList[(int)LoginBonusList[i].giftType];
        }
        #endregion

        // Login sets the timer to the same value again when it runs.
        timer = 1.0f;
    }


    void Login(DateTime today)
    {

        loginFlg = true;
        timer = 1.0f;

        if (LoginBonusDialog.activeSelf)
        {
            LoginBonusDialog.SetActive(false);
        }




        // With FirstLoginAction at 0, the stored date becomes the DateTime default, year 1. The
        // gap then spans many days, so a bonus is granted and the streak restarts.
        if (SaveData.FirstLoginAction == 0)
        {
            DateTime defaultDate = new DateTime();
            SaveData.LoginBonusGetDate = defaultDate.ToString();
        }

        DateTime day = DateTime.Parse(SaveData.LoginBonusGetDate);

        // Dropping the time of day makes span.Days count calendar days; 23:50 and 00:10 the next
        // day give 1.
        day = new DateTime(day.Year, day.Month, day.Day);
        today = new DateTime(today.Year, today.Month, today.Day);

        TimeSpan span = today - day;

        // An empty table returns before any grant or egg redraw, after the dialog has already been
        // hidden.
        if (LoginBonusList == null || LoginBonusList.Count <= 0)
        {
            return;
        }

        // A gap of 0 (same day) or a negative one (clock set back) skips the grant and the dialog
        // but still redraws the eggs below.
        if (span.Days > 0)
        {
            #region 復活系パッチ
            //毎日ログインしたら広告が見られる
            ServerSave.ServerVideoMattaOneDay = ServerSave.ServerVideoMattaDayLimit;

            PetitVipManager.Repair();

            ServerSave.KobanUseOnlineDayRest = ServerSave.KobanUseOnlineDayLimit;
            #endregion

            SaveData.FirstLoginAction = 1;

            // ContinuousLogin counts the days in a row and a missed day starts it again, while
            // ContinuousLoginSub cycles 1 to 7 and picks the reward. For example, a stored value
            // of 7 becomes 8 and wraps to 1.
            if (span.Days > 1)
            {
                // A gap of two or more days means at least one missed day, so both counters
                // restart and the increments below make them 1.
                SaveData.ContinuousLogin = 0;
                SaveData.ContinuousLoginSub = 0;
            }
            SaveData.ContinuousLogin++;
            SaveData.ContinuousLoginSub++;
            if (SaveData.ContinuousLoginSub >= 8)
            {
                SaveData.ContinuousLoginSub = 1;
            }
            SaveData.LoginBonusGetDate = today.ToString();

            SaveData.TotalLogin += 1;


            //毎回ログインの時のプログラム
            DLB nowLoginBonus = LoginBonusList[SaveData.ContinuousLoginSub - 1];
            // ContinuousLoginSub is 1 to 7 here, so the table index is 0 to 6.
            int giftType = (int)nowLoginBonus.giftType;
            int giftNum = nowLoginBonus.giftNum;

            //そのものの表示名
            string itemNameString = string.Empty;

            //通貨系
            coinGetImage.sprite = giftSpriteList[(int)nowLoginBonus.giftType];

            coinGetNumText.text = "+" + giftNum.ToString();

            //国際化対応
            switch (Language.NowLanguage)
            {
                // Any language without its own case falls back to the Japanese names and texts.
                case Language.LANGUAGE.Japanese:
                    itemNameString = jpItemNameString[giftType];
                    break;
                case Language.LANGUAGE.English:
                    itemNameString = usItemNameString[giftType];
                    break;
                case Language.LANGUAGE.Chinese:
                    itemNameString = cnItemNameString[giftType];
                    break;
                default:
                    itemNameString = jpItemNameString[giftType];
                    break;
            }

            // Coins go to Sakin and gold goes to Diamond; no other gift type is credited.
            switch (giftType)
            {
                #region ゲーム変数設定
                case (int)GiftType.Coin:
                    SaveData.Sakin += giftNum;
                    break;
                case (int)GiftType.Gold:
                    SaveData.Diamond += giftNum;
                    break;
                #endregion
            }

            #region ログイン表示などのデータ
            switch (Language.NowLanguage)
            {
                case Language.LANGUAGE.Japanese:
                    totalText.text = "通算ログイン\n" + SaveData.TotalLogin + "日目";

                    continuousText.text = "連続ログイン日数 " + SaveData.ContinuousLogin + "日目";

                    coinGetText.text = itemNameString + "を" + giftNum + "個ゲットしました！";

                    break;
                case Language.LANGUAGE.English:
                    totalText.text = "Login Day " + SaveData.TotalLogin + " !";

                    continuousText.text = "Consecutive Login Bonus!  Login Day " + SaveData.ContinuousLogin + " !";

                    coinGetText.text = "You got " + giftNum + " " + itemNameString + " !";

                    break;
                case Language.LANGUAGE.Chinese:
                    // The Chinese font is applied to the three labels before their Chinese text is
                    // set.
                    if (FontManager.Incetanse != null)
                    {
                        FontManager.Incetanse.ChinieseSet(ref totalText);
                        FontManager.Incetanse.ChinieseSet(ref continuousText);
                        FontManager.Incetanse.ChinieseSet(ref coinGetText);
                    }

                    totalText.text = "合计登录\n" + "第" + SaveData.TotalLogin + "天";

                    continuousText.text = "连续登录" + " 第" + SaveData.ContinuousLogin + "天";

                    coinGetText.text = "你有" + giftNum + itemNameString;

                    break;
                default:
                    totalText.text = "通算ログイン\n" + SaveData.TotalLogin + "日目";

                    continuousText.text = "連続ログイン日数 " + SaveData.ContinuousLogin + "日目";

                    coinGetText.text = itemNameString + "を" + giftNum + "個ゲットしました！";
                    break;
            }

            #endregion

            if (!LoginBonusDialog.activeSelf)
            {
                LoginBonusDialog.SetActive(true);
            }
        }

        #region 連続ログインテイル表示
        // Gives the zero-based day within the week: a streak of 14 gives 6 and a streak of 9 gives
        // 1.
        if (SaveData.ContinuousLogin % 7 == 0)
        {
            //金色を毎週７日に表示

            continiousKeep = 6;
        }
        else
        {
            //通常の鶏卵を表示

            continiousKeep = (SaveData.ContinuousLogin % 7) - 1;
        }

        // Eggs before today are shown opened (egg3), today's and later ones closed (egg1); Update
        // later turns today's into egg2.
        for (int i = 0, len = bonusCoin.Length; i < len; i++)
        {
            if (bonusCoin[i] == null)
            {
                continue;
            }
            if (i == SaveData.ContinuousLoginSub - 1)
            {
                nowIcon = bonusCoin[i];
            }
            if (i >= (SaveData.ContinuousLoginSub - 1))
            {
                nowIcon = bonusCoin[i];
                //中を隠すための鶏卵オープン
                bonusCoin[i].egg1.SetActive(true);
                bonusCoin[i].egg2.SetActive(false);
                bonusCoin[i].egg3.SetActive(false);
            }
            if (i < (SaveData.ContinuousLoginSub - 1))
            {
                //開けたことがある鶏卵
                bonusCoin[i].egg1.SetActive(false);
                bonusCoin[i].egg2.SetActive(false);
                bonusCoin[i].egg3.SetActive(true);
            }
        }
        #endregion




        #region 報酬からもらった鶏卵を非表示する
        // The reward under eggs already claimed is hidden; today's and later rewards stay visible.
        for (int i = 0, len = bonusCoin.Length; i < len; i++)
        {
            if (bonusCoin[i] == null)
            {
                continue;
            }
            if (i < (SaveData.ContinuousLoginSub - 1))
            {
                bonusCoin[i].coinParent.gameObject.SetActive(false);
            }
            else
            {
                bonusCoin[i].coinParent.gameObject.SetActive(true);
            }
        }
        #endregion


        // Flushes PlayerPrefs to disk once, after all the changes above.
        PlayerPrefs.Save();
    }

    void Update()
    {

        // The static flag is cleared before Login runs, so one BonusLogin call produces exactly
        // one Login.
        if (LoginFlg)
        {
            LoginFlg = false;

            Login(LoginTime);

            Debug.Log("【ログインボーナス判定】 判定時 " + LoginTime);
        }

        timer -= 0.05f;

        // Repeats every frame once past the threshold, keeping today's egg in its opened look.
        if (loginFlg && timer < -1.0f)
        {
            bonusCoin[SaveData.ContinuousLoginSub - 1].egg1.SetActive(false);
            bonusCoin[SaveData.ContinuousLoginSub - 1].egg2.SetActive(true);
            bonusCoin[SaveData.ContinuousLoginSub - 1].egg3.SetActive(false);
        }

    }

    public void CountStart()
    {
        countFlg = true;
    }

    /// <summary>
    /// Clearing FirstLoginAction makes Login treat the stored date as year 1, so a bonus is granted
    /// even on the same day and the streak starts again at 1.
    /// </summary>
    public void LoginBonusDebug()
    {
        SaveData.FirstLoginAction = 0;

        Login(DateTime.Now);
    }

    /// <summary>
    /// Can be called from any code; the work is deferred to this component's next Update, and if it
    /// is called twice before then, only the later time is used.
    /// </summary>
    public static void BonusLogin(DateTime loginTime)
    {
        LoginFlg = true;
        LoginTime = loginTime;
    }
}
