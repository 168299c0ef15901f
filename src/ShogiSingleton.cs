/*
 * Holds the app-wide settings, the stage manager and the opening-book data in one persistent
 * object. Awake keeps the first instance as the static instance, keeps it across scene loads, and
 * destroys any later copy. Start creates the StageManager, applies the sleep setting and starts a
 * coroutine that merges the lines of every JousekiData entry into
 * OpeningBookManager.bookDbDictionary, keyed by position. The static string tables hold display
 * names read by other screens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShogiSingleton : MonoBehaviour
{
    public static ShogiSingleton instance;
    public GameSetting gameSetting;
    public StageManager stageManager;
    public JousekiData[] jousekiData;
    private bool jousekiLoaded;

    /// <summary>
    /// Equals the entry count of each player string table below.
    /// </summary>
    public static int CpuLevelMax = 17;

    /// <summary>
    /// Index 0 is the human-player entry and indices 1 onward are CPU levels. The three tables are
    /// read in parallel by PlayerType value, so they must stay the same length.
    /// </summary>
    public static readonly string[] playerStrings = { "対人", "レベル入門", "レベル1", "レベル2", "レベル3", "レベル4", "レベル5", "レベル6", "レベル7", "レベル8", "レベル9", "レベル10", "レベル11", "レベル12", "レベル13", "レベル14", "レベル15"};
    public static readonly string[] enplayerStrings = { "VS", "Beginner", "Level 1", "Level 2", "Level 3", "Level 4", "Level 5", "Level 6", "Level 7", "Level 8", "Level 9", "Level 10", "Level 11", "Level 12", "Level 13", "Level 14", "Level 15" };
    public static readonly string[] cnplayerStrings = { "对人", "入门等级", "等級1", "等級2", "等級3", "等級4", "等級5", "等級6", "等級7", "等級8", "等級9", "等級10", "等級11", "等級12", "等級13", "等級14", "等級15" };

    public static readonly string[] cpuTacticsStrings = {"居飛車","居飛車穴熊"};
    public static readonly string[] encpuTacticsStrings = { "Static Rook", "Static Rook Bear-in-the-hole" };
    public static readonly string[] cncpuTacticsStrings = { "居飛車", "居飛車穴熊" };

    public enum SceneName
    {
        Title,
        NormalTikyokuSetup,
        NormalGame,
        GuidanceTikyokuSetUp,
        GuidanceGame,
        Setting,
        Record,
        KifuPlay,
        KifuplaySetUp,
        Help,
        TumeshogiSetUp,
        TumeshogiGame,
        StageSelect,
        KifuPlaySetUpDevelopMode,
        JosekiLearn,
        JosekiLearnSetUp,
        KansouGame,
        OnlineGame,
        MyPage,
        OnlineRecord,
        OnlineKansouGame,
        SenkeiRanking,
        OnlineSenkeiKifu,
        AvatarChange,
        AvatarShop,
        OnlineRanking,
        AvatarTry
    }

    void Awake()
    {
        if(instance != null)
        {
            // A later copy destroys its own GameObject, so instance always remains the first one
            // created.
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        stageManager = new StageManager();

        SleepSetting(gameSetting.notSleep);
        StartCoroutine(JousekiDataLoad());
    }
    public void SleepSetting(bool notSleep)
    {
        if(notSleep)
        {
            // NeverSleep keeps the screen on, while SystemSetting returns control to the device's
            // own timeout.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        else
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    //定跡データリストからSFENの値で検索する場合に使用
    public IEnumerator JousekiDataLoad()
    {
        OpeningBookManager.bookDbDictionary = new Dictionary<string, List<string>>();

        string result = string.Empty;
        List<string> stringInfo = new List<string>();
        for (int i = 0; i < jousekiData.Length; i++)
        {
            stringInfo.AddRange(jousekiData[i].bookDB);
        }
        // split a header: starts with 'sfen ' and puts into dict
        string header = "sfen ";
        // A line containing "sfen " is a position key, with every "sfen " removed, and each
        // following line up to the next such line is a move for it; the inner while advances i
        // past those lines. For example, ["sfen A", "m1", "m2", "sfen B"] gives A -> [m1, m2] and
        // then B -> [].
        for (int i = 0; i < stringInfo.Count; i++)
        {
            List<string> te = new List<string>();
            string board = stringInfo[i].Replace(header, string.Empty);
            while (i + 1 < stringInfo.Count && !stringInfo[i + 1].Contains(header))
                te.Add(stringInfo[++i]);

            // A position that appears more than once has its move lists merged instead of failing
            // on a duplicate key.
            if (OpeningBookManager.bookDbDictionary.ContainsKey(board))
            {
                OpeningBookManager.bookDbDictionary[board].AddRange(te.ToArray());
            }
            else
            {
                OpeningBookManager.bookDbDictionary.Add(board, te);
            }

            // Yields a frame whenever i is a multiple of 150 so the load is spread over several
            // frames; because i also jumps past move lines, some multiples are skipped.
            if (i % 150 == 0)
            {
                yield return null;
            }
        }

        jousekiLoaded = true;
        Debug.Log("定跡データのロード完了");
    }
}
