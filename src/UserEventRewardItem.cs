/*
 * Fills one event reward row. It shows the condition text for the current language, then the
 * reward as diamonds when item_id is 0, densho when it is -1, or otherwise an avatar catalog entry
 * looked up by id. A received filter covers the row when cleared. The avatar entry is a fresh
 * clone of a hidden template, rebuilt on each Initialize call.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserEventRewardItem : MonoBehaviour
{
    [SerializeField]
    MyPageData myPageDataPrefab;

    [SerializeField]
    AvatarCatalogItem avatarCatalogItem;

    [SerializeField]
    private GameObject diamondParent;
    [SerializeField]
    private Text diamondNumText;

    [SerializeField]
    private GameObject denshoParent;
    [SerializeField]
    private Text denshoNumText;

    [SerializeField]
    private Text conditionText;

    [SerializeField]
    private GameObject receivedFilter;

    private AvatarCatalogItem avatarCatalogItemCopy;

    public void Initialize(UserEventRewardMaster uerm, bool isClear)
    {
        // The clone must exist first, because every branch below toggles avatarCatalogItemCopy.
        GenerateAvatarItem();

        // 条件条
        switch (Language.NowLanguage)
        {
            // A language other than these three matches no case, so conditionText keeps its
            // previous text.
            case Language.LANGUAGE.Japanese:
                conditionText.text = uerm.condition_jp;
                break;
            case Language.LANGUAGE.English:
                conditionText.text = uerm.condition_en;
                break;
            case Language.LANGUAGE.Chinese:
                conditionText.text = uerm.condition_cn;
                break;
        }

        if (uerm.item_id == 0)
        {
            avatarCatalogItemCopy.gameObject.SetActive(false);

            diamondParent.gameObject.SetActive(true);
            denshoParent.gameObject.SetActive(false);

            diamondNumText.text = "x" + uerm.item_num;
        }
        else if (uerm.item_id == -1)
        {
            avatarCatalogItemCopy.gameObject.SetActive(false);

            diamondParent.gameObject.SetActive(false);
            denshoParent.gameObject.SetActive(true);

            denshoNumText.text = "x" + uerm.item_num;
        }
        else
        {
            avatarCatalogItemCopy.gameObject.SetActive(true);

            diamondParent.gameObject.SetActive(false);
            denshoParent.gameObject.SetActive(false);

            // If no avatar master has this id, avatarM stays null and is passed on as null. If
            // several match, the last one wins.
            AvatarMaster avatarM = null;
            for (int i = 0; i < AvatarManager.AvatarMasterList.Count; i++)
            {
                if (AvatarManager.AvatarMasterList[i].id == uerm.item_id)
                {
                    avatarM = AvatarManager.AvatarMasterList[i];
                }
            }
            avatarCatalogItemCopy.Initialize(avatarM, myPageDataPrefab.avatarItem, false, false, false, false);
        }
        receivedFilter.gameObject.SetActive(isClear);
    }

    private void GenerateAvatarItem()
    {
        // The template stays hidden and only clones are shown. The previous clone is destroyed so
        // that repeated Initialize calls do not stack copies.
        avatarCatalogItem.gameObject.SetActive(false);
        if (avatarCatalogItemCopy != null)
        {
            Destroy(avatarCatalogItemCopy.gameObject);
            avatarCatalogItemCopy = null;
        }
        avatarCatalogItemCopy = Instantiate(avatarCatalogItem, avatarCatalogItem.transform.position, avatarCatalogItem.transform.rotation, avatarCatalogItem.transform.parent);
        // Setting sibling index 3 fixes the clone's position among the parent's children, which
        // decides its draw and layout order in the UI.
        avatarCatalogItemCopy.transform.SetSiblingIndex(3);
    }
}
