/*
 * Loads an opening book from a CSV in streaming assets into a static map. Each key is a position
 * string and its value is a list of move lines. A query turns the current position into the same
 * string form and parses each stored line into a pair of moves. Initialize rebuilds the map on
 * each call, so GetOpeningBook finds nothing until it has run. A debug coroutine, started from the
 * inspector's context menu, rewrites the same file's entries and saves the result as text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using static GameProgram;

public class JousekiData : ScriptableObject
{
	public string[] bookDB = new string[0];
}

public class OpeningBookManager : MonoBehaviour {
	
	//（）まで探査したリスト
	public static Dictionary<string, List<string>> bookDbDictionary = new Dictionary<string, List<string>> ();

	private void Awake(){
	}

	public IEnumerator Initialize(){
		bookDbDictionary = new Dictionary<string, List<string>>();

		string filePath = Path.Combine(Application.streamingAssetsPath, "bookDB_csvTest.csv");
		string result = string.Empty;
		// Android と PC とで場合分け
		if (filePath.Contains("://")){ // Android
			// On this branch the path is a URL, so it is fetched with WWW and polled one frame at
			// a time until the download is done.
			var www = new WWW(filePath);
            while(!www.isDone)
            {
                Debug.Log("aaaaaaaaaaa" + www.progress);
                yield return null;
            }
			result = www.text;
		}else{ // PC
			// A plain file path is read in a single synchronous call.
			result = File.ReadAllText(filePath);
		}


		string strStream = result;

		// Only CRLF counts as a line break; a file with bare LF line endings comes through as one
		// line, and so as one key with no moves.
		string[] kugiri=new string[]{"\r\n"};
		List <string> stringInfo=new List<string>();

		stringInfo.AddRange (strStream.Split(kugiri,System.StringSplitOptions.None));

		string header = "sfen ";
		// Line i becomes a position key with "sfen " removed, and the inner loop advances i over
		// the following lines that lack that prefix, collecting them as its moves. Example: "sfen
		// X", "7g7f 3c3d", "sfen Y" gives X one move line, and the next pass starts at Y.
		for (int i = 0; i < stringInfo.Count; i++) {
			List<string> teStringList = new List<string> ();

			string sfenStr = stringInfo [i].Replace (header, string.Empty);				//sfenという文字を消す

			while (i + 1 < stringInfo.Count && !stringInfo [i + 1].Contains (header)) {	//次の行が局面でない間は指し手として追加
				teStringList.Add (stringInfo [++i]);
			}

			// A position that appears twice gets its moves appended to the existing entry rather
			// than raising a duplicate-key error.
			if (bookDbDictionary.ContainsKey (sfenStr)) {
				bookDbDictionary [sfenStr].AddRange(teStringList.ToArray ());
			} else {
				bookDbDictionary.Add (sfenStr, teStringList);
			}


		}

		yield return null;
	}
	public List<Te []> GetOpeningBook(Kyokumen kyokumen, int sengo, int turnCount) {
		List<Te[]> bookDbView = new List<Te[]>();
		List<string> stringList = new List<string> ();

		// Lookup is an exact string match. A book key is found only if it equals Kyokumen2Sfen's
		// output character for character: board, side letter and hand, with no move number.
		string sfenKyokumenStr = SfenUtil.Kyokumen2Sfen(kyokumen, sengo);	//局面をキーワード変換
		if (bookDbDictionary.TryGetValue (sfenKyokumenStr, out stringList)) {
			for (int i = 0; i < stringList.Count; i++) {
				Te[] teArray = SfenUtil.Sfen2Te(kyokumen, stringList[i], sengo);
				bookDbView.Add (teArray);
			}
		}
   
		return bookDbView;
    }

	[ContextMenu("Test")]
	public void Test(){
		StartCoroutine (InitializeTest ());
	}

	public IEnumerator InitializeTest(){
		bookDbDictionary = new Dictionary<string, List<string>>();

		string filePath = Path.Combine(Application.streamingAssetsPath, "bookDB_csvTest.csv");
		string result = string.Empty;
		// Android と PC とで場合分け
		if (filePath.Contains("://")){ // Android
			var www = new WWW(filePath);
			yield return www;
			result = www.text;
		}else{ // PC
			result = File.ReadAllText(filePath);
		}

		string strStream = result;

		string[] kugiri=new string[]{"\r\n"};
		string[] stringInfo=strStream.Split(kugiri,System.StringSplitOptions.None);

		string header = "sfen ";
		for (int i = 0; i < stringInfo.Length; i++) {
			string board = stringInfo [i].Replace (header, string.Empty);
			bool gote = board.Contains ("w");
			if (gote) {
				int sengo = 0;
				Kyokumen kyokumen = SfenUtil.Sfen2Kyokumen (board, ref sengo);
				kyokumen.Reverse ();
				sengo = 0;
				result = result + header + SfenUtil.Kyokumen2Sfen (kyokumen, sengo) + "\r\n";
				while (i + 1 < stringInfo.Length && !stringInfo [i + 1].Contains (header)) {
					Te te = SfenUtil.SfenTe (kyokumen, stringInfo [++i], sengo);
					te.Reverse ();
					result = result + SfenUtil.TeSfen (kyokumen, te, sengo) + "\r\n";
				}
			} else {
				result = result + stringInfo [i] + "\r\n";
				while (i + 1 < stringInfo.Length && !stringInfo [i + 1].Contains (header)) {
					result = result + stringInfo [++i] + "\r\n";
				}
			}
			yield return null;
			Debug.Log (i);
		}
		TextSave (result);
	}


	public void TextSave(string txt)
	{
		// The false argument makes the writer overwrite the file instead of appending to it.
		var sw = new System.IO.StreamWriter(Application.dataPath + "/_DebugObject/Jouseki.txt", false);

		sw.WriteLine(txt);
		sw.Flush();                     
		sw.Close();                      
	}
}
