/*
 * Check marks the input field's text valid only when it is 4 to 8 characters long. GetOK returns
 * the result of the last Check, or false before any call.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputLimit : MonoBehaviour
{
    private const int MinNum = 4;
    private const int MaxNum = 8;

    [SerializeField]
    public InputField inputField;
    private bool ok;

    public bool GetOK
    {
        get
        {
            return ok;
        }
    }

    public void Check()
    {
        ok = false;
        if (inputField.text == string.Empty)
        {
            return;
        }

        if (inputField.text.Length < MinNum || inputField.text.Length > MaxNum)
        {
            return;
        }
        ok = true;
    }
}
