/*
 * Loads a kifu record from the server by the ID typed into the input field. The callbacks store
 * the record and ID in static `JosekiLearn` fields, and `KifuPlayGo` only changes to the learning
 * scene once such a record exists. A debug path reads a comma-separated list of IDs and loads them
 * one after another: each success callback appends checkmate statistics to `debugLoadString` and
 * starts the next request. A context-menu coroutine does the same kind of pass over the local
 * `StageData` records, adds a kifu consistency check, and writes the rows to a CSV file.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PlaySetUpで棋譜再生の設定をするクラス
/// </summary>
public class JosekiLearnSetUpManager : MonoBehaviour
{
    /// <summary>
    /// 棋譜のIDを入力するフィールド
    /// </summary>
    [SerializeField]
    protected InputField idInputField;
    /// <summary>
    /// デバッグ用表示
    /// </summary>
    [SerializeField]
    protected Text dataText;
    /// <summary>
    /// 成功させたら表示するボタン
    /// </summary>
    [SerializeField]
    protected Button successButton;
    /// <summary>
    /// 現在設定している棋譜ID
    /// </summary>
    protected int id;

    /// <summary>
    /// 開始処理
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// 棋譜のデータをロードする
    /// </summary>
    public void LoadData()
    {
        // 値が入っていたら
        if (int.TryParse(idInputField.text, out int intValue))
        {
            // 戦法を開始する
            LoadData(intValue, LoadSuccess, LoadFailure);
        }
    }

    /// <summary>
    /// 棋譜のデータをロードする
    /// </summary>
    public void LoadData(int value,System.Action<KifuData> success, System.Action<int> failure)
    {
        // サーバーからの取得
        BoardGame.ServerSend.LoadKifuDataFromId(value, success, failure);
        // Remembered so that `LoadSuccess` can copy the requested ID into `JosekiLearn.id` along
        // with the data.
        id = value;
    }

    /// <summary>
    /// 成功したとき
    /// </summary>
    /// <param name="data"></param>
    public void LoadSuccess(KifuData data)
    {
        // 文章を記録
        dataText.text = "ロードに成功したよ";
        // These statics carry the loaded record out of this component; `KifuPlayGo` refuses to
        // change scene while `JosekiLearn.kifuData` is still null.
        JosekiLearn.kifuData = data;
        JosekiLearn.id = id;
        // The button reference is optional, so both callbacks check it before toggling it.
        if (successButton)
        {
            successButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// ロードに失敗した時
    /// </summary>
    public void LoadFailure(int result)
    {
        // 失敗
        if (result == 0)
        {
            // A result code of 0 covers both a communication error and a missing record; every
            // other code is reported as a malformed kifu.
            dataText.text = "通信エラーまたは該当の棋譜データが無いよ";
        }
        else
        {
            dataText.text = "棋譜の形式が正しくないよ";
        }
        if (successButton)
        {
            // Hidden on failure, so a success button left over from an earlier load cannot start
            // play.
            successButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Startボタンを押して、FreeActionを始める
    /// </summary>
    public void KifuPlayGo()
    {
        // Without a successfully loaded record, pressing Start does nothing.
        if (JosekiLearn.kifuData != null)
        {
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.JosekiLearn.ToString());
        }
    }

    /// <summary>
    /// タイトルに戻る
    /// </summary>
    public void Title()
    {
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
    }

    /// <summary>
    /// 文字列をアンダーバーで分ける
    /// </summary>
    private static readonly char arraySplit = '_';

    /// <summary>
    /// 文字列をカンマで分ける
    /// </summary>
    private static readonly char dataSplit = ',';

    /// <summary>
    /// 棋譜のデータをロードする
    /// </summary>
    public void LoadDataDebug()
    {
        // 文字列をリストに変更
        debugInt = new System.Collections.Generic.List<int>();
        // Resets the batch state, so each press starts a fresh run from the first ID.
        debugLoadString = string.Empty;
        debugCount = 0;
        if (!string.IsNullOrEmpty(idInputField.text))
        {
            // Strips CRLF line breaks, so input pasted over several lines such as "12,\r\n34"
            // becomes "12,34" before splitting.
            idInputField.text = idInputField.text.Replace("\r\n", string.Empty);
            string[] strings = idInputField.text.Split(dataSplit);
            for (int i = 0; i < strings.Length; i++)
            {
                // Empty pieces are skipped, so a trailing comma in "12,34," yields just [12, 34].
                if (!string.IsNullOrEmpty(strings[i]))
                {
                    // int.Parse throws a FormatException on any piece that is not an integer, such
                    // as "12a".
                    debugInt.Add(int.Parse(strings[i]));
                }
            }
        }

        // 最初のデータをロード
        if (debugCount < debugInt.Count) LoadDataDebug(debugInt[debugCount], LoadSuccessDebug, LoadFailure);
    }

    /// <summary>
    /// 棋譜のデータをロードする
    /// </summary>
    public void LoadDataDebug(int value, System.Action<KifuData> success, System.Action<int> failure)
    {
        // サーバーからの取得
        BoardGame.ServerSend.LoadKifuDataFromId(value, success, failure);
        id = value;
    }

    /// <summary>
    /// 成功したとき
    /// </summary>
    /// <param name="data"></param>
    public void LoadSuccessDebug(KifuData data)
    {
        // 文章を記録
        dataText.text = "ロードに成功したよ";
        string debugLoadStringSub = string.Empty;

        debugLoadStringSub = string.Empty;
        // 詰みの値でのリスト
        System.Collections.Generic.List<CheckmateFilter.CheckmateInfo> checkMateInfoList = CheckmateFilter.Extract(data, false);
        for (int i = 0; i < checkMateInfoList.Count; i++)
        {
            // Each CheckmateInfo adds nine comma-separated values, all on the same output line.
            debugLoadStringSub += checkMateInfoList[i].checkmateCount.ToString() + ", ";
            debugLoadStringSub += checkMateInfoList[i].checkmateDepth.ToString() + ", ";
            debugLoadStringSub += checkMateInfoList[i].startMoveCount.ToString() + ", ";
            debugLoadStringSub += checkMateInfoList[i].aiLevel.ToString() + ", ";
            debugLoadStringSub += checkMateInfoList[i].playTime.ToString() + ", ";
            debugLoadStringSub += checkMateInfoList[i].moveCount.ToString() + ", ";
            debugLoadStringSub += checkMateInfoList[i].playerTurn.ToString() + ", ";
            debugLoadStringSub += checkMateInfoList[i].playerResult.ToString() + ", ";
            debugLoadStringSub += checkMateInfoList[i].handTypeCount.ToString() + ", ";
        }

        // One line per loaded kifu, however many checkmate entries it produced.
        debugLoadString += debugLoadStringSub + "\n";

        // The next request is sent from inside this success callback, so the loads run strictly
        // one at a time. The failure callback is the plain `LoadFailure`, which does not advance
        // debugCount, so one failed ID ends the chain.
        debugCount++;

        // 次のデータをロード
        if (debugCount < debugInt.Count) LoadDataDebug(debugInt[debugCount], LoadSuccessDebug, LoadFailure);

        if (successButton)
        {
            successButton.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// 文字列
    /// </summary>
    public string debugLoadString;

    /// <summary>
    /// カウント
    /// </summary>
    private int debugCount;

    /// <summary>
    /// データのID配列
    /// </summary>
    private System.Collections.Generic.List<int> debugInt = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Exposed in the Inspector context menu so the export can be run from the editor.
    /// </summary>
    [ContextMenu("CreateTest")]
    public void CreateTest()
    {
        StartCoroutine(CreateCyecle());
    }

    /// <summary>
    /// Handles one StageData record per frame by yielding null after each. It reuses debugCount as
    /// its index, so it must not run together with the `LoadDataDebug` chain.
    /// </summary>
    System.Collections.IEnumerator CreateCyecle()
    {
        KifuData[] stageData = StageData.KifuStageData();

        string data = string.Empty;
        // Header row for the CSV; unlike the debug string, each data row starts with gameID.
        data = ("id, checkmateCount,\tcheckmateDepth, startMoveCount, aiLevel, playTime, moveCount, playerTurn, playerResult, handTypeCount, \n");

        debugCount = 0;
        while (debugCount < stageData.Length)
        {

            string addSting = string.Empty;
            // 詰みの値でのリスト
            System.Collections.Generic.List<CheckmateFilter.CheckmateInfo> checkMateInfoList = CheckmateFilter.Extract(stageData[debugCount], false);
            for (int i = 0; i < checkMateInfoList.Count; i++)
            {
                addSting += checkMateInfoList[i].gameID.ToString() + ", ";
                addSting += checkMateInfoList[i].checkmateCount.ToString() + ", ";
                addSting += checkMateInfoList[i].checkmateDepth.ToString() + ", ";
                addSting += checkMateInfoList[i].startMoveCount.ToString() + ", ";
                addSting += checkMateInfoList[i].aiLevel.ToString() + ", ";
                addSting += checkMateInfoList[i].playTime.ToString() + ", ";
                addSting += checkMateInfoList[i].moveCount.ToString() + ", ";
                addSting += checkMateInfoList[i].playerTurn.ToString() + ", ";
                addSting += checkMateInfoList[i].playerResult.ToString() + ", ";
                addSting += checkMateInfoList[i].handTypeCount.ToString() + ", ";
            }

            // A non-empty result from the check is appended to the row after a marker.
            string s = KifuCheck.AllPossibleCheck(stageData[debugCount].kifu);

            addSting += string.IsNullOrEmpty(s) ? string.Empty : "棋譜に問題あり" + s;
            data += addSting + "\n";

            debugCount++;
            Debug.Log(debugCount + "Count");
            yield return null;
        }

        // The file is written only once, after every record has been processed.
        TextSave(data);
        Debug.Log("終わった！！");
    }

    /// <summary>
    /// string型をDateTimeに変換
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    private System.DateTime StringToDateTime(string s)
    {
        return new System.DateTime();
    }

    /// <summary>
    /// テキストに保存
    /// </summary>
    /// <param name="txt">文字</param>
    public void TextSave(string txt)
    {
        // Opened with append set to false, so each run replaces LogData.csv under the _DebugObject
        // folder in Application.dataPath.
        System.IO.StreamWriter sw = new System.IO.StreamWriter(Application.dataPath + "/_DebugObject/LogData.csv", false);
        sw.WriteLine(txt);
        sw.Flush();
        sw.Close();
    }
}
