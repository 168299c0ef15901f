/*
 * Shows one saved currency count (diamonds, Sakin or Densho, per itemType) in a Text and animates
 * the label toward the current value each frame. OnEnable snaps the shown value to the real one,
 * and Update then steps it by 1 plus a tenth of the remaining gap, clamped so it never overshoots.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondTextSet : MonoBehaviour {

    public enum ItemType
    {
        Diamond,
        Sakin,
        Densho
    }

    [SerializeField]
    Text uILabel;

    public ItemType itemType;

    /// <summary>
    /// The value currently shown, kept as a float so the fractional steps build up between frames.
    /// </summary>
    float nowDiamon;

    void OnEnable () {
        if (uILabel == null)
        {
            uILabel = gameObject.GetComponent<Text>();
        }

        if (uILabel != null)
        {
            uILabel.text = HaveNum().ToString();
        }

        nowDiamon = HaveNum();
    }

    void Update()
    {
        if (uILabel != null)
        {
            CoinCheck();
        }
    }

    void CoinCheck()
    {
        if (nowDiamon < HaveNum())
        {
            // Example: shown 0 and target 100 gives a step of 1 + 10 = 11, then a step of 1 + 8.9
            // = 9.9 to reach 20.9, so large gaps close quickly and small ones by about 1 a frame.
            nowDiamon += 1f + (Mathf.Abs(Mathf.Abs(HaveNum()) - Mathf.Abs(nowDiamon))) / 10;

            if (nowDiamon > HaveNum())
            {
                nowDiamon = HaveNum();
            }
        }
        if(nowDiamon > HaveNum())
        {
            nowDiamon -= 1f + (Mathf.Abs(Mathf.Abs( HaveNum()) - Mathf.Abs(nowDiamon))) / 10;

            if (nowDiamon < HaveNum())
            {
                nowDiamon = HaveNum();
            }
        }

        // The cast truncates, so 20.9 is shown as 20.
        uILabel.text = ((int)nowDiamon).ToString();
    }

    int HaveNum()
    {
        if (itemType == ItemType.Diamond)
        {
            return SaveData.Diamond;
        }
        else if (itemType == ItemType.Sakin)
        {
            return SaveData.Sakin;
        }

        return SaveData.Densho;
    }
}
