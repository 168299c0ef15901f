/*
 * Test starts a coroutine that runs CheckmateAnalyzer.AnalyzeKifuData on each record in
 * kifuStrings, one record per frame. Each result, or "None" when it is empty, is appended as a
 * line of a CSV under the Assets folder. The running total is logged every tenth line.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public partial class CheckmateAnalyzeTester : MonoBehaviour
{
    /// <summary>
    /// The records to analyse, one a line; Awake fills it from Resources/ProKifu.
    /// </summary>
    string[] kifuStrings;

    int count = 0;

    public void Test()
    {
        StartCoroutine(Run());
    }

    IEnumerator Run()
    {
        List<string> retStrings = new List<string>();
        List<float> operationTimes = new List<float>();
        float startTime = Time.realtimeSinceStartup;
        for (int i = 0; i < kifuStrings.Length; i++)
        {
            string kifuStr = kifuStrings[i];
            string retStr = CheckmateAnalyzer.AnalyzeKifuData(kifuStr);
            float endTime = Time.realtimeSinceStartup;
            retStrings.Add(retStr);
            // Each time is measured from the end of the previous record, so it covers just that
            // record's analysis.
            operationTimes.Add(endTime - startTime);
            TextSave(retStr != string.Empty ? retStr : "None");
            startTime = endTime;
            yield return null;
        }
        yield break;
    }

    public void TextSave(string txt)
    {
        StreamWriter sw; //StreamWriterクラスの宣言
        FileInfo fi; //FileInfoクラスの宣言
        //Application.dataPath： Assets フォルダへのパスを返す。
        fi = new FileInfo(Application.dataPath + "/_DebugObject/NewStageData.csv");
        // AppendText creates the file if needed and writes at its end, so lines pile up across
        // runs and across calls to Test.
        sw = fi.AppendText(); //追記として、テキストファイルを開く
        sw.WriteLine(txt); //テキストを書き込む

        sw.Flush(); //StreamWriterのバッファに書き込みが残っていたら出力する
        sw.Close(); //最後にcloseを行い、ストリームを閉じる
        count++;
        if (count % 10 == 0)
        {
            Debug.Log("count " + count);
        }
    }
}
