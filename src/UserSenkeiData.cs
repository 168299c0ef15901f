/*
 * Lists every strategy whose saved count is above zero as a name-and-count line under a header, in
 * table order. Each line uses the first comma-separated name of its SenkeiData row. Nothing
 * happens when no Text is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserSenkeiData : MonoBehaviour
{
    [SerializeField] private Text text;
    private SenkeiData senkeiData = new SenkeiData();

    void Start()
    {
        if (text == null)
        {
            return;
        }
        char splitBig = '_';
        char splitSmall = ',';
        string senkeiDataRow = senkeiData.SenkeiDataString[0];
        text.text = "戦型　回数\n";
        for (int i = 1; i < senkeiData.SenkeiDataString.Length; i++)
        {
            senkeiDataRow = senkeiData.SenkeiDataString[i];
            string[] itemsBig = senkeiDataRow.Split(splitBig);
            string senkeiData_all = itemsBig[0];
            string[] itemsSmall = senkeiData_all.Split(splitSmall);
            string senkieName = itemsSmall[0];
            int id = int.Parse(itemsBig[1]);
            // Strategies with a count of zero are left out; row 0 of the table is skipped, as in
            // the other lookups.
            if (SaveData.SenkeiCountLoad(id) > 0)
            {
                text.text = text.text + senkieName + "　" + SaveData.SenkeiCountLoad(id) + "\n";
            }
        }
    }
}
