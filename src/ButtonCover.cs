/*
 * Marks one button of a group as selected by giving it sprites[0] and every other button
 * sprites[1]; an index outside the range leaves all buttons with sprites[1].
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonCover : MonoBehaviour
{
    [SerializeField]
    Button[] buttons;
    [SerializeField]
    Sprite[] sprites;

    public void Select(int selectIndex)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            if (i == selectIndex)
            {
                buttons[i].image.sprite = sprites[0];
            }
            else
            {
                buttons[i].image.sprite = sprites[1];
            }
        }
    }
}
