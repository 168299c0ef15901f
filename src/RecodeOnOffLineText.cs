/*
 * Each frame, labels the page shown by the PageController as offline or online data in the current
 * language. The data-delete object is shown only on offline pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecodeOnOffLineText : MonoBehaviour {
    [SerializeField]
    Text text;

    [SerializeField]
    PageController pageController;

    [SerializeField]
    int offlineMaxPage;

    [SerializeField]
    GameObject dataDeleteObj;

    string[] offlineString = { "オフラインデータ", "OfflineData", "离线数据" };

    string[] onlineString = { "オンラインデータ", "OnlineData", "在线数据" };

    void Start() {
        if (FontManager.Incetanse != null) {
            FontManager.Incetanse.ChinieseSet(ref text);
        }
    }

    // Update is called once per frame
    void Update () {
		// The comparison is inclusive: with offlineMaxPage 2, page 2 still counts as offline and
		// page 3 as online.
		if(pageController.GetPage <= offlineMaxPage) {
            text.text = offlineString[(int)Language.NowLanguage];
            dataDeleteObj.SetActive(true);
        }
        else {
            text.text = onlineString[(int)Language.NowLanguage];
            dataDeleteObj.SetActive(false);
        }
	}
}
