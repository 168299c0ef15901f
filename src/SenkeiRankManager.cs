using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The opening ranking screen.
/// </summary>
public class SenkeiRankManager : MonoBehaviour
{
    /// <summary>
    /// The share of each opening shown, drawn by CircleGraph.
    /// </summary>
    public List<float> rateList = new List<float>();
}
