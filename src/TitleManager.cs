using System;
using UnityEngine;

/// <summary>
/// The title screen: the login of the day, and the timer after which online play opens again.
/// </summary>
public class TitleManager : MonoBehaviour
{
    /// <summary>
    /// Seconds until online play opens again.
    /// </summary>
    public static float OnlineRestoreTimer { get; set; }

    /// <summary>
    /// Online play is closed and OnlineRestoreTimer runs.
    /// </summary>
    public static bool OnlineRestoreFlg { get; set; }

    /// <summary>
    /// When OnlineRestoreTimer was last set.
    /// </summary>
    public static DateTime OnlineTimerDateTime { get; set; }

    /// <summary>
    /// Set to start online play as soon as the title opens.
    /// </summary>
    public static bool OnlineForceStart { get; set; }

    public static bool VipDebug { get; set; }

    /// <summary>
    /// The login of the day at the server's time now.
    /// </summary>
    public static void TitleLogin(DateTime now)
    {
        throw new System.NotImplementedException("GAP #8");
    }
}
