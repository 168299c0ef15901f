using UnityEngine;

/// <summary>
/// The tabs of the kifu list screen: 0 the offline games, 1 the online games, 2 the own tags,
/// 3 the shared tags.
/// </summary>
public class OnOffLineKifuManager : MonoBehaviour
{
    /// <summary>
    /// Set to open the screen on the online tab.
    /// </summary>
    public static bool OnlineStart { get; set; }

    /// <summary>
    /// The tab open.
    /// </summary>
    public static int TabNumber { get; set; }

    [SerializeField]
    private KifuLocalUserDataManager kifuLocalUserDataManager;
    [SerializeField]
    private OnlineRecordManager onlineRecordManager;
    [SerializeField]
    private TagSelectManager tagSelectManager;

    void Start()
    {
        TabChange(OnlineStart ? 1 : 0);
        OnlineStart = false;
    }

    /// <summary>
    /// Shows the panel of the tab; a tags tab lists its tags anew.
    /// </summary>
    public void TabChange(int tabNumber)
    {
        TabNumber = tabNumber;
        kifuLocalUserDataManager.gameObject.SetActive(tabNumber == 0);
        onlineRecordManager.gameObject.SetActive(tabNumber == 1);
        tagSelectManager.gameObject.SetActive(tabNumber >= 2);
        if (tabNumber >= 2)
        {
            tagSelectManager.SetItem(tabNumber);
        }
    }
}
