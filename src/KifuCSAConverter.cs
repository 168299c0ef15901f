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
            // The suffix is bumped whenever a file name contains the current candidate, so with
            // Kifu0 and Kifu1 present the next write goes to Kifu2. A match only counts if the
            // directory listing reaches it after the previous number was taken.
            if(0 <= file.IndexOf(fileName + sequenceNumStr))
            {
                sequenceNum++;
                sequenceNumStr = sequenceNum.ToString();
            }
        }

        // Shift_JIS comes from the code-pages provider on .NET.
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        for(int i = 0; i < text.Length; i++)
        {
            // Every element goes to the same path with append off, so only the last element of
            // text survives.
            StreamWriter writer = new StreamWriter(folderPath + "/" + fileName + sequenceNumStr + extension, false, System.Text.Encoding.GetEncoding("shift_jis"));
            writer.WriteLine(text[i]);
            writer.Flush();
            writer.Close();
        }

    }
}
