/*
 * Bootstraps the app: the object persists across scenes, the ad SDK and language are set up, a
 * server user is registered on first run or logged in afterwards, and referrer and analytics data
 * are sent with that user's id. Initialize repeats the language, id-migration, user and SDK steps
 * of Awake without re-creating the ad manager or touching the iOS object, frame rate or dialog
 * animators. RegisterEnd tells other code when the user step has gone through. OnLevelWasLoaded
 * shows or closes the banner on each scene load according to VIP status and scene.
 */
using JALNEDOR;
using System;
using UnityEngine;

public class MainManager : MonoBehaviour
{
	/// <summary>
	/// Reassigned by each Awake, so the most recently awakened instance is the one referenced.
	/// </summary>
	public static MainManager Instance = null;
    [SerializeField]
    private AdBanner banner;

    public GameObject loadingObject;

    [SerializeField]
    private GameObject iOSManager;

	[SerializeField] private Animator dialogFrameOpenAnim;
	[SerializeField] private Animator dialogFrameCloseAnim;
	[SerializeField] private Animator dialogFilterOpenAnim;
	[SerializeField] private Animator dialogFilterCloseAnim;

	public MoPubInitManager moPubInitManager;
	/// <summary>
	/// Static and created once, so every instance and Initialize work with the same user object.
	/// </summary>
	private static JALNEDOR.User _user = new JALNEDOR.User();
	public static JALNEDOR.User User
	{
		get
		{
			return _user;
		}
	}
    /// <summary>
    /// On a first run it turns true only inside the register success callback; with a stored id it
    /// is set before the login request is even sent, so it does not mean login succeeded.
    /// </summary>
    public static bool RegisterEnd = false;


