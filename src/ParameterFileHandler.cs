/*
 * Reads integers one per line from a TextAsset through the base reader, counting each value read.
 * It can instead write integers one per line to a file, which it first deletes.
 */
using System.IO;
using UnityEngine;


/// <summary>
/// パラメータファイルのハンドラ
/// </summary>
public class ParameterFileHandler : FileParserBase
{
    //パーサーの入力用
    public int count;

    private StreamWriter cWriter;

    public ParameterFileHandler(TextAsset textAsset) : base(textAsset) { }

    /// <summary>
    /// 次の値を読み込む
    /// nullが返ってくれば末尾到達かエラー。
    /// </summary>
    public int? ParseNextValue()
    {
        //指定ファイルのStreamReaderが存在していなければnull値を返す。
        if (cReader != null && cReader.Peek() <= 0)
        {
            cReader.Close();
            cReader = null;
        }
        if (cReader == null)
        {
            return null;
        }

        //数値を読み込んで返す

        int val;
        // A line that is not an integer returns null without closing the reader or counting, so
        // the next call reads the following line.
        if (!int.TryParse(cReader.ReadLine(), out val))
        {
            return null;
        }
        count++;

        return val;
    }

    //出力先の設定
    //場合によってはCloseFileメソッドを呼んで、
    //何かファイルを読み込ませた状態にしてから呼ぶ
    public void ConfigureForOutput(string fullFilePath)
    {
        if (cReader != null)
        {
            cReader.Close();
            cReader = null;
        }
        FileInfo cInfo = new FileInfo(fullFilePath);
        if (cInfo.Exists)
        {
            cInfo.Delete();
        }

        cWriter = cInfo.AppendText();//追記
    }

    //値を出力
    public void OutputValue(int val)
    {
        cWriter.WriteLine(val.ToString());
    }

    public void FinishOutput()
    {
        // Until FinishOutput flushes and closes the writer, written values may still sit in its
        // buffer.
        cWriter.Flush();
        cWriter.Close();
    }
}
