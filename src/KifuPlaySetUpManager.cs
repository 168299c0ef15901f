/*
 * Fetches a game record by numeric ID through ServerSend and shows the outcome on screen. On
 * success it stores the record and its ID in KifuPlay's static fields, so KifuPlayGo can switch
 * scenes. The result arrives through callbacks, not return values. Debug helpers load a
 * comma-separated list of IDs one record at a time, with each success starting the next load. A
 * context-menu coroutine writes checkmate summaries of all stage records to a CSV file.
 */
using BoardGame;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
public class KifuPlaySetUpManager : MonoBehaviour
{
    static readonly char arraySplit = '_';
    static readonly char dataSplit = ',';
    [SerializeField]
    protected InputField idInputField;
    [SerializeField]
    protected Text dataText;
    [SerializeField]
    protected Button successButton;

    /// <summary>
    /// ID of the most recently requested load, read by the success callbacks.
    /// </summary>
    protected int id;


    // Use this for initialization
    void Start()
    {
        // Resets the handicap setting on entering the scene; KifuPlayGo later sets it from the
        // loaded record.
        Kyokumen.SetTeaiStatus(false, Kyokumen.TeaiName.TEAI_0_HIRATE);
    }

    public void LoadData()
    {
        int value = 0;
        // Non-numeric input is ignored, and no request is sent.
        if (int.TryParse(idInputField.text, out value))
        {
            LoadData(value, LoadSuccess, LoadFailure);
        }
    }

    public void LoadData(int value, System.Action<KifuData> success, System.Action<int> failure)
    {
        ServerSend.LoadKifuDataFromId(value, success, failure);
        // Remembered so that LoadSuccess can pass it on to KifuPlay.id.
        id = value;
    }

    public void LoadSuccess(KifuData data)
    {
        dataText.text = "ロードに成功したよ";
        KifuPlay.kifuData = data;
        KifuPlay.id = this.id;
        // The start button appears only once a record is held.
        if (successButton)
        {
            successButton.gameObject.SetActive(true);
        }
    }

    public void LoadFailure(int result)
    {
        // A result of 0 and any other value show different messages. In both cases the start
        // button is hidden.
        if (result == 0)
        {
            dataText.text = "通信エラーまたは該当の棋譜データが無いよ";
        }
        else
        {
            dataText.text = "棋譜の形式が正しくないよ";
        }
        if (successButton)
        {
            successButton.gameObject.SetActive(false);
        }
    }

