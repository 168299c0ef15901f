/*
 * Shows two complementary fill gauges with percentage labels for an ibisha/furibisha split. Start
 * first draws them from locally saved online counts. It then asks Ibifuri.GetIbifuriList for the
 * all-user totals, and both callbacks set comp. AllUserGauge redraws from those stored totals only
 * after comp is set. Both drawing paths show equal halves when the total is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class IbifuriGauge : MonoBehaviour
{
    [SerializeField]
    private Image ibishaGauge;

    [SerializeField]
    private Image furibishaGauge;

    [SerializeField]
    private Text ibishaText;

    [SerializeField]
    private Text furibishaText;

    private JALNEDOR.Json.JsonController<IbifuriJson> connetion;

    private int allUserIbisha;
    private int allUserFuribisha;
    /// <summary>
    /// Until either callback of the request in Start sets this, AllUserGauge returns without
    /// drawing.
    /// </summary>
    private bool comp;

    private void Start()
    {
        UserGauge();
        comp = false;
        connetion = Ibifuri.GetIbifuriList
        (
            (json) =>
            {
                comp = true;
                var ibifuriList = json.ibifuriList;
                // On a null or empty list the totals keep their default 0, so AllUserGauge later
                // draws 50/50.
                if (ibifuriList == null || ibifuriList.Count == 0)
                {
                    return;
                }

                allUserIbisha = ibifuriList[0].ibisha;
                allUserFuribisha = ibifuriList[0].furibisha;
            },
            () =>
            {
                // A failed request still marks completion, so AllUserGauge draws with the stored
                // totals (0 unless set earlier).
                comp = true;
            }
        );
    }

    public void AllUserGauge()
    {
        if (!comp) 
        {
            return; 
        }

        int ibisha = allUserIbisha;
        int furibisha = allUserFuribisha;

        int allGame = ibisha + furibisha;
        // A zero total would divide by zero, so both gauges are set to half instead.
        if (allGame == 0)
        {
            ibishaGauge.fillAmount = 0.5f;
            furibishaGauge.fillAmount = 0.5f;
        }
        else
        {
            // For example, 30 and 10 give rates of 0.75 and 0.25.
            var ibishaRate = (float)ibisha / allGame;
            var furibishaRate = (float)furibisha / allGame;

            ibishaGauge.fillAmount = ibishaRate;
            furibishaGauge.fillAmount = furibishaRate;
        }

        // The font is swapped before the text is assigned, so the new label uses the Chinese font.
        if(Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref ibishaText);
            FontManager.Incetanse.ChinieseSet(ref furibishaText);
        }

        // Labels come from the fill amounts, so 0.75 becomes "75.00％".
        ibishaText.text = (ibishaGauge.fillAmount * 100f).ToString("f2") + "％";
        furibishaText.text = (furibishaGauge.fillAmount * 100f).ToString("f2") + "％";
    }

    public void UserGauge()
    {
        int ibisha = 0;
        int furibisha = 0;

        int value = System.Enum.GetNames(typeof(SaveData.HishaSuziType)).Length;

        // Index order follows the HishaSuziType enum: the first three entries add to ibisha and
        // every later entry to furibisha. With five names, indexes 0 to 2 go to ibisha and 3 to 4
        // to furibisha.
        for (int i = 0; i < value; i++)
        {
            if (i < 3)
            {
                ibisha += SaveData.OnlineHishaSuziLoad(i);
            }
            else
            {
                furibisha += SaveData.OnlineHishaSuziLoad(i);
            }
        }

        int allGame = ibisha + furibisha;
        if (allGame == 0)
        {
            ibishaGauge.fillAmount = 0.5f;
            furibishaGauge.fillAmount = 0.5f;
        }
        else
        {
            var ibishaRate = (float)ibisha / allGame;
            var furibishaRate = (float)furibisha / allGame;

            ibishaGauge.fillAmount = ibishaRate;
            furibishaGauge.fillAmount = furibishaRate;
        }

        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref ibishaText);
            FontManager.Incetanse.ChinieseSet(ref furibishaText);
        }

        ibishaText.text = (ibishaGauge.fillAmount * 100f).ToString("f2") + "％";
        furibishaText.text = (furibishaGauge.fillAmount * 100f).ToString("f2") + "％";
    }
}
