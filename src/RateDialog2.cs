/*
 * Decides after each game whether to show a review request, and if so fills in its texts and
 * activates it. Initialize checks server switches, then a one-time review of existing game logs,
 * then a win count against a server-supplied list. It returns true only when it shows the dialog.
 * Its state lives in ServerSave and SaveData, and RatePositive writes the flag that stops all
 * later prompts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RateDialog2 : MonoBehaviour {

	[SerializeField]
	private Text titleText;
	[SerializeField]
	private Text messageText;
	[SerializeField]
	private Text message2Text;
	[SerializeField]
	private Text rateButtonText;

	//日本語
	private string titleStringJP = "レビューのお願い";
	//英語
	private string titleStringUS = "Review";

	//中文简体
	private string titleStringCN = "请您进行评论";

	private string messageStringJP = "当アプリを遊んで頂きありがとう\nございます。\n手応えや感想等ございましたら\nコメントしてみませんか？";

	private string messageStringUS = "Thank you for playing this application. If you have comments, please do review.";

	private string messageStringCN = "感谢您使用本\n应用程序。\n如果您有任何感受或感想\n请您发表评论。";
    
    /// <summary>
    /// A win is the only way to advance the count. When allow is false, a matching milestone is not
    /// shown and is not used up.
    /// </summary>
    public bool Initialize(bool win, bool allow)
    {
		if (ServerSave.NewAppRateActive == 0)
		{
			return false;
		}

		// This block runs once per save. A player who already has more than one game log entry is
		// marked as done, and the judge flag is set either way so the logs are read only once.
		if (SaveData.NewAppRateJudge == 0)
		{
			List<TaikyokuLogData> logs = TaikyokuLogManager.GetKyokumenLogData();
			if (logs != null && logs.Count > 1)
			{
				ServerSave.NewAppRateFlg = 1;
			}
			SaveData.NewAppRateJudge = 1;
		}

		if (ServerSave.NewAppRateFlg == 1)
		{
			return false;
		}
		bool countMatch = false;
		// Only wins advance the count. Any other result returns false and leaves the count
		// unchanged.
		if (win)
		{
			ServerSave.NewAppRateCount++;
			Debug.Log("評価誘導カウント : " + ServerSave.NewAppRateCount);

			// The interval list is underscore-separated win counts, e.g. "10_30_50" shows the
			// dialog on the 10th, 30th and 50th win. An empty or non-numeric entry matches no count.
			string[] intervals = ServerSave.NewAppRateIntervalList.Split('_');

			if (intervals.Length > 0)
			{
				for (int i = 0; i < intervals.Length; i++)
				{
					if (int.TryParse(intervals[i], out int interval) && interval == ServerSave.NewAppRateCount)
					{
						countMatch = true;
						break;
					}
				}

				// Undoing the increment lets the same milestone match again. With a count of 9 and
				// the list "10", a win makes 10; allow false drops it back to 9, and the next win
				// reaches 10 and matches.
				if (countMatch == true)
				{
					//表示
					if (allow)
					{
						//ok
					}
					else
					{
						//表示しない　カウントを戻さないといけない
						ServerSave.NewAppRateCount--;
						return false;
					}
				}
				else
				{
					return false;
				}
			}
		}
		else
		{
			return false;
		}

		if (!allow)
		{
			return false;
		}

		// A non-empty server string replaces the built-in default. If no server string is set, the
		// rate button keeps its text from the scene.
		if (Language.NowLanguage == Language.LANGUAGE.Japanese)
		{
			if (!string.IsNullOrEmpty(ServerSave.RateDialogTitleJP2))
			{
				titleText.text = ServerSave.RateDialogTitleJP2;
			}
			else
			{
				titleText.text = titleStringJP;
			}

			if (!string.IsNullOrEmpty(ServerSave.RateDialogMessageJP2))
			{
				messageText.text = ServerSave.RateDialogMessageJP2;
			}
			else
			{
				messageText.text = messageStringJP;
			}

			if (!string.IsNullOrEmpty(ServerSave.RateDialogRateButtonJP2))
			{
				rateButtonText.text = ServerSave.RateDialogRateButtonJP2;
			}

			message2Text.text = ServerSave.NewAppRateCount + "勝おめでとうございます!!";

		}
		else
		{
			if (!string.IsNullOrEmpty(ServerSave.RateDialogTitleUS2))
			{
				titleText.text = ServerSave.RateDialogTitleUS2;
			}
			else
			{
				titleText.text = titleStringUS;
			}

			if (!string.IsNullOrEmpty(ServerSave.RateDialogMessageUS2))
			{
				messageText.text = ServerSave.RateDialogMessageUS2;
			}
			else
			{
				messageText.text = messageStringUS;
			}

			if (!string.IsNullOrEmpty(ServerSave.RateDialogRateButtonUS2))
			{
				rateButtonText.text = ServerSave.RateDialogRateButtonUS2;
			}

			message2Text.text = "Congratulations " + ServerSave.NewAppRateCount + " wins !!";
		}

		// A Chinese player first takes the non-Japanese branch above, and then the title, message
		// and message2 are replaced here. The rate button keeps whatever that branch set.
		if (Language.NowLanguage == Language.LANGUAGE.Chinese)
		{
			titleText.text = titleStringCN;
			messageText.text = messageStringCN;
			if (FontManager.Incetanse != null)
			{
				FontManager.Incetanse.ChinieseSet (ref titleText);
				FontManager.Incetanse.ChinieseSet (ref messageText);
			}
			message2Text.text = "恭喜达成" + ServerSave.NewAppRateCount + "胜！！";
		}

        this.gameObject.SetActive(true);
        return true;        
    }

    /// <summary>
    /// Setting the flag makes Initialize return false from now on. The method then saves
    /// PlayerPrefs, hides the dialog and opens the store page.
    /// </summary>
    public void RatePositive()
    {
		ServerSave.NewAppRateFlg = 1;
        PlayerPrefs.Save();
        this.gameObject.SetActive(false);
		Application.OpenURL("market://details?id=com.obveza.shogi");
    }

    /// <summary>
    /// This leaves the flag unchanged, so the dialog can appear again at the next listed win count.
    /// </summary>
    public void RateNegative()
    {
        PlayerPrefs.Save();
        this.gameObject.SetActive(false);
    }

}
