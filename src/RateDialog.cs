/*
 * Fills in the review-request dialog texts when it starts. Japanese uses the server-supplied texts
 * in ServerSave and falls back to built-in defaults for any field that is null or empty; every
 * other language takes the US fields with their own defaults. Chinese then overwrites all three
 * texts with built-in Chinese strings and swaps the fonts.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateDialog : MonoBehaviour
{
    [SerializeField] private Text titleText;
    [SerializeField] private Text messageText;
    [SerializeField] private Text rateButtonText;

    //こちらはデフォ値
    private string titleStringJP = "レビューのお願い";
    private string titleStringUS = "Review";
    private string titleStringCN = "请您进行评论";

    private string messageStringJP = "少しでもよいアプリになるように" +
                                     "\n日々改善をおこなっております。" +
                                     "\n★５レビューで応援して頂けると" +
                                     "\n開発者一同、大変励みになります";
    private string messageStringUS = "Are you playing to enjoy? Please give an evaluation if it is good.";
    private string messageStringCN = "我们将不断改善应用程序" +
                                     "\n令其变得更好。" +
                                     "\n您的5★评价" +
                                     "\n是对我们开发团队最好的鼓励";


    private string rateButtonStringJP = "評価";
    private string rateButtonStringUS = "Rate";
    private string rateButtonStringCN = "评价";


    private void Start()
    {
        if (Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            // These JP texts come from settings id 2 in GeneralController. Each field falls back
            // on its own, so a server title can appear next to the default message.
            if (!string.IsNullOrEmpty(ServerSave.RateDialogTitleJP))
            {
                titleText.text = ServerSave.RateDialogTitleJP;
            }
            else
            {
                titleText.text = titleStringJP;
            }

            if (!string.IsNullOrEmpty(ServerSave.RateDialogMessageJP))
            {
                messageText.text = ServerSave.RateDialogMessageJP;
            }
            else
            {
                messageText.text = messageStringJP;
            }

            if (!string.IsNullOrEmpty(ServerSave.RateDialogRateButtonJP))
            {
                rateButtonText.text = ServerSave.RateDialogRateButtonJP;
            }
            else
            {
                rateButtonText.text = rateButtonStringJP;
            }
        }
        else
        {
            // Chinese also passes through this branch first; its results are replaced below.
            if (!string.IsNullOrEmpty(ServerSave.RateDialogTitleUS))
            {
                titleText.text = ServerSave.RateDialogTitleUS;
            }
            else
            {
                titleText.text = titleStringUS;
            }

            if (!string.IsNullOrEmpty(ServerSave.RateDialogMessageUS))
            {
                messageText.text = ServerSave.RateDialogMessageUS;
            }
            else
            {
                messageText.text = messageStringUS;
            }

            if (!string.IsNullOrEmpty(ServerSave.RateDialogRateButtonUS))
            {
                rateButtonText.text = ServerSave.RateDialogRateButtonUS;
            }
            else
            {
                rateButtonText.text = rateButtonStringUS;
            }
        }

        // Runs after the branch above, so server texts never reach Chinese players.
        if(Language.NowLanguage == Language.LANGUAGE.Chinese)
        {
            titleText.text = titleStringCN;
            messageText.text = messageStringCN;
            rateButtonText.text = rateButtonStringCN;

            //font差し替え(中国語かつビック)
            if (FontManager.Incetanse != null)
            {
                // ChinieseSet takes each Text by ref; when no FontManager instance exists the
                // whole swap is skipped and the current fonts stay.
                FontManager.Incetanse.ChinieseSet(ref titleText);
                FontManager.Incetanse.ChinieseSet(ref messageText);
                FontManager.Incetanse.ChinieseSet(ref rateButtonText);
            }
        }
    }
}
