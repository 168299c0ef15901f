/*
 * Lists unopened presents and the present history in two tabs, one row per entry, cloned from a
 * template GiftIndex and stacked downward. GetList and GetHistory flip historyFlag, recolour the
 * tabs, clear their own rows, hide the other tab's rows and request data from JALNEDOR.Present.
 * The success callbacks then build rows through CreateIndex. Update keeps the three new labels on
 * while the unopened tab shows any row whose getFlag is false. GetItem credits one received
 * present to SaveData by element id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JALNEDOR;

/// <summary>
/// プレゼント一覧.
/// 
/// 
/// </summary>
public class GiftWinodw : MonoBehaviour
{
    [System.Serializable]
    public class Data
    {

        private int page_max;

        [System.Serializable]
        public class Present
        {
            public int id;
            public string userId;
            public int senderId;
            public int presentType;
            public int elementId;
            public int elementVolume;
            public int isPending;
            public string insertDatetime;
            public string presentGetTime;
            public string userMessage;

        }

        public Present[] list;

    }

    public Image giftTabSprite;
    public Image recordTabSprite;

    public Text giftTabLabel;
    public Text recordTabLabel;

    public GiftIndex indexOriginal;
    /// <summary>
    /// Vertical gap between rows; the row at list position n is placed n × 105 below the template,
    /// so the third row sits 210 lower.
    /// </summary>
    const float indexHeight = 105.0f;

    public GameObject openButton;

    public GameObject newLabel;

    public GameObject newLabel2;

    public GameObject newLabel3;

    //未開封のプレゼント一覧
    List<GiftIndex> indexList = new List<GiftIndex>();

    List<GiftIndex> indexHistoryList = new List<GiftIndex>();

    /// <summary>
    /// True while the history tab is showing. It starts true so the GetList call in Start passes
    /// its guard and opens the unopened tab.
    /// </summary>
    bool historyFlag = true;

    JALNEDOR.Present present = new JALNEDOR.Present();

    //指定箇所と同期すること MainManager.UserItem.KIND_COUNT
    private int itemKind = 4;

    void Start()
    {

        // The template only supplies clones and is kept hidden so it never shows as an empty row.
        if (indexOriginal.gameObject.activeSelf)
        {
            indexOriginal.gameObject.SetActive(false);
        }

        // Presents are requested only once the user has a generated ID, because both loads send it
        // to the server.
        if (!string.IsNullOrEmpty(MainManager.User.GenerateId))
        {
            GetList();
        }
    }

    private void Update()
    {
        // With no rows, Update leaves the labels as GetListSuccess last set them.
        if (0 < indexList.Count)
        {
            for (int i = 0; i < indexList.Count; i++)
            {
                //履歴が非表示で、プレゼント受取確認が未確認のオブジェクトがあれば
                //新着オブジェクトを表示.
                if (!historyFlag && !indexList[i].getFlag)
                {
                    newLabel.gameObject.SetActive(true);
                    newLabel2.gameObject.SetActive(true);
                    newLabel3.gameObject.SetActive(true);

                    return;
                }
            }

            //for文を抜けた場合は新着表示を消す.
            newLabel.gameObject.SetActive(false);
            newLabel2.gameObject.SetActive(false);
            newLabel3.gameObject.SetActive(false);

        }
    }

    private void LateUpdate()
    {
    }

    /// <summary>
    /// 履歴未開封一覧境界タブ色変更
    /// </summary>
    private void ChangeTabColor()
    {
        // The active tab is white and the other is gray; while history shows, the gift tab is
        // gray.
        giftTabSprite.color = historyFlag ? Color.gray : Color.white;
        recordTabSprite.color = !historyFlag ? Color.gray : Color.white;
    }

    public void GetList()
    {
        // Returns when the unopened tab is already showing, so repeated clicks do not reload or
        // duplicate rows.
        if (!historyFlag)
        {
            return;
        }

        historyFlag = false;
        ChangeTabColor();

        for (int i = 0; i < indexList.Count; i++)
        {
            // Rows whose objects were already destroyed compare equal to null in Unity and are
            // skipped.
            if (indexList[i] == null)
            {
                continue;
            }
            Destroy(indexList[i].gameObject);
        }
        indexList.Clear();

        HideIndexList(indexHistoryList);

        string generateId = MainManager.User.GenerateId;
        // Rows are built later in GetListSuccess when the response arrives; no failure handler is
        // passed.
        present.LoadPresentList(generateId, GetListSuccess, null);


    }

    void GetListSuccess(JALNEDOR.PresentJson presentJson)
    {
        // Unity's overloaded == makes a destroyed component equal null, so a response that arrives
        // after the window is gone stops here.
        if (this == null)
        {
            Debug.Log("<color=yellow>途中で遷移した</color>");
            return;
        }

        List<PresentDto> dtoList = presentJson.presentList;

        CreateIndex(dtoList, indexList);

        // Unopened presents have not been received yet, so their received-time label is cleared.
        for (int i = 0;i < indexList.Count;i++)
        {
            indexList[i].getTimeLabel.text = string.Empty;
        }

        // Any row turns the labels on; Update then narrows this to rows whose getFlag is false
        // while this tab shows.
        bool hasNewPresent = 0 < indexList.Count;
        newLabel.gameObject.SetActive(hasNewPresent);
        newLabel2.gameObject.SetActive(hasNewPresent);
        newLabel3.gameObject.SetActive(hasNewPresent);
    }

    public void GetHistory()
    {
        // Mirror of the guard in GetList: a second click on the history tab does nothing.
        if (historyFlag)
        {
            return;
        }

        historyFlag = true;
        ChangeTabColor();

        for (int i = 0; i < indexHistoryList.Count; i++)
        {
            Destroy(indexHistoryList[i].gameObject);
        }
        indexHistoryList.Clear();

        HideIndexList(indexList);

        string generateId = MainManager.User.GenerateId;
        present.LoadPresentHistoryList(generateId, GetHistorySuccess, null);
    }

    void GetHistorySuccess(JALNEDOR.PresentJson presentJson)
    {
        List<PresentDto> dtoList = presentJson.presentList;

        // CreateIndex returns early when the window has been destroyed, which covers a late
        // history response.
        CreateIndex(dtoList, indexHistoryList);

        for (int i = 0;i < indexHistoryList.Count;i++)
        {
            // History rows keep the received time and clear the insert time, the reverse of the
            // unopened tab.
            indexHistoryList[i].Hide();
            indexHistoryList[i].insertTimeLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// history　GetList()　共通の非表示メソッド
    /// </summary>
    void HideIndexList(List<GiftIndex> hideIndexList)
    {
        // Null entries are skipped for the same reason as in GetList.
        for (int i = 0,len=hideIndexList.Count; i <len; i++)
        {
            if (hideIndexList[i] == null)
            {
                continue;
            }
            hideIndexList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// プレゼント表示オブジェクトを生成.
    /// </summary>
    /// <param name="dtoList">プレゼントデータ</param>
    void CreateIndex(List<PresentDto> dtoList, List<GiftIndex> indexList)
    {
        if (this == null)
        {
            return;
        }

        // A null or empty response builds nothing, leaving the target list empty.
        if (dtoList == null || dtoList.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < dtoList.Count; i++)
        {
            // Each clone joins the template's parent with the template's scale. Its offset uses
            // the target list's current count, not i, so new rows continue below any already
            // listed.
            GiftIndex giftIndex = (GiftIndex)Instantiate(indexOriginal);
            giftIndex.transform.parent = indexOriginal.transform.parent;
            giftIndex.transform.localScale = indexOriginal.transform.localScale;
            // Example: with two rows already in the list, this clone goes 2 × 105 = 210 below the
            // template.
            giftIndex.transform.localPosition = indexOriginal.transform.localPosition + Vector3.down * indexHeight * indexList.Count;
            giftIndex.gameObject.SetActive(true);

            giftIndex.textLabel.text = dtoList[i].description;
            giftIndex.insertTimeLabel.text = dtoList[i].start + "";

            giftIndex.getTimeLabel.text = dtoList[i].Start + "";

            giftIndex.id = dtoList[i].id;

            //プレゼント種類をコジンなどのアイコンで表示
            giftIndex.presentType = dtoList[i].itemId;
            // Type and element ID both come from itemId, so GetItem and the icon see the same
            // value.
            giftIndex.elementId = dtoList[i].itemId;
            giftIndex.elementVolume = dtoList[i].count;

            giftIndex.getCountLabel.text = giftIndex.elementVolume.ToString();
            // For type 3, GetItem reads elementVolume as an avatar ID rather than an amount, so no
            // count is shown.
            if(giftIndex.presentType==3)
            {
                giftIndex.getCountLabel.text = string.Empty;
            }

            //日時
            System.DateTime jstTime = dtoList[i].Start;
            // These formatted strings replace the raw values assigned just above; both labels show
            // the same start time.
            string timeString = jstTime.ToString("yyyy-MM-dd HH:mm:ss");
            giftIndex.insertTimeLabel.text = timeString;

            System.DateTime jstTime1 = dtoList[i].Start;
            string timeString1 = jstTime1.ToString("yyyy-MM-dd HH:mm:ss");
            giftIndex.getTimeLabel.text = timeString1;

            if (string.IsNullOrEmpty(giftIndex.icon.sprite.name))
            {
                Destroy(giftIndex.getButton.gameObject);
            }

            // History rows never offer a get button.
            if (historyFlag)
            {
                giftIndex.getButton.gameObject.SetActive(false);
            }

            //プレゼントの種類数の範囲外
            if (dtoList[i].itemId < 1
                || dtoList[i].itemId > itemKind)
            {
                // Only IDs from 1 to itemKind (4) keep their button, matching the four cases in
                // GetItem.
                giftIndex.getButton.gameObject.SetActive(false);
            }

            indexList.Add(giftIndex);
        }
    }

    /// <summary>
    /// アイテムを追加.
    /// </summary>
    /// <param name="presentType"></param>
    /// <param name="elementId"></param>
    /// <param name="elementVolume"></param>
    public void GetItem(int presentType, int elementId, int elementVolume)
    {
        //銅貨などの確認
        switch (elementId)
        {
            #region ゲーム変数設定
            // Switches on elementId only; presentType is not read. Unknown IDs grant nothing.
            case 1:
                SaveData.Diamond += elementVolume;
                break;
            case 2:
                SaveData.Sakin += elementVolume;
                break;
            case 3:
                AvatarMaster mst = null;

                // Finds the avatar master whose id equals elementVolume; if several match, the
                // last one wins.
                for (int i = 0; i < AvatarManager.AvatarMasterList.Count; i++)
                {
                    if (AvatarManager.AvatarMasterList[i].id == elementVolume)
                    {
                        mst = AvatarManager.AvatarMasterList[i];
                    }
                }

                // No matching avatar means nothing is granted.
                if (mst == null)
                {
                    break;
                }

                // Records a single purchase of the avatar through its category and category ID.
                SaveData.OnlineIconBuyRecord((int)mst.category, mst.categoryID, 1);
                break;
            case 4:
                SaveData.Densho += elementVolume;
                break;
                #endregion
        }
    }

    /// <summary>
    /// Reloads the unopened list; when that tab is already showing, the guard in GetList makes this
    /// do nothing.
    /// </summary>
    void ClickOpenButton()
    {
        GetList();
    }
}
