/*
 * Shows a review request on the title screen once enough runs have been counted, and records the
 * player's answer. Start fills in the texts, and RateCheck decides whether to activate the
 * separate dialog object. The three handlers hide that object and update the SaveData count and
 * flags that RateCheck reads on later runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateDialogTitle : MonoBehaviour {

    [SerializeField]
    private GameObject rateDialog;
	[SerializeField]
	private Text titleText;
	[SerializeField]
	private Text messageText;
	[SerializeField]
	private Text rateButtonText;

	private string titleStringJP = "レビューのお願い";
	private string titleStringUS = "Review";

	private string titleStringCN = "请您进行评论";

	private string messageStringJP = "少しでもよいアプリになるように\n日々改善をおこなっております。\n★５レビューで応援して頂けると\n開発者一同、大変励みになります";
	private string messageStringUS = "Are you playing to enjoy? Please give an evaluation if it is good.";
	private string messageStringCN = "我们将不断改善应用程序\n令其变得更好。\n您的5★评价\n是对我们开发团队最好的鼓励";

	private string rateButtonStringJP = "評価";
	private string rateButtonStringUS = "Rate";
	private string rateButtonStringCN = "评价";

    /// <summary>
    /// Because this field is static, it persists across scene loads and limits RateCheck to one
    /// counted attempt per app run.
    /// </summary>
    public static bool TitleRateShownFlg = false;

    // Use this for initialization
    void Start ()
    {
		// A non-empty server string overrides each built-in text. A Chinese player takes the
		// non-Japanese branch, and then all three texts are replaced below.
		if (Language.NowLanguage == Language.LANGUAGE.Japanese)
		{
			if (!string.IsNullOrEmpty(ServerSave.RateDialogTitleJP4))
			{
				titleText.text = ServerSave.RateDialogTitleJP4;
			}
			else
			{
				titleText.text = titleStringJP;
			}

			if (!string.IsNullOrEmpty(ServerSave.RateDialogMessageJP4))
			{
				messageText.text = ServerSave.RateDialogMessageJP4;
			}
			else
			{
				messageText.text = messageStringJP;
			}
		
			if (!string.IsNullOrEmpty(ServerSave.RateDialogRateButtonJP4))
			{
				rateButtonText.text = ServerSave.RateDialogRateButtonJP4;
			}
			else
			{
				rateButtonText.text = rateButtonStringJP;
			}
		}
		else
		{
			if (!string.IsNullOrEmpty(ServerSave.RateDialogTitleUS4))
			{
				titleText.text = ServerSave.RateDialogTitleUS4;
			}
			else
			{
				titleText.text = titleStringUS;
			}

			if (!string.IsNullOrEmpty(ServerSave.RateDialogMessageUS4))
			{
				messageText.text = ServerSave.RateDialogMessageUS4;
			}
			else
			{
				messageText.text = messageStringUS;
			}

			if (!string.IsNullOrEmpty(ServerSave.RateDialogRateButtonUS4))
			{
				rateButtonText.text = ServerSave.RateDialogRateButtonUS4;
			}
			else
			{
				rateButtonText.text = rateButtonStringUS;
			}
		}

		if (Language.NowLanguage == Language.LANGUAGE.Chinese)
		{
			titleText.text = titleStringCN;
			messageText.text = messageStringCN;
			rateButtonText.text = rateButtonStringCN;
			if (FontManager.Incetanse != null)
			{
				FontManager.Incetanse.ChinieseSet(ref titleText);
				FontManager.Incetanse.ChinieseSet(ref messageText);
				FontManager.Incetanse.ChinieseSet(ref rateButtonText);
			}
		}
	}

	/// <summary>
	/// Each counted attempt raises TitleAppRateCount by one. The dialog opens once the count
	/// reaches the server threshold, as long as the player has not answered before. With a
	/// threshold of 3 and a count starting at 0, the third counted check opens it.
	/// </summary>
	public bool RateCheck ()
    {
		// When the server has disabled the prompt, this returns before marking the run as checked
		// or counting it.
		if (ServerSave.TitleRateDialogActive == 0)
        {
            return false;
        }

        if (TitleRateShownFlg)
        {
            return false;
        }
        TitleRateShownFlg = true;
        SaveData.TitleAppRateCount += 1;

        if (SaveData.AppRateFlg == 0 && SaveData.TitleAppRateCount >= ServerSave.TitleRateDialogShowCount)
        {
            rateDialog.SetActive(true);
			return true;
        }
		return false;
	}

    /// <summary>
    /// Both positive and negative answers set AppRateFlg, which stops further prompts. Only this
    /// handler also sets FirstAppRateFlg and opens the store page.
    /// </summary>
    public void RatePositive()
    {
        SaveData.AppRateFlg = 1;
        SaveData.FirstAppRateFlg = 1;
        PlayerPrefs.Save();
        rateDialog.SetActive(false);
        Application.OpenURL("market://details?id=com.obveza.shogi");
    }

    public void RateNegative()
    {
        SaveData.AppRateFlg = 1;
        PlayerPrefs.Save();
        rateDialog.SetActive(false);
    }

    /// <summary>
    /// This leaves AppRateFlg at 0 and resets the count, so the dialog comes back after another
    /// threshold's worth of counted checks.
    /// </summary>
    public void RateNeutral()
    {
        SaveData.TitleAppRateCount = 0;
        PlayerPrefs.Save();
        rateDialog.SetActive(false);
    }
}
