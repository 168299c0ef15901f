/*
 * Offers to send the player to online play after certain offline wins, at most once per save.
 * Initialize checks the conditions, fills in the localized message and shows the dialog, returning
 * whether it did. YesButton sets a forced online start and loads the title scene, while NoButton
 * only hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineInductionDialog : MonoBehaviour
{
    [SerializeField]
    private Text messageText;

    public bool Initialize(int level,bool win)
    {
        //もう表示したら出さない
        if(SaveData.OnlineInductionUsedFlg == 1)
        {
            return false;
        }

        if(!win)
        {
            return false;
        }

        // Only wins at levels 3, 10 and 13 qualify.
        if(level != 3 && level != 10 && level != 13)
        {
            return false;
        }

        if(SaveData.OnlineMaintenance == 1 || string.IsNullOrEmpty(SaveData.GenerateId))
        {
            return false;
        }

        // Not shown when the server's online version is newer than the local one.
        if(SaveData.OnlineServerVersion > SaveData.OnlineLocalVersion)
        {
            return false;
        }
        
        // Non-VIP players with no battles left and no unlimited pass are not invited.
        if(!SaveData.IsVip && SaveData.OnlineBattleLimitRest <= 0 && !OnlineUnlimitedManager.OnlineUnlimitedNow)
        {
            return false;
        }

        if(Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            messageText.text = "レベル" + level + "に勝利\nおめでとうございます。"
                 + "\n\nオンライン将棋で自分の力を\n試してみませんか？";
        }
        else if(Language.NowLanguage == Language.LANGUAGE.English)
        {
            messageText.text = "Congratulations on winning Level " + level + ". \n\nLet's try your skills with "
                         + "online Shogi.";
        }
        else
        {
            // Any language other than Japanese and English gets the Chinese text.
            messageText.text = "恭喜获胜" + level + "级。\n\n我们来试试你的技能在线将棋。";
        }
        // Saved before the dialog is shown, so even a dismissed dialog never comes back.
        SaveData.OnlineInductionUsedFlg = 1;

        gameObject.SetActive(true);
        return true;
    }

    public void YesButton()
    {
        TitleManager.OnlineForceStart = true;
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
    }

    public void NoButton()
    {
        gameObject.SetActive(false);
    }
}
