using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The opening ranking screen: the openings played online in the last days, best win rate first,
/// each row opening that opening's games, and their shares in a circle graph.
/// </summary>
public class SenkeiRankManager : MonoBehaviour
{
    /// <summary>
    /// How many days of games the ranking sums.
    /// </summary>
    private const int rankDays = 30;

    [SerializeField] private SenkeiRankNode nodeOrigin;
    [SerializeField] private CircleGraph circleGraph;
    [SerializeField] private GameObject loadingObj;
    [SerializeField] private Text noneDataText;

    /// <summary>
    /// The share of each opening shown, drawn by CircleGraph.
    /// </summary>
    public List<float> rateList = new List<float>();

    void Start()
    {
        nodeOrigin.gameObject.SetActive(false);
        noneDataText.gameObject.SetActive(false);
        loadingObj.SetActive(true);

        SenkeiRate.GetSenkeiRateList(rankDays, (json) =>
        {
            loadingObj.SetActive(false);
            List<SenkeiRateDto> list = json.senkeiRateList == null ? new List<SenkeiRateDto>() : json.senkeiRateList.FindAll(dto => dto.count > 0);
            if (list.Count == 0)
            {
                noneDataText.gameObject.SetActive(true);
                return;
            }

            // Best win rate first; the more played opening first on a tie.
            list.Sort((a, b) => a.win * b.count != b.win * a.count ? (b.win * a.count).CompareTo(a.win * b.count) : b.count.CompareTo(a.count));
            int total = 0;
            foreach (SenkeiRateDto dto in list)
            {
                total += dto.count;
            }

            rateList.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                SenkeiRankNode node = Instantiate(nodeOrigin);
                node.transform.SetParent(nodeOrigin.transform.parent);
                node.transform.localScale = nodeOrigin.transform.localScale;
                node.transform.localPosition = new Vector3(nodeOrigin.transform.localPosition.x, nodeOrigin.transform.localPosition.y - 150f * i, nodeOrigin.transform.localPosition.z);
                node.SetInfo(i + 1, list[i].senkei_id, list[i].win * 100f / list[i].count);
                node.gameObject.SetActive(true);

                rateList.Add((float)list[i].count / total);
            }
            circleGraph.Show();
        }, () =>
        {
            loadingObj.SetActive(false);
            noneDataText.gameObject.SetActive(true);
        });
    }

    public void TitleButton()
    {
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
    }
}
