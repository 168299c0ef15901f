/*
 * Finds the row of the SenkeiData table whose id equals SaveData.SenkeiIDBest and shows its first
 * listed name with SaveData.OnlineTactics and that value's saved count; if no row matches, the
 * text is left unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OpenSenkeiBest : MonoBehaviour
{
    [SerializeField] private Text text;

    // Use this for initialization
    void Start()
    {

        SenkeiData senkeiData = new SenkeiData();
        char splitBig = '_';
        char splitSmall = ',';
        string senkeiDataRow = string.Empty;
        for (int i = 1; i < senkeiData.SenkeiDataString.Length; i++)
        {
            senkeiDataRow = senkeiData.SenkeiDataString[i];
            string[] itemsBig = senkeiDataRow.Split(splitBig);
            string senkeiData_all = itemsBig[0];
            string[] itemsSmall = senkeiData_all.Split(splitSmall);
            // Always takes the first comma-separated name, with no per-language choice; row 0 is
            // skipped as in the other table lookups.
            string senkieName = itemsSmall[0];
            int id = int.Parse(itemsBig[1]);
            if (id == SaveData.SenkeiIDBest) {
                text.text = "戦型ベスト\n"+senkieName+"\n"+"SaveData.OnlineTactics : " + SaveData.OnlineTactics + "\n" + "SaveData.SenkeiCountLoad(SaveData.OnlineTactics) : " + SaveData.SenkeiCountLoad(SaveData.OnlineTactics);
                break;
            }
        }
    }
}
