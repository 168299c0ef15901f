/*
 * Fills two parallel columns of UI labels with saved online usage counts, once, in Start. The data
 * labels get each raw count followed by a suffix for the current language. The data2 labels get
 * each count's share of the total as a percentage with one decimal. Both arrays are first switched
 * to the Chinese font when that language is active. Save slots 1 to 12, 14 and 15 feed label
 * indices 0 to 13, while slot 13 is shown on no label but still counts toward the total.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecodeKomaText : MonoBehaviour {

    [SerializeField]
    Text[] data;

    [SerializeField]
    Text[] data2;

    /// <summary>
    /// Indexed by (int)Language.NowLanguage, so its entries must follow that enum's numeric order,
    /// and a language value past index 2 would throw.
    /// </summary>
    private string[] kai = { "回" , "Times" , "次"};

    void Start() {
		// The font swap is skipped when no FontManager instance exists. ChinieseSet takes each
		// element by ref, so it can write back into the array itself.
		if ((Language.NowLanguage == Language.LANGUAGE.Chinese) && (FontManager.Incetanse != null))
		{
			for( int index = 0 ; index < data.Length ; index++ )
			{
				FontManager.Incetanse.ChinieseSet(ref data[index]);
			}
			
			for( int index = 0 ; index < data2.Length ; index++ )
			{
				FontManager.Incetanse.ChinieseSet(ref data2[index]);
			}
		}
		
        int sum = 0;

        // Label index and save slot differ by one up to index 11 and by two afterwards: data[11]
        // reads slot 12, and data[12] reads slot 14.
        data[0].text = SaveData.OnlineKomaUseCountLoad(1) + kai[(int)Language.NowLanguage];
        data[1].text = SaveData.OnlineKomaUseCountLoad(2) + kai[(int)Language.NowLanguage];
        data[2].text = SaveData.OnlineKomaUseCountLoad(3) + kai[(int)Language.NowLanguage];
        data[3].text = SaveData.OnlineKomaUseCountLoad(4) + kai[(int)Language.NowLanguage];
        data[4].text = SaveData.OnlineKomaUseCountLoad(5) + kai[(int)Language.NowLanguage];
        data[5].text = SaveData.OnlineKomaUseCountLoad(6) + kai[(int)Language.NowLanguage];
        data[6].text = SaveData.OnlineKomaUseCountLoad(7) + kai[(int)Language.NowLanguage];
        data[7].text = SaveData.OnlineKomaUseCountLoad(8) + kai[(int)Language.NowLanguage];
        data[8].text = SaveData.OnlineKomaUseCountLoad(9) + kai[(int)Language.NowLanguage];
        data[9].text = SaveData.OnlineKomaUseCountLoad(10) + kai[(int)Language.NowLanguage];
        data[10].text = SaveData.OnlineKomaUseCountLoad(11) + kai[(int)Language.NowLanguage];
        data[11].text = SaveData.OnlineKomaUseCountLoad(12) + kai[(int)Language.NowLanguage];
        data[12].text = SaveData.OnlineKomaUseCountLoad(14) + kai[(int)Language.NowLanguage];
        data[13].text = SaveData.OnlineKomaUseCountLoad(15) + kai[(int)Language.NowLanguage];

        // The total includes slot 13 even though it has no label, so the fourteen shown
        // percentages can add up to less than 100 when slot 13 has uses.
        for (int i = 1; i <= 15; i++) {
            sum += SaveData.OnlineKomaUseCountLoad(i);
        }

        // Guards the division: with no uses at all, every label shows "0％" (0f concatenates as
        // "0") instead of the NaN that 0/0 gives for floats.
        if (sum == 0) {
            for (int i = 0; i < data2.Length; i++)
            {
                data2[i].text = 0f + "％";
            }
        }
        else {
            // The float cast keeps the division from truncating to 0. For example, 3 uses out of a
            // sum of 8 gives 3/8*100 = 37.5, shown as "37.5％".
            data2[0].text = ((float)SaveData.OnlineKomaUseCountLoad(1) / sum * 100).ToString("f1") + "％";
            data2[1].text = ((float)SaveData.OnlineKomaUseCountLoad(2) / sum * 100).ToString("f1") + "％";
            data2[2].text = ((float)SaveData.OnlineKomaUseCountLoad(3) / sum * 100).ToString("f1") + "％";
            data2[3].text = ((float)SaveData.OnlineKomaUseCountLoad(4) / sum * 100).ToString("f1") + "％";
            data2[4].text = ((float)SaveData.OnlineKomaUseCountLoad(5) / sum * 100).ToString("f1") + "％";
            data2[5].text = ((float)SaveData.OnlineKomaUseCountLoad(6) / sum * 100).ToString("f1") + "％";
            data2[6].text = ((float)SaveData.OnlineKomaUseCountLoad(7) / sum * 100).ToString("f1") + "％";
            data2[7].text = ((float)SaveData.OnlineKomaUseCountLoad(8) / sum * 100).ToString("f1") + "％";
            data2[8].text = ((float)SaveData.OnlineKomaUseCountLoad(9) / sum * 100).ToString("f1") + "％";
            data2[9].text = ((float)SaveData.OnlineKomaUseCountLoad(10) / sum * 100).ToString("f1") + "％";
            data2[10].text = ((float)SaveData.OnlineKomaUseCountLoad(11) / sum * 100).ToString("f1") + "％";
            data2[11].text = ((float)SaveData.OnlineKomaUseCountLoad(12) / sum * 100).ToString("f1") + "％";
            data2[12].text = ((float)SaveData.OnlineKomaUseCountLoad(14) / sum * 100).ToString("f1") + "％";
            data2[13].text = ((float)SaveData.OnlineKomaUseCountLoad(15) / sum * 100).ToString("f1") + "％";
        }
        
    }
   
}
