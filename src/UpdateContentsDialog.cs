using UnityEngine;
using UnityEngine.UI;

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

    private const string UpdateContentsShowVerSave = "UpdateContentsShowVerSave";

    [SerializeField]
    private Text verText;
    [SerializeField]
    private Text messageText;

    /// <summary>
    /// Shows the notes of VerString once, when this app is that version or newer; a first start
    /// only marks them as seen.
    /// </summary>
    public bool Initialize()
    {
        if (!IsOpen || string.IsNullOrEmpty(MessageString))
        {
            return false;
        }
        if (JALNEDOR.ApplicationExtensions.CompareVersion(Application.version, VerString) < 0)
        {
            return false;
        }
        if (PlayerPrefs.GetString(UpdateContentsShowVerSave, string.Empty) == VerString)
        {
            return false;
        }
        PlayerPrefs.SetString(UpdateContentsShowVerSave, VerString);
        if (FirstLogin)
        {
            return false;
        }

        verText.text = "Ver " + VerString;
        messageText.text = MessageString;
        gameObject.SetActive(true);
        return true;
    }

    public void CloseButton()
    {
        gameObject.SetActive(false);
    }
}