    private void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);

        moPubInitManager = new MoPubInitManager();
        moPubInitManager.Initialize();
        
        Language.SetLanguage(); 
        Language.SetKomaLanguage();

        //互換処理、古いセーブデータの場合は移行
        if (string.IsNullOrEmpty(SaveData.OldGenerateId))
        {
            if (!string.IsNullOrEmpty(SaveData.GenerateId))
            {
                // Copies the current id into OldGenerateId only while OldGenerateId is still
                // empty. PlayerPrefs.Save writes preferences to disk at once rather than at a
                // normal exit.
                SaveData.OldGenerateId = SaveData.GenerateId;
                PlayerPrefs.Save();
            }
        }

        JALNEDOR.Referrer rf = new JALNEDOR.Referrer();

        //CodeFramework
        if (string.IsNullOrEmpty(User.GenerateId))
        {
            UpdateContentsDialog.FirstLogin = true;//初回:true
            // Register gets null as its failure callback, so on failure RegisterEnd stays false
            // and no id is stored or sent to analytics.
            User.Register(
                (UserJson json) =>
                {
                    //ユーザータイプでもflyerでもなかった場合
                    rf.SendReferrerTypeUser(json.user.generateId);

                    // Firebase receives the server-issued id before the empty check below, so it
                    // is passed even when empty.
                    InitializeFirebase(json.user.generateId);

                    if (!string.IsNullOrEmpty(json.user.generateId))
                    {
                        SaveData.GenerateId = json.user.generateId;
                        Debug.Log("<color=#00ff7f>【GenerateID】 " + SaveData.GenerateId + "</color>");
                    }
                    RegisterEnd = true;
                },
                null);
        }
        else
        {
            RegisterEnd = true;
            User.Login(
                (UserJson json) =>
                {
                    Debug.Log("<color=#00ff7f>【GenerateID】 " + SaveData.GenerateId + "</color>");
                    Debug.Log("【ユーザーログイン】 成功");
                },
                () =>
                {
                    Debug.Log("<color=#00ff7f>【GenerateID】 " + SaveData.GenerateId + "</color>");
                    Debug.Log("<color=yellow>【ユーザーログイン】 失敗 : サーバーの状態と、userテーブルに該当のIDがあるかを確認してください</color>");
                });

            // These calls run right after the login request is sent, not after it answers, using
            // the id already held.
            rf.SendReferrerTypeUser(User.GenerateId);

            InitializeFirebase(User.GenerateId);

            //保険
            if (!string.IsNullOrEmpty(User.GenerateId))
            {
                SaveData.GenerateId = User.GenerateId;
            }
        }

		AppLovin.InitializeSdk ();

		iOSManager.gameObject.SetActive (false);

        var cm = new ContinuousMeasurement(8, 24, "Login_8_24");
        cm.Measure();

        SetDialogAnimationData();

        //FPS関連
        QualitySettings.vSyncCount = 0;
        // targetFrameRate only takes effect when vSyncCount is 0, which is why vSync is turned off
        // first.
        Application.targetFrameRate = 60;
    }

    private void Start()
    {
        banner.Initialize();
        // The banner is set up and then closed at once for VIP users; for others it is left as
        // Initialize leaves it.
        BannerOff();
    }

    private void InitializeFirebase(string userId)
    {
        // Wrapped in a delegate so it can run either immediately or from the continuation after
        // dependencies are fixed.
        System.Action initialize = () =>
        {
           Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
            Firebase.Analytics.FirebaseAnalytics.SetUserProperty(Firebase.Analytics.FirebaseAnalytics.UserPropertySignUpMethod, "Google");
            Firebase.Analytics.FirebaseAnalytics.SetUserId(userId);

            Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventLogin);
         };

		var dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
		if (dependencyStatus == Firebase.DependencyStatus.Available)
		{
            initialize.Invoke();
        }
        else
        {
            // The continuation may run off the main thread; if dependencies are still unavailable,
            // only an error is logged and the setup delegate never runs.
            Firebase.FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
            {
                dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
                if (dependencyStatus == Firebase.DependencyStatus.Available)
                {
                    initialize.Invoke();
                }
                else
                {
                    UnityEngine.Debug.LogError(
                      "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            });
        }
    }

    //ひとまずバナー広告関連
    void OnLevelWasLoaded()
    {
        if (SaveData.IsVip)
        {
            banner.Close();
        }
        else if (Application.loadedLevelName == ShogiSingleton.SceneName.OnlineGame.ToString() || Application.loadedLevelName == ShogiSingleton.SceneName.OnlineKansouGame.ToString())
        {
            // In online scenes the banner is closed only when the server flag OnlineBannarActive
            // is 0. Otherwise it is neither closed nor shown, so it keeps its state from the
            // previous scene.
            if (SaveData.OnlineBannarActive == 0)
            {
                banner.Close();
            }
        }

        //通常はバナー広告を表示する
        else
        { 
            banner.Show();
        }
    }

    public void BannerOff()
    {
        if (SaveData.IsVip)
        {
            banner.Close();
        }
    }

    //データを再読み込み
    public void Initialize()
    {
       
        Language.SetLanguage();
		Language.SetKomaLanguage();

		//互換処理、古いセーブデータの場合は移行
		if (string.IsNullOrEmpty (SaveData.OldGenerateId)) {
			if (!string.IsNullOrEmpty (SaveData.GenerateId)) {
				SaveData.OldGenerateId = SaveData.GenerateId;
				PlayerPrefs.Save ();
			}
		}

		JALNEDOR.Referrer rf = new JALNEDOR.Referrer ();

		//CodeFramework
		if (string.IsNullOrEmpty (User.GenerateId)) {
			UpdateContentsDialog.FirstLogin = true;//初回:true
			User.Register (
				(UserJson json) => {
					//ユーザータイプでもflyerでもなかった場合
					rf.SendReferrerTypeUser (json.user.generateId);

					InitializeFirebase (json.user.generateId);

					if (!string.IsNullOrEmpty (json.user.generateId)) {
						SaveData.GenerateId = json.user.generateId;
						Debug.Log ("<color=#00ff7f>【GenerateID】 " + SaveData.GenerateId + "</color>");
					}
                    RegisterEnd = true;
				},
				null);
		} else {
            RegisterEnd = true;
            User.Login (
				(UserJson json) => {
					Debug.Log ("<color=#00ff7f>【GenerateID】 " + SaveData.GenerateId + "</color>");
					Debug.Log ("【ユーザーログイン】 成功");
				},
				() => {
					Debug.Log ("<color=#00ff7f>【GenerateID】 " + SaveData.GenerateId + "</color>");
					Debug.Log ("<color=yellow>【ユーザーログイン】 失敗 : サーバーの状態と、userテーブルに該当のIDがあるかを確認してください</color>");
				});

			rf.SendReferrerTypeUser (User.GenerateId);

			InitializeFirebase (User.GenerateId);

			//保険
			if (!string.IsNullOrEmpty (User.GenerateId)) {
				SaveData.GenerateId = User.GenerateId;
			}
		}

		AppLovin.InitializeSdk ();

        // The login measurement also runs again on every Initialize.
        var cm = new ContinuousMeasurement(8, 24, "Login_8_24");
        cm.Measure();
    }


	private void SetDialogAnimationData()
	{
		// Copies the inspector animators into DialogOpenClose's static fields so dialog code can
		// use them without a reference to this object.
		DialogOpenClose.dialogFrameOpenAnim = dialogFrameOpenAnim;
		DialogOpenClose.dialogFrameCloseAnim = dialogFrameCloseAnim;
		DialogOpenClose.dialogFilterOpenAnim = dialogFilterOpenAnim;
		DialogOpenClose.dialogFilterCloseAnim = dialogFilterCloseAnim;
	}
}