    public void KifuPlayGo()
    {
        if (KifuPlay.kifuData != null)
        {
            // Clears OnlineRecordManager.opendRireki and applies the record's teai value as the
            // handicap before changing scene.
            OnlineRecordManager.opendRireki.Clear();
            Kyokumen.SetTeaiStatus(true, (Kyokumen.TeaiName)KifuPlay.kifuData.teai);
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.KifuPlay.ToString());
        }
    }

    public void Title()
    {
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
    }

    //---------------debugfunc----------------------------------------------------------------

    public string debugLoadString;

    int debugCount = 0;

    List<int> debugInt = new List<int>();

    public void LoadDataDebug()
    {
        debugInt = new List<int>();
        debugLoadString = "";
        debugCount = 0;
        // Line breaks are stripped and the text is split on commas, with empty pieces skipped, so
        // "12,34,\r\n" gives 12 and 34. A non-numeric piece makes int.Parse throw.
        if (!string.IsNullOrEmpty(idInputField.text))
        {
            idInputField.text = idInputField.text.Replace("\r\n", string.Empty);
            string[] idStrings = idInputField.text.Split(dataSplit);
            for (int i = 0; i < idStrings.Length; i++)
            {
                if (!string.IsNullOrEmpty(idStrings[i]))
                {
                    debugInt.Add(int.Parse(idStrings[i]));
                }
            }
        }
        // Only the first ID is requested here; LoadSuccessDebug requests the rest.
        if (debugCount < debugInt.Count)
        {
            LoadDataDebug(debugInt[debugCount], LoadSuccessDebug, LoadFailure);
        }
    }

    public void LoadDataDebug(int value, System.Action<KifuData> success, System.Action<int> failure)
    {
        ServerSend.LoadKifuDataFromId(value, success, failure);
        id = value;
    }

    public void LoadSuccessDebug(KifuData data)
    {
        dataText.text = "ロードに成功したよ";
        string debugText = "";
        debugText = "";
        // Each CheckmateInfo found in the record adds its nine fields to one line, and each loaded
        // record adds one line to debugLoadString.
        List<CheckmateFilter.CheckmateInfo> debugInfoList = CheckmateFilter.Extract(data, false);
        for (int j = 0; j < debugInfoList.Count; j++)
        {
            debugText += debugInfoList[j].checkmateCount.ToString() + ", ";
            debugText += debugInfoList[j].checkmateDepth.ToString() + ", ";
            debugText += debugInfoList[j].startMoveCount.ToString() + ", ";
            debugText += debugInfoList[j].aiLevel.ToString() + ", ";
            debugText += debugInfoList[j].playTime.ToString() + ", ";
            debugText += debugInfoList[j].moveCount.ToString() + ", ";
            debugText += debugInfoList[j].playerTurn.ToString() + ", ";
            debugText += debugInfoList[j].playerResult.ToString() + ", ";
            debugText += debugInfoList[j].handTypeCount.ToString() + ", ";
        }
        debugLoadString = debugLoadString + debugText + "\n";
        debugCount++;
        // Chains on to the next ID. A failed load goes to LoadFailure, which does not continue the
        // chain, so the remaining IDs are never requested.
        if (debugCount < debugInt.Count)
        {
            LoadDataDebug(debugInt[debugCount], LoadSuccessDebug, LoadFailure);
        }
        if (successButton)
        {
            successButton.gameObject.SetActive(true);
        }
    }

    //--------------------

    [ContextMenu("CreateTest")]
    public void CreateTest()
    {
        StartCoroutine(CreateCyecle());
    }

    IEnumerator CreateCyecle()
    {
        KifuData[] stageData = StageData.KifuStageData();
        string data = "";
        // Header row of the CSV. Each data row holds, for every CheckmateInfo, its gameID followed
        // by the same nine fields.
        data = "id, checkmateCount,\tcheckmateDepth, startMoveCount, aiLevel, playTime, moveCount, playerTurn, playerResult, handTypeCount, " + "\n";
        debugCount = 0;
        while (debugCount < stageData.Length)
        {
            string addSting = "";
            List<CheckmateFilter.CheckmateInfo> checkMateInfoList = CheckmateFilter.Extract(stageData[debugCount], false);
            for (int j = 0; j < checkMateInfoList.Count; j++)
            {
                addSting += checkMateInfoList[j].gameID.ToString() + ", ";
                addSting += checkMateInfoList[j].checkmateCount.ToString() + ", ";
                addSting += checkMateInfoList[j].checkmateDepth.ToString() + ", ";
                addSting += checkMateInfoList[j].startMoveCount.ToString() + ", ";
                addSting += checkMateInfoList[j].aiLevel.ToString() + ", ";
                addSting += checkMateInfoList[j].playTime.ToString() + ", ";
                addSting += checkMateInfoList[j].moveCount.ToString() + ", ";
                addSting += checkMateInfoList[j].playerTurn.ToString() + ", ";
                addSting += checkMateInfoList[j].playerResult.ToString() + ", ";
                addSting += checkMateInfoList[j].handTypeCount.ToString() + ", ";
            }
            string resultString = KifuCheck.AllPossibleCheck(stageData[debugCount].kifu);

            // When KifuCheck.AllPossibleCheck returns text, a marker and that text are appended to
            // the row.
            addSting += string.IsNullOrEmpty(resultString) ? "" : "棋譜に問題あり" + resultString;

            data = data + addSting + "\n";
            debugCount++;
            Debug.Log(debugCount + "Count");
            // Yields after each stage, so one record is processed per frame.
            yield return null;
        }
        TextSave(data);
        Debug.Log("終わった！！");
    }

    System.DateTime StringToDateTime(string s)
    {
        System.DateTime dateTime = new System.DateTime();

        return dateTime;
    }


    public void TextSave(string txt)
    {
        // Overwrites any existing file instead of appending, because the second argument is false.
        StreamWriter sw = new StreamWriter(Application.dataPath + "/_DebugObject/LogData.csv", false);
        sw.WriteLine(txt);

        // ファイルを閉じる
        sw.Flush();
        sw.Close();
    }
}
