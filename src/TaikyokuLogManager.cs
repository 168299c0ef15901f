/*
 * Turns saved game results into a list of on-screen rows, and converts move lists to and from
 * strings. Results live in two saved strings, an older one and a current one. Each holds records
 * separated by '_', and each record holds four ','-separated fields: date, player type, sente and
 * result. GetKyokumenLogData parses both strings into one list, older records first. Start shows
 * the last few entries as prefab nodes under content, and SetKyokumenLogData appends each new
 * record to the current string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaikyokuLogManager : MonoBehaviour
{
    [SerializeField]
    private GameObject kyokumenLogdataNodePrefab;

    [SerializeField]
    private Transform content;

    [SerializeField]
    private float interbal;

    /// <summary>
    /// Separates whole records in the stored log string.
    /// </summary>
    private static readonly char arraySplit = '_';
    /// <summary>
    /// Separates the four fields inside one record.
    /// </summary>
    private static readonly char dataSplit = ',';

    /// <summary>
    /// 最大データ
    /// </summary>
    private readonly int dataMax = 6;

    /// <summary>
	/// フォルマット
	/// </summary>
	private static readonly string f = "yyyy/MM/dd HH:mm:ss";

    /// <summary>
	/// 保存キー
	/// </summary>
	const string logDataKey = "LogDataNew";
    const string logDataOldKey = "LogData";

    private void Start()
    {
        // The rows are built once, when the component starts, so records saved after that do not
        // appear until the scene is loaded again.
        BoardWrite();
    }

    private void Update()
    {
    }

    /// <summary>
    /// ログ書き込み
    /// </summary>
    private void BoardWrite()
    {
        List<TaikyokuLogData> taikyokuData = GetKyokumenLogData();
        if (taikyokuData == null)
        {
            return;
        }

        // 最大までやる
        int index = taikyokuData.Count - dataMax;
        if (index < 0)
        {
            index = 0;
        }

        int count = 0;

        for (int i = index; i < taikyokuData.Count; i++)
        {
            GameObject go = GameObject.Instantiate(kyokumenLogdataNodePrefab);
            TaikyokuLogNode taikyokuLogNode = go.GetComponent<TaikyokuLogNode>();
            taikyokuLogNode.SetInfo(taikyokuData[i]);

            taikyokuLogNode.transform.SetParent(content);

            // 見た目調整
            taikyokuLogNode.transform.localScale = Vector3.one;
            // Stacks the rows downward, each interbal below the previous one, with the first row
            // at the content's origin.
            taikyokuLogNode.transform.localPosition = Vector3.down * count * interbal;
            count++;
        }
    }

    /// <summary>
    /// 保存データ02
    /// </summary>
    public static string LogData
    {
        get
        {
            return SaveData.LogDataNewOriginal;
        }

        set
        {
            SaveData.LogDataNewOriginal = value;
        }
    }

    /// <summary>
    /// 保存データ01
    /// </summary>
    public static string LogDataOld
    {
        get
        {
            return SaveData.LogDataOriginal;
        }

        set
        {
            SaveData.LogDataOriginal = value;
        }
    }

    /// <summary>
    /// 局面の取得
    /// </summary>
    /// <returns>The info.</returns>
    public static List<TaikyokuLogData> GetKyokumenLogData()
    {
        List<TaikyokuLogData> taikyokuLogDatas = new List<TaikyokuLogData>();

        string data = LogDataOld;
        if (!string.IsNullOrEmpty(data))
        {
            // Each stored record ends with '_', so the split yields an empty last piece; the
            // four-field check below drops it.
            string[] datas = data.Split(arraySplit);
            for (int i = 0; i < datas.Length; i++)
            {
                string[] aData = datas[i].Split(dataSplit);
                if (aData.Length == 4)
                {
                    // The older format stores player type 0, which is read here as -1; other
                    // values are cast unchanged. A malformed date or number makes ParseExact or
                    // int.Parse throw, which aborts the whole read.
                    TaikyokuLogData taikyokuLogData = new TaikyokuLogData(DateTime.ParseExact(aData[0], f, null), (PlayerType)(int.Parse(aData[1]) == 0 ? -1 : int.Parse(aData[1])), int.Parse(aData[2]), int.Parse(aData[3]), 0, null, 0);

                    taikyokuLogDatas.Add(taikyokuLogData);
                }
            }
        }

        data = LogData;
        if (!string.IsNullOrEmpty(data))
        {
            string[] datas = data.Split(arraySplit);
            for (int i = 0; i < datas.Length; i++)
            {
                string[] aData = datas[i].Split(dataSplit);
                if (aData.Length == 4)
                {
                    // The current format casts the stored player type directly, with no remapping.
                    TaikyokuLogData taikyokuLogData = new TaikyokuLogData(DateTime.ParseExact(aData[0], f, null), (PlayerType)int.Parse(aData[1]), int.Parse(aData[2]), int.Parse(aData[3]), 0, null, 0);

                    taikyokuLogDatas.Add(taikyokuLogData);
                }
            }
        }

        return taikyokuLogDatas;
    }

    /// <summary>
    /// 局面局面を保存
    /// </summary>
    /// <param name="taikyokuLogData"></param>
    public static void SetKyokumenLogData(TaikyokuLogData taikyokuLogData)
    {
        // Makes sure a missing stored value becomes an empty string before a record is appended to
        // it.
        if (string.IsNullOrEmpty(LogData))
        {
            LogData = string.Empty;
        }

        // Writes the four fields in the same order the reader expects and ends the record with
        // '_', so records can be appended one after another.
        LogData += taikyokuLogData.date.ToString(f) + dataSplit + (int)taikyokuLogData.playerType + dataSplit + taikyokuLogData.sente + dataSplit + taikyokuLogData.result + arraySplit;
    }

    /// <summary>
    /// 棋譜を文字列に変換
    /// </summary>
    /// <returns>The kifu string.</returns>
    /// <param name="te">Te.</param>
    public static string KifuToString(GameProgram.Te[] te)
    {
        string str = string.Empty;
        for (int i = 0; i < te.Length; i++)
        {
            // Concatenates each move's own text form, with no separator between moves.
            str += te[i].PrintData();
        }

        return str;
    }

    /// <summary>
    /// 文字列を棋譜にコンバート
    /// </summary>
    /// <returns>The kifu.</returns>
    /// <param name="data">Data string.</param>
    public static List<GameProgram.Te> StringToKifu(string data)
    {
        List<GameProgram.Te> te = new List<GameProgram.Te>();

        string dataString = data;

        int max = dataString.Length;
        int sente = 0;
        // Each move takes six characters: two for the start square, two for the destination and
        // two for the piece. The length must be a multiple of six, or Substring throws on the last
        // move.
        for (int i = 0; i < max;)
        {
            string sto = dataString.Substring(i, 2);
            i += 2;
            string dest = dataString.Substring(i, 2);
            i += 2;
            string koma = dataString.Substring(i, 2);
            i += 2;

            KOMAINF kOMAINF = KyokumenUtil.ConvertKomaInf(koma, sente);
            GameProgram.Te tes = new GameProgram.Te(KyokumenUtil.ConvertPos(sto), KyokumenUtil.ConvertPos(dest), kOMAINF, KyokumenUtil.IsPromoted(kOMAINF));

            te.Add(tes);

            // Alternates the side for each move, starting at 0. For example, a 12-character string
            // gives two moves, the first with sente 0 and the second with sente 1.
            sente = sente ^ 1;
        }

        return te;
    }

    /// <summary>
    /// リフレッシュ
    /// </summary>
    public static void TaikyokuLogDataRefresh()
    {
        // Removes both the current and the older stored log keys, so the next read returns an
        // empty list.
        PlayerPrefs.DeleteKey(logDataKey);
        PlayerPrefs.DeleteKey(logDataOldKey);
    }
}
