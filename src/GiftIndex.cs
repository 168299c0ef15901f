using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the gift box: a present and its receive button.
/// </summary>
public class GiftIndex : MonoBehaviour
{
    public int id;
    public int presentType;
    public int elementId;
    public int elementVolume;

    /// <summary>
    /// Whether the present has been looked at.
    /// </summary>
    public bool getFlag;

    public Text textLabel;
    public Text insertTimeLabel;
    public Text getTimeLabel;
    public Text getCountLabel;
    public Image icon;
    public Button getButton;

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
