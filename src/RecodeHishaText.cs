/*
 * Shows, once at start, the eight online counts returned by SaveData.OnlineHishaSuziLoad for
 * indexes 0 to 7. The data array shows each count with a unit, and the data2 array shows each
 * count as a percentage of the total of all eight. Each array is filled only as far as its length
 * allows. When Chinese is active, the Chinese font is applied to both arrays first.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecodeHishaText : MonoBehaviour
{
    [SerializeField]
    private Text[] data;
    [SerializeField]
    private Text[] data2;

    /// <summary>
    /// Indexed by (int)Language.NowLanguage, so it needs an entry for every language value.
    /// </summary>
    private string[] kai = new string[] { "回", "Times" ,"次" };
    // Start is called before the first frame update
    void Start()
    {
        if (Language.NowLanguage == Language.LANGUAGE.Chinese)
        {
            if (FontManager.Incetanse != null)
            {
                for (int i = 0, max = data.Length; i < max; i++)
                {
                    FontManager.Incetanse.ChinieseSet(ref data[i]);
                }
                for (int i = 0, max = data2.Length; i < max; i++)
                {
                    FontManager.Incetanse.ChinieseSet(ref data2[i]);
                }
            }
        }

        if (data.Length > 0)
        {
            data[0].text = SaveData.OnlineHishaSuziLoad(0) + kai[(int)Language.NowLanguage];
        }
        if (data.Length > 1)
        {
            data[1].text = SaveData.OnlineHishaSuziLoad(1) + kai[(int)Language.NowLanguage];
        }
        if (data.Length > 2)
        {
            data[2].text = SaveData.OnlineHishaSuziLoad(2) + kai[(int)Language.NowLanguage];
        }
        if (data.Length > 3)
        {
            data[3].text = SaveData.OnlineHishaSuziLoad(3) + kai[(int)Language.NowLanguage];
        }
        if (data.Length > 4)
        {
            data[4].text = SaveData.OnlineHishaSuziLoad(4) + kai[(int)Language.NowLanguage];
        }
        if (data.Length > 5)
        {
            data[5].text = SaveData.OnlineHishaSuziLoad(5) + kai[(int)Language.NowLanguage];
        }
        if (data.Length > 6)
        {
            data[6].text = SaveData.OnlineHishaSuziLoad(6) + kai[(int)Language.NowLanguage];
        }
        if (data.Length > 7)
        {
            data[7].text = SaveData.OnlineHishaSuziLoad(7) + kai[(int)Language.NowLanguage];
        }

        // The sum of all eight counts is the denominator for every percentage.
        int Hisha = SaveData.OnlineHishaSuziLoad(0)+SaveData.OnlineHishaSuziLoad(1)+ SaveData.OnlineHishaSuziLoad(2)+ SaveData.OnlineHishaSuziLoad(3)+ SaveData.OnlineHishaSuziLoad(4)+ SaveData.OnlineHishaSuziLoad(5)+ SaveData.OnlineHishaSuziLoad(6)+ SaveData.OnlineHishaSuziLoad(7);
        for (int i = 0; i < 8; i++)
        {
            if (data2.Length > i)
            {
                // When the total is zero, every percentage shows 0% instead of dividing by zero.
                // For example, counts of 3 and 1 with the rest 0 give 75.0% and 25.0%.
                if (Hisha == 0)
                {
                    data2[i].text = 0 + "％";
                }
                else
                {
                    data2[i].text = ((float)SaveData.OnlineHishaSuziLoad(i) / (float)Hisha * 100f).ToString("f1")+"％";
                }
            }
        }
    }
}
