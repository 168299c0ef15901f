using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The title screen: the login of the day, the dialogs shown once the server has answered (notice,
/// update notes, rate), and the online button.
/// </summary>
public class TitleManager : MonoBehaviour
{
    /// <summary>
    /// Seconds until online play opens again.
    /// </summary>
    public static float OnlineRestoreTimer { get; set; }

    /// <summary>
    /// OnlineRestoreTimer runs (TitleLogin has set it).
    /// </summary>
    public static bool OnlineRestoreFlg { get; set; }

    /// <summary>
    /// The server's time at the start of the app: LoginTimer.NowDateTime adds the seconds run since.
    /// </summary>
    public static DateTime OnlineTimerDateTime { get; set; }

    /// <summary>
    /// Set to start online play as soon as the title opens.
    /// </summary>
    public static bool OnlineForceStart { get; set; }

    public static bool VipDebug { get; set; }

    /// <summary>
    /// TitleLogin has run, so the server's settings are in (or the server did not answer).
    /// </summary>
    private static bool loginEnd = false;

    [SerializeField]
    private NoticeManager noticeManager;
    [SerializeField]
    private UpdateContentsDialog updateContentsDialog;
    [SerializeField]
    private RateDialogTitle rateDialogTitle;
    [SerializeField]
    private MaintenanceManager maintenanceManager;
    [SerializeField]
    private DisconnectWarning disconnectWarning;
    [SerializeField]
    private GameObject onlineLimitDialog;
    [SerializeField]
    private LoadingObjectOnline loadingObjectOnline;

    private bool dialogChecked = false;

    /// <summary>
    /// The login of the day at the server's time now: the day's online games come back once the
    /// restore time (the next midnight) has passed.
    /// </summary>
    public static void TitleLogin(DateTime now)
    {
        OnlineTimerDateTime = now - new TimeSpan(0, 0, (int)LoginTimer.UsingTime);

        DateTime restore;
        if (!DateTime.TryParse(SaveData.OnlineBattleLimitTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out restore) || now >= restore)
        {
            SaveData.OnlineBattleLimitRest = SaveData.OnlineBattleLimitMax;
            restore = now.Date.AddDays(1);
            SaveData.OnlineBattleLimitTime = restore.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
            PlayerPrefs.Save();
        }
        OnlineRestoreTimer = (float)(restore - now).TotalSeconds;
        OnlineRestoreFlg = true;
        loginEnd = true;
    }

    private void Start()
    {
        maintenanceManager.gameObject.SetActive(false);
        disconnectWarning.gameObject.SetActive(false);
        onlineLimitDialog.SetActive(false);
        loadingObjectOnline.gameObject.SetActive(false);
        updateContentsDialog.gameObject.SetActive(false);

        // The restore time passed while the app ran.
        if (OnlineRestoreFlg && OnlineRestoreTimer <= 0)
        {
            TitleLogin(LoginTimer.NowDateTime);
        }
    }

    private void Update()
    {
        // The dialogs wait for the server's settings, which come with TitleLogin.
        if (!loginEnd || dialogChecked)
        {
            return;
        }
        dialogChecked = true;

        noticeManager.Initialize();
        updateContentsDialog.Initialize();
        rateDialogTitle.RateCheck();

        if (OnlineForceStart)
        {
            OnlineForceStart = false;
            OnlineButton();
        }
    }

    /// <summary>
    /// Starts the search for a rated opponent, unless there is no account, the server is in
    /// maintenance or newer than this app, online play is locked after disconnects, or the day's
    /// games are used up.
    /// </summary>
    public void OnlineButton()
    {
        if (string.IsNullOrEmpty(SaveData.GenerateId))
        {
            return;
        }
        if (SaveData.OnlineMaintenance == 1 || SaveData.OnlineServerVersion > SaveData.OnlineLocalVersion)
        {
            maintenanceManager.gameObject.SetActive(true);
            return;
        }
        if (DisconnectWarning.DisconnectLockJudge())
        {
            disconnectWarning.gameObject.SetActive(true);
            return;
        }
        if (!SaveData.IsVip && SaveData.OnlineBattleLimitRest <= 0 && !OnlineUnlimitedManager.OnlineUnlimitedNow)
        {
            onlineLimitDialog.SetActive(true);
            return;
        }

        loadingObjectOnline.gameObject.SetActive(true);
        NetworkManagerCustom.FriendReset();
        NetworkManagerCustom.Instance.FindInternetMatch();
    }
}
