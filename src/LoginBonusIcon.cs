/*
 * Exposes scene references for a login bonus icon's three eggs, coin parent, number text and gift
 * image.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginBonusIcon : MonoBehaviour
{
    public GameObject egg1;
    public GameObject egg2;
    public GameObject egg3;
    public GameObject coinParent;
    public Text numText;
    public Image giftImage;
}
