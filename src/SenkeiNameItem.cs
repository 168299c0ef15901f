/*
 * Shows a name on a Text label and, through SetSenkeiText, copies that label text into an
 * InputField.
 */
using UnityEngine;
using UnityEngine.UI;

public class SenkeiNameItem : MonoBehaviour
{
    [SerializeField]
    private InputField senkeiText;

    [SerializeField]
    private Text nameText;

    public void SetInfo(string senkeiName)
    {
        nameText.text = senkeiName;
    }

    public void SetSenkeiText()
    {
        senkeiText.text = nameText.text;
    }
}
