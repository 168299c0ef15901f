using UnityEngine;
using shogi0131;
public partial class CheckmateAnalyzeTester : MonoBehaviour
{
}
