using UnityEngine;
using shogi0131;
public partial class CheckmateAnalyzeTester : MonoBehaviour
{
	/// <summary>
	/// The records analysed are the recorded games of Resources/ProKifu, one a line; the CSV goes
	/// to the _DebugObject folder under Application.dataPath.
	/// </summary>
	void Awake()
	{
		kifuStrings = Resources.Load<TextAsset>("ProKifu").text.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		System.IO.Directory.CreateDirectory(Application.dataPath + "/_DebugObject");
	}
}
