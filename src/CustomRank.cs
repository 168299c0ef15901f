/*
 * Shows a rank's number using one of two text-and-image pairs: dan ranks show the dan pair, and
 * any other kind shows the kyu pair. Both texts always get the number, so only which pair is
 * visible changes between calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomRank : MonoBehaviour
{
    [SerializeField]
    private Text customRankKyuText;
    [SerializeField]
    private Image customRankKyuImage;
    [SerializeField]
    private Text customRankDanText;
    [SerializeField]
    private Image customRankDanImage;

    public void Initialize(OnlineMaster.Rank rankMaster)
    {
        bool isDan = false;
        if(rankMaster.kyuDan == BANTYPE.DAN)
        {
            isDan = true;
        }

        customRankDanText.text = rankMaster.number.ToString();
        customRankKyuText.text = rankMaster.number.ToString();

        // The kyu pair's visibility is always the inverse of the dan pair's, so exactly one pair
        // shows.
        customRankKyuText.gameObject.SetActive(!isDan);
        customRankKyuImage.gameObject.SetActive(!isDan);

        customRankDanText.gameObject.SetActive(isDan);
        customRankDanImage.gameObject.SetActive(isDan);
    }
}
