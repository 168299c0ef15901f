using UnityEngine;

/// <summary>
/// The tabs of the kifu list screen (offline games, online games, tags).
/// </summary>
public class OnOffLineKifuManager : MonoBehaviour
{
    /// <summary>
    /// Set to open the screen on the online tab.
    /// </summary>
    public static bool OnlineStart { get; set; }

    /// <summary>
    /// The tab open.
    /// </summary>
    public static int TabNumber { get; set; }
}
