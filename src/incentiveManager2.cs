/*
 * Shows an incentive dialog once per app run to non-VIP players. Start asks the library for the
 * default incentive with DefaultSet as its callback. DefaultSet marks the dialog as shown and, if
 * the base Judge approves, fills it from IncentiveDto. Yes grants the reward, opens the URL and
 * calls Last before hiding the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class IncentiveManager2 : JALNEDOR.IncentiveController
{
    /// <summary>
    /// Static and set before Judge runs, so after the first callback no later instance or scene
    /// shows the dialog in this process, even when Judge returned false.
    /// </summary>
    public static bool Shown = false;

    [SerializeField]
    private GameObject incentiveDialog;

    [SerializeField] private Text titleText;
    [SerializeField] private Text messageText;
    [SerializeField] private Text yesButtonText;
    [SerializeField] private Text noButtonText;

    private void Start()
    {
        if (SaveData.IsVip)
        {
            return;
        }
        JALNEDOR.Incentive.SetDefaultIncentive(DefaultSet, null);
    }

    private void DefaultSet(JALNEDOR.IncentiveJson ij)
    {
        if (Shown)
        {
            return;
        }
        Shown = true;

        if (Judge())
        {
            ShowDilog(this);
        }
    }


    private void ShowDilog(JALNEDOR.IncentiveController ic)
    {
        // Unity's == reports a destroyed component as null, which happens when the scene changed
        // before the callback arrived.
        if (this == null)
        {
            Debug.Log("<color=yellow>途中で遷移した</color>");
            return;
        }

        JALNEDOR.IncentiveDto obj = ic.IncentiveDto;

        titleText.text = obj.title;
        messageText.text = obj.message;
        yesButtonText.text = obj.textOk;
        noButtonText.text = obj.textNg;

        incentiveDialog.gameObject.SetActive(true);
    }

    public void Yes()
    {
        Gift();
        OpenUrl();
        Last();

        incentiveDialog.gameObject.SetActive(false);
    }

    public void No()
    {
        incentiveDialog.gameObject.SetActive(false);
    }

    private void Gift()
    {
        if (IncentiveDto != null)
        {
            // Types 1 to 3 each add incentiveVolume to one SaveData currency; other types and a
            // null IncentiveDto grant nothing.
            switch (IncentiveDto.incentiveType)
            {
                case 1: //HAVEKEY
                    SaveData.HitHaveKey += IncentiveDto.incentiveVolume;
                    break;
                case 2: //ダイヤ
                    SaveData.Diamond += IncentiveDto.incentiveVolume;
                    break;
                case 3:
                    SaveData.Sakin += IncentiveDto.incentiveVolume;
                    break;
            }
        }
    }
}
