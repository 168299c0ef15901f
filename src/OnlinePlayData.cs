/*
 * Shows saved online-play statistics from SaveData as "label : value" lines in a Text component,
 * and toggles a GameObject on and off. ShowData appends to the existing text rather than replacing
 * it, so each call adds another full block under the earlier output.
 */
using Stores;
using UnityEngine;

using UnityEngine.UI;

public class OnlinePlayData : MonoBehaviour
{
    [SerializeField]
    Text text;
    [SerializeField]
    GameObject obj;

    public void ShowData()
    {
        text.text += "OnlineTotleCount" + " : " + SaveData.OnlineTotleCount + "\n";
        // The eight labelled lines read OnlineHishaSuziLoad at indices 0 through 7, in this order.
        text.text += "Ibisha" + " : " + SaveData.OnlineHishaSuziLoad(0) + "\n";
        text.text += "Sodebisha" + " : " + SaveData.OnlineHishaSuziLoad(1) + "\n";
        text.text += "Migisokenbisha" + " : " + SaveData.OnlineHishaSuziLoad(2) + "\n";
        text.text += "Nakabisha" + " : " + SaveData.OnlineHishaSuziLoad(3) + "\n";
        text.text += "Sikenbisha" + " : " + SaveData.OnlineHishaSuziLoad(4) + "\n";
        text.text += "Sankenbisha" + " : " + SaveData.OnlineHishaSuziLoad(5) + "\n";
        text.text += "Mukaibisha" + " : " + SaveData.OnlineHishaSuziLoad(6) + "\n";
        text.text += "Other" + " : " + SaveData.OnlineHishaSuziLoad(7) + "\n";
        // Piece-use counts for keys 1 through 15, labelled only by their number.
        for (int i = 1; i <= 15; i++)
        {
            text.text += i.ToString() + " : " + SaveData.OnlineKomaUseCountLoad(i) + "\n";
        }
        text.text += "OnlineTotleTe" + " : " + SaveData.OnlineTotleTe + "\n" + "OnlineTotleThinkTime" + " : " + SaveData.OnlineTotleThinkTime + "\n" + "OnlineTotleOute" + " : " + SaveData.OnlineTotleOute + "\n" + "OnlineTotleEnemyOute" + " : " + SaveData.OnlineTotleEnemyOute + "\n";
    }

    public void OnOff()
    {
        // Flips obj based on its own activeSelf flag, so an inactive parent can keep it hidden
        // even when this sets it active.
        obj.SetActive(!obj.activeSelf);
    }
}
