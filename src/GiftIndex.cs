using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the gift box: a present and its receive button.
/// </summary>
public class GiftIndex : MonoBehaviour
{
    public int id;
    public int elementId;
    public int elementVolume;

    /// <summary>
    /// Whether the present has been received.
    /// </summary>
    public bool getFlag;

    public Text textLabel;
    public Text insertTimeLabel;
    public Text getTimeLabel;
    public Text getCountLabel;
    public Image icon;
    public Button getButton;

    /// <summary>
    /// The icons of the item ids 1 to 4 (小判, 銅貨, an avatar part, 電将).
    /// </summary>
    [SerializeField]
    private List<Sprite> iconSpriteList = new List<Sprite>();

    private int _presentType;

    /// <summary>
    /// The item id; it shows the item's icon.
    /// </summary>
    public int presentType
    {
        get { return _presentType; }
        set
        {
            _presentType = value;
            if (1 <= value && value <= iconSpriteList.Count)
            {
                icon.sprite = iconSpriteList[value - 1];
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The receive button: the present's item is added once.
    /// </summary>
    public void GetButton()
    {
        if (getFlag)
        {
            return;
        }
        getFlag = true;
        GetComponentInParent<GiftWinodw>().GetItem(presentType, elementId, elementVolume);
        PlayerPrefs.Save();
        getButton.gameObject.SetActive(false);
    }
}
