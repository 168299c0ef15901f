/*
 * Keeps the text to parse and a StringReader over it for subclasses. LoadFile swaps in new text
 * and closes the old reader. ReloadFile builds a fresh reader over the same text, so reading
 * restarts at its first line.
 */
using System.IO;
using UnityEngine;



/// <summary>


/// パーサーの親（共通基盤を定義する）


/// </summary>


public abstract class FileParserBase
{
    //現在読み込んでいるcsvファイルのファイル名(Resourcesからのパス)
    protected string inputFileName;
    //読み込み用リーダー
    protected TextReader cReader;
    private string content;

    //コンストラクタ
    //引数：TextAsset
    //読み込むテキストを保持するTextAssetを指定する。
    public FileParserBase(TextAsset textAsset)
    {
        LoadFile(textAsset);
    }

    public void LoadFile(TextAsset textAsset)
    {
        LoadFile(textAsset.text);
    }

    /// <summary>
    /// ファイル読み込み
    /// </summary>
    public void LoadFile(string content)
    {
        this.content = content;
        if (cReader != null)
        {
            cReader.Close();
            cReader = null;
        }

        cReader = new StringReader(content);
    }

    public void ReloadFile()
    {
        LoadFile(content);
    }
}
