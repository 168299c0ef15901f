using System.IO;
using UnityEngine;

/// <summary>
/// Writes game record text files under the app's persistent data folder, using Shift_JIS encoding.
/// </summary>
public class KifuCSAConverter : MonoBehaviour
{
    public static void WriteGroup(string directoryName, string fileName, string[] text, string extension)
    {
        string strFilePath = Application.persistentDataPath;                //ファイル書き込み場所指定
        string folderPath = strFilePath + directoryName;
        if (!Directory.Exists(folderPath))
        {
            Directory.CreateDirectory(folderPath);
        }

        string sequenceNumStr = string.Empty;
        int sequenceNum = 0;
        sequenceNumStr = sequenceNum.ToString();

        string[] files = Directory.GetFiles(folderPath);
        foreach(var file in files)
        {
            // The suffix is bumped while a file of the candidate name exists, so with Kifu0 and
            // Kifu1 present the next write goes to Kifu2. There are never more taken numbers than
            // files, so one step per file reaches a free one in any listing order.
            if(File.Exists(folderPath + "/" + fileName + sequenceNumStr + extension))
            {
                sequenceNum++;
                sequenceNumStr = sequenceNum.ToString();
            }
        }

        // Shift_JIS comes from the code-pages provider on .NET.
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        for(int i = 0; i < text.Length; i++)
        {
            // The first element starts the file and the rest are appended, one line each.
            StreamWriter writer = new StreamWriter(folderPath + "/" + fileName + sequenceNumStr + extension, i != 0, System.Text.Encoding.GetEncoding("shift_jis"));
            writer.WriteLine(text[i]);
            writer.Flush();
            writer.Close();
        }

    }
}
