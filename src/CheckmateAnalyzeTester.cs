using UnityEngine;
using shogi0131;
public partial class CheckmateAnalyzeTester : MonoBehaviour
{
	/// <summary>
	/// Recorded game records the checkmate analysis is meant to run over.
	/// </summary>
	string[] kifuStrings;
	/// <summary>
	/// Running count of how many records have been processed.
	/// </summary>
	int count;
}
