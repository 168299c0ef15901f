using UnityEngine;

/// <summary>
/// The dialog telling what is new in this version.
/// </summary>
public class UpdateContentsDialog : MonoBehaviour
{
    /// <summary>
    /// This is the first start of the app.
    /// </summary>
    public static bool FirstLogin;

    /// <summary>
    /// The server asks for the dialog to be shown.
    /// </summary>
    public static bool IsOpen;
    public static string VerString;
    public static string MessageString;
}
