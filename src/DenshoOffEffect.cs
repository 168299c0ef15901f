/*
 * While this object is enabled, the listed objects are hidden, the timers are reset and the count
 * labels are refreshed, and End undoes this. OnEnable fills defActive index by index from Off, and
 * End hides this object and usingOff and restores each entry by the same index. End relies on
 * OnEnable having run first, so that defActive matches Off in length.
 */
using UnityEngine;
using UnityEngine.UI;
public class DenshoOffEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject[] Off;
    [SerializeField]
    private GameObject usingOff;

    private bool[] defActive;

    [SerializeField]
    private TimeRate[] timeRate = null;

    [SerializeField]
    private Text[] numText;

    private void OnEnable()
    {
        // Active states are recorded so End can restore them.
        defActive = new bool[Off.Length];
        int i = 0;
        foreach (var o in Off)
        {
            defActive[i] = o.activeSelf;
            o.SetActive(false);
            ++i;
        }
        foreach(var t in timeRate)
        {
            t.Reset();
        }

        foreach(var n in numText)
        {
            // Each label shows an x followed by the current SaveData.Densho count.
            n.text = "x" + SaveData.Densho;
        }
    }

    public void End()
    {
        this.gameObject.SetActive(false);
        int i = 0;
        foreach (var o in Off)
        {
            // Destroyed entries are skipped, but the index still advances so defActive stays
            // aligned with Off.
            if(o != null)
            {
                o.SetActive(defActive[i]);
            }
            ++i;
        }

        usingOff.SetActive(false);
    }
}
