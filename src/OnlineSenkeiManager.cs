//戦型ランキングで表示するOnline棋譜の管理
using System;
using System.Collections.Generic;
using static GameProgram;
using UnityEngine;
using UnityEngine.UI;

public class OnlineSenkeiManager : MonoBehaviour
{
    /// <summary>
    /// Template row cloned once per record; its local position is the top row's slot, and its scale
    /// is copied to each clone.
    /// </summary>
    [SerializeField] private OnlineRecordItem itemOrigin;
    /// <summary>
    /// Scrolled content that holds the rows. Its height is 250 per row plus 250 for the page-button
    /// strip, and its local y is the scroll offset that Update reads.
    /// </summary>
    [SerializeField] private RectTransform itemParent;
    [SerializeField] private Text senkeiText;

    /// <summary>
    /// Receives one-record lists from the Export and ClipBoard methods below through the matching
    /// KifuExport method.
    /// </summary>
    [SerializeField] private KifuExport kifuExport;
    [SerializeField] private KifuDetail kifuDetail;

    [SerializeField] private GameObject loadingObj;
    [SerializeField] private Text noneKifuDataText;

    /// <summary>
    /// A row and its KifuData are added at the same index, so itemList[n] and kifuDataList[n]
    /// describe the same record; KifuExport.slotNum - 1 indexes both.
    /// </summary>
    private List<OnlineRecordItem> itemList = new List<OnlineRecordItem>();
    private List<KifuData> kifuDataList = new List<KifuData>();
    /// <summary>
    /// Strategy ID whose records this screen lists. SenkeiRankNode sets it before the scene loads
    /// and BackScene sets it when returning; Start and SetUp read it.
    /// </summary>
    public static int OpenSenkei_ID = 0;
    public static List<int> opendRireki = new List<int>();	//開いた棋譜をストックしておく

    /// <summary>
    /// Zero-based page sent with the record query; NextProblem and PreProblem change it by one and
    /// reload.
    /// </summary>
    private int nowpage = 0;
    /// <summary>
    /// Template for the strip under the last row that holds the page buttons. The next and previous
    /// buttons share one clone, which is destroyed with its child buttons on each page change.
    /// </summary>
    [SerializeField] protected GameObject buttonParent;
    private GameObject buttonParentClone = null;
    [SerializeField] protected GameObject nextButton;
    private GameObject nextButtonClone = null;
    [SerializeField] protected GameObject preButton;
    private GameObject preButtonClone = null;

    /// <summary>
    /// Content position captured in Start; Update measures scrolling from it, and page changes move
    /// the content back to it.
    /// </summary>
    private Vector3 itemParentStartPos = Vector3.zero;

    /// <summary>
    /// Pushes an entry of sceneType 1 for the current strategy onto the shared OnlineRecordManager
    /// history so BackScene can return to this list, then loads the first page.
    /// </summary>
    void Start()
    {
        OnlineRecordData data = new OnlineRecordData();
        data.senkeiID = OpenSenkei_ID;
        data.sceneType = 1;
        OnlineRecordManager.opendRireki.Add(data);
        SetUp();
        itemParentStartPos = itemParent.localPosition;
    }

    /// <summary>
    /// Sets the heading from the local strategy table. It then asks the server for this strategy's
    /// play IDs and, with them, for the current page of records, building one row per record. A
    /// failure or an empty reply only hides the loading indicator.
    /// </summary>
    private void SetUp()
    {
        loadingObj.SetActive(true);
        int page_count = 6;
        if (SaveData.IsVip)
        {
            page_count = 90;
        }

        // Table rows have the form names_id, with one comma-separated name per language; for
        // example "A,B_7" gives id 7 and the names A and B.
        char splitBig = '_';
        char splitSmall = ',';

        SenkeiData senkeiData = new SenkeiData();
        string senkeiDataRow = senkeiData.SenkeiDataString[0];
        // Row 0 is skipped. The loop stops at the first row whose id matches; if none matches, the
        // heading keeps its previous text.
        for (int i = 1; i < senkeiData.SenkeiDataString.Length; i++)
        {
            senkeiDataRow = senkeiData.SenkeiDataString[i];
            string[] itemsBig = senkeiDataRow.Split(splitBig);
            int id = int.Parse(itemsBig[1]);
            if (id == OpenSenkei_ID)
            {
                string senkeiData_all = itemsBig[0];
                string[] itemsSmall = senkeiData_all.Split(splitSmall);
                string senkieName = itemsSmall[0];
                // A language index past the last name falls back to the first name; with names A,B
                // and language index 2, A is shown.
                if ((int)Language.NowLanguage <= itemsSmall.Length - 1)
                {
                    senkieName = itemsSmall[(int)Language.NowLanguage];
                }
                senkeiText.text = senkieName;
                break;
            }
        }

        // On success the play IDs are joined with commas, so 10, 11 and 12 become "10,11,12". They
        // are sent with the strategy ID and nowpage to fetch one page of records.
        Senkei.GetSenkeiIdList(OpenSenkei_ID, new System.Action<SenkeiJson>(json =>
        {
            // With no IDs, no rows are built.
            if (json.senkeiList == null || json.senkeiList.Count == 0)
            {
                loadingObj.SetActive(false);
                return;
            }
            var idList = json.senkeiList;
            string senkeiList = string.Empty;
            for (int i = 0, max = idList.Count; i < max; i++)
            {
                if (i != 0)
                {
                    senkeiList += splitSmall;
                }
                senkeiList += idList[i].play_id;
            }

            OnlineRecord.GetOnlineRecordPlayIdList(senkeiList, OpenSenkei_ID, nowpage, new System.Action<OnlineRecordJson>(json2 =>
            {
                // An empty page leaves the list empty and adds no page buttons.
                if (json2.onlineRecordList == null || json2.onlineRecordList.Count == 0)
                {
                    loadingObj.SetActive(false);
                    return;
                }

                var list = json2.onlineRecordList;

                //リストの行の高さ設定
                itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, 250f * list.Count);
                // Row i sits 250 units below the template, so row 0 is at the template's y and row
                // 3 at y - 750; SetInfo gets the 1-based rank i + 1.
                for (int i = 0, max = list.Count; i < max; i++)
                {
                    OnlineRecordItem item = Instantiate(itemOrigin);
                    item.transform.parent = itemParent;
                    item.transform.localScale = itemOrigin.transform.localScale;
                    item.transform.localPosition = new Vector3(itemOrigin.transform.localPosition.x,
                        itemOrigin.transform.localPosition.y + (-250f * i), itemOrigin.transform.localPosition.z);
                    item.SetInfo(i + 1, list[i]);
                    itemList.Add(item);
                    item.gameObject.SetActive(true);
                    OnlineRecordDto onlineRecordDataDto = list[i];
                    // The move list starts empty; the moves are fetched only when a row is
                    // exported by ExportKif or the similar methods.
                    KifuData kifuData_ = new KifuData(i + 1, new List<Te>(),
                                                    onlineRecordDataDto.rank_enemy, onlineRecordDataDto.result,
                                                    -1, onlineRecordDataDto.play_time, onlineRecordDataDto.play_count, onlineRecordDataDto.play_order,
                                                    -1, -1,
                                                    onlineRecordDataDto.name_enemy, onlineRecordDataDto.insert_datetime.ToString(), string.Empty, 0);
                    kifuDataList.Add(kifuData_);
                }

                // A page of exactly 30 rows counts as full and gets a next button; a shorter page
                // counts as the last.
                if (list.Count == 30 && nextButton != null)
                {
                    // Whichever of the two button blocks runs first creates the strip, once per
                    // page. It grows the content by 250 and places the strip one row below the
                    // last record.
                    if (buttonParentClone == null)
                    {
                        itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, itemParent.sizeDelta.y + 250f);
                        buttonParentClone = Instantiate(buttonParent);
                        buttonParentClone.transform.parent = itemParent;
                        buttonParentClone.transform.localScale = nextButton.transform.localScale;
                        buttonParentClone.transform.localPosition = new Vector3(buttonParent.transform.localPosition.x,
                            buttonParent.transform.localPosition.y + (-250f * list.Count), buttonParent.transform.localPosition.z);
                        buttonParentClone.gameObject.SetActive(true);
                    }
                    var nextButtonClone_ = Instantiate(nextButton);
                    nextButtonClone_.transform.parent = buttonParentClone.transform;
                    nextButtonClone_.transform.localScale = nextButton.transform.localScale;
                    // Page 0 has no previous button, so the next button is centred at x 0; on
                    // later pages it keeps the template's x to sit beside the previous button.
                    if (nowpage == 0)
                    {
                        nextButtonClone_.transform.localPosition = new Vector3(0, nextButton.transform.localPosition.y, nextButton.transform.localPosition.z);
                    }
                    else
                    {
                        nextButtonClone_.transform.localPosition = new Vector3(nextButton.transform.localPosition.x, nextButton.transform.localPosition.y, nextButton.transform.localPosition.z);
                    }

                    nextButtonClone_.gameObject.SetActive(true);
                    nextButtonClone = nextButtonClone_;
                }
                // Every page after the first gets a previous button in the same strip.
                if (nowpage != 0 && preButton != null)
                {
                    if (buttonParentClone == null)
                    {
                        itemParent.sizeDelta = new Vector2(itemParent.sizeDelta.x, itemParent.sizeDelta.y + 250f);
                        buttonParentClone = Instantiate(buttonParent);
                        buttonParentClone.transform.parent = itemParent;
                        buttonParentClone.transform.localScale = nextButton.transform.localScale;
                        buttonParentClone.transform.localPosition = new Vector3(buttonParent.transform.localPosition.x,
                            buttonParent.transform.localPosition.y + (-250f * list.Count), buttonParent.transform.localPosition.z);
                        buttonParentClone.gameObject.SetActive(true);
                    }
                    var preButtonClone_ = Instantiate(preButton);
                    preButtonClone_.transform.parent = buttonParentClone.transform;
                    preButtonClone_.transform.localScale = preButton.transform.localScale;
                    // When there is no next button, because the page has fewer than 30 rows, the
                    // previous button is centred at x 0.
                    if (list.Count < 30)
                    {
                        preButtonClone_.transform.localPosition = new Vector3(0, preButton.transform.localPosition.y, preButton.transform.localPosition.z);
                    }
                    else
                    {
                        preButtonClone_.transform.localPosition = new Vector3(preButton.transform.localPosition.x, preButton.transform.localPosition.y, preButton.transform.localPosition.z);
                    }

                    preButtonClone_.gameObject.SetActive(true);
                    preButtonClone = preButtonClone_;
                }
                loadingObj.SetActive(false);
                return;
            }), new System.Action(() =>
            {
                loadingObj.SetActive(false);
                return;
            }));
        }), new System.Action(() =>
        {
            loadingObj.SetActive(false);
        }));
    }

    /// <summary>
    /// Each frame, hides rows outside a 1500-unit band around the visible area and re-enables rows
    /// inside it. In row coordinates the band runs from -offsetYMax to -offsetYMin. Unscrolled,
    /// offsetYMin is -125 and offsetYMax is 1375, so rows with y from -1375 to 125 stay active.
    /// With the content 1000 above its start, the band becomes -2375 to -875.
    /// </summary>
    void Update()
    {
        Vector3 newPos = itemParent.localPosition;
        float offsetYMin = newPos.y - itemParentStartPos.y;
        offsetYMin -= 125;
        float rangeY = 1500;
        float offsetYMax = offsetYMin + rangeY;
        //描画処理とか考えるよりこの方がバグが出にくい
        if (itemList != null && itemList.Count > 0)
        {
            for (int i = 0, max = itemList.Count; i < max; i++)
            {
                // Rows already destroyed by Test or a page change are skipped.
                if (itemList[i] == null)
                {
                    continue;
                }
                if (itemList[i].transform.localPosition.y < -offsetYMax || itemList[i].transform.localPosition.y > -offsetYMin)
                {
                    itemList[i].gameObject.SetActive(false);
                }
                else
                {
                    // SetActive(true) is called only for rows that are currently inactive.
                    if (!itemList[i].gameObject.activeSelf)
                    {
                        itemList[i].gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    //動作確認のテストデータ
    public void Test()
    {
        // Destroys the current rows and builds two rows from fixed sample records ranked 1 and 2;
        // these rows get no per-index position.
        if (itemList.Count > 0)
        {
            foreach (OnlineRecordItem item in itemList)
            {
                Destroy(item.gameObject);
            }
        }
        itemList.Clear();

        List<OnlineRecordDto> data_ = new List<OnlineRecordDto>();
        data_.Add(new OnlineRecordDto(152, "a", "あ", 0, 0, "263", "2017-10-12T11:02:46"));
        data_.Add(new OnlineRecordDto(150, "a", "あ", 0, 1, "263", "2017-10-11T00:00:00"));
        for (int i = 0, max = data_.Count; i < max; i++)
        {
            OnlineRecordItem item = Instantiate(itemOrigin);
            item.transform.parent = itemParent;
            item.transform.localScale = itemOrigin.transform.localScale;
            item.SetInfo(i + 1, data_[i]);
            itemList.Add(item);
            item.gameObject.SetActive(true);
            OnlineRecordDto onlineRecordDataDto = data_[i];
            KifuData kifuData_ = new KifuData(i + 1, new List<Te>(),
                                            onlineRecordDataDto.rank_enemy, onlineRecordDataDto.result,
                                            -1, onlineRecordDataDto.play_time, onlineRecordDataDto.play_count, onlineRecordDataDto.play_order,
                                            -1, -1,
                                            onlineRecordDataDto.name_enemy, onlineRecordDataDto.insert_datetime.ToString(), string.Empty, 0);
        }
    }

    //タイトルシーンへ
    //スタックを空にして
    public void TitleScene()
    {
        // Clearing the history means the next visit to a record list starts with an empty back
        // stack.
        OnlineRecordManager.opendRireki.Clear();
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
    }
    //スタックを一つ戻して
    public void BackScene()
    {
        //一つ目のScene
        if (OnlineRecordManager.opendRireki.Count <= 1)
        {
            // With at most this screen's own entry left, there is nothing earlier to return to
            // among the record screens, so the history is cleared and KifuplaySetUp opens.
            OnlineRecordManager.opendRireki.Clear();
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.KifuplaySetUp.ToString());
            return;
        }

        int index = 0;
        int last = OnlineRecordManager.opendRireki.Count - 1;
        // Pops this screen's entry, then restores the statics from the entry below it and pops
        // that one too, because the scene being opened pushes its own entry again in its Start, as
        // this class's Start does. For example, history [A type 0, B type 1, current] loses
        // current and B, restores B's user name, kifu ID, platform and senkei ID, and opens the
        // senkei list.
        OnlineRecordManager.opendRireki.RemoveAt(last);
        last = OnlineRecordManager.opendRireki.Count - 1;
        //UserName
        OnlineRecordManager.userNameData = OnlineRecordManager.opendRireki[last].userNameData;
        //KifuID
        OnlineRecordManager.generateIdData = OnlineRecordManager.opendRireki[last].generateIdData;
        //Platform
        OnlineRecordManager.platformData = OnlineRecordManager.opendRireki[last].platformData;
        //SenkeiID
        OnlineSenkeiManager.OpenSenkei_ID = OnlineRecordManager.opendRireki[last].senkeiID;
        index = OnlineRecordManager.opendRireki[last].sceneType;
        OnlineRecordManager.opendRireki.RemoveAt(last);

        // sceneType 1 marks an entry pushed by this class's Start; any other value returns to
        // KifuplaySetUp with OnOffLineKifuManager.OnlineStart set.
        if (index == 1)
        {
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.OnlineSenkeiKifu.ToString());
        }
        else
        {
            OnOffLineKifuManager.OnlineStart = true;
            SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.KifuplaySetUp.ToString());
        }
    }

    /// <summary>
    /// Fetches the moves of the row chosen by the 1-based KifuExport.slotNum, using that row's id
    /// and platform. It stores them in the matching KifuData and passes that record alone to
    /// KifuExport.ExportKif.
    /// </summary>
    public void ExportKif()
    {
        loadingObj.SetActive(true);
        OnlineRecord.GetOnlineRecordKifuList(itemList[KifuExport.slotNum - 1].id, itemList[KifuExport.slotNum - 1].data.platform, new System.Action<OnlineRecordJson>(json =>
        {
            // Hidden before the checks so the indicator also goes away on an empty reply.
            loadingObj.SetActive(false);
            if (json.onlineRecordList == null || json.onlineRecordList.Count == 0)
            {
                return;
            }

            var list = json.onlineRecordList;
            // Each returned record with moves triggers its own export of the same slot, and its
            // moves replace the previous ones; a record whose move string parses to nothing is
            // only logged.
            for (int i = 0, max = list.Count; i < max; i++)
            {
                var data = list[i];
                List<Te> kifu = TaikyokuLogManager.StringToKifu(data.kifu);

                if (kifu == null || kifu.Count == 0)
                {
                    Debug.Log("手が空");
                }
                else
                {
                    kifuDataList[KifuExport.slotNum - 1].kifu = kifu;
                    List<KifuData> kifuDataList_ = new List<KifuData>();
                    kifuDataList_.Add(kifuDataList[KifuExport.slotNum - 1]);
                    kifuExport.ExportKif(kifuDataList_);
                }
            }
        }
        ), new System.Action(() =>
        {
            loadingObj.SetActive(false);
        }
        ));
    }
    /// <summary>
    /// Same fetch and parse as ExportKif; only the final call differs, KifuExport.ExportCsa.
    /// </summary>
    public void ExportCsa()
    {
        loadingObj.SetActive(true);
        OnlineRecord.GetOnlineRecordKifuList(itemList[KifuExport.slotNum - 1].id, itemList[KifuExport.slotNum - 1].data.platform, new System.Action<OnlineRecordJson>(json =>
        {
            loadingObj.SetActive(false);

            if (json.onlineRecordList == null || json.onlineRecordList.Count == 0)
            {
                return;
            }

            var list = json.onlineRecordList;
            for (int i = 0, max = list.Count; i < max; i++)
            {
                var data = list[i];
                List<Te> kifu = TaikyokuLogManager.StringToKifu(data.kifu);

                if (kifu == null || kifu.Count == 0)
                {
                    Debug.Log("手が空");
                }
                else
                {
                    kifuDataList[KifuExport.slotNum - 1].kifu = kifu;
                    List<KifuData> kifuDataList_ = new List<KifuData>();
                    kifuDataList_.Add(kifuDataList[KifuExport.slotNum - 1]);
                    kifuExport.ExportCsa(kifuDataList_);
                }
            }
        }), new System.Action(() =>
        {
            loadingObj.SetActive(false);
        }));
    }
    /// <summary>
    /// Same as ExportKif, but hands the record to ClipBoardKifExport.
    /// </summary>
    public void ClipBoardKif()
    {
        loadingObj.SetActive(true);
        OnlineRecord.GetOnlineRecordKifuList(itemList[KifuExport.slotNum - 1].id, itemList[KifuExport.slotNum - 1].data.platform, new System.Action<OnlineRecordJson>(json =>
        {
            loadingObj.SetActive(false);

            if (json.onlineRecordList == null || json.onlineRecordList.Count == 0)
            {
                return;
            }

            var list = json.onlineRecordList;
            for (int i = 0, max = list.Count; i < max; i++)
            {
                var data = list[i];
                List<Te> kifu = TaikyokuLogManager.StringToKifu(data.kifu);

                if (kifu == null || kifu.Count == 0)
                {
                    Debug.Log("手が空");
                }
                else
                {
                    kifuDataList[KifuExport.slotNum - 1].kifu = kifu;
                    List<KifuData> kifuDataList_ = new List<KifuData>();
                    kifuDataList_.Add(kifuDataList[KifuExport.slotNum - 1]);
                    kifuExport.ClipBoardKifExport(kifuDataList_);
                }
            }
        }), new System.Action(() =>
        {
            loadingObj.SetActive(false);
        }));
    }
    /// <summary>
    /// Same as ExportKif, but hands the record to ClipBoardCsaExport.
    /// </summary>
    public void ClipBoardCsa()
    {
        loadingObj.SetActive(true);
        OnlineRecord.GetOnlineRecordKifuList(itemList[KifuExport.slotNum - 1].id, itemList[KifuExport.slotNum - 1].data.platform, new System.Action<OnlineRecordJson>(json =>
        {
            loadingObj.SetActive(false);

            if (json.onlineRecordList == null || json.onlineRecordList.Count == 0)
            {
                return;
            }

            var list = json.onlineRecordList;
            for (int i = 0, max = list.Count; i < max; i++)
            {
                var data = list[i];
                List<Te> kifu = TaikyokuLogManager.StringToKifu(data.kifu);

                if (kifu == null || kifu.Count == 0)
                {
                    Debug.Log("手が空");
                }
                else
                {
                    kifuDataList[KifuExport.slotNum - 1].kifu = kifu;
                    List<KifuData> kifuDataList_ = new List<KifuData>();
                    kifuDataList_.Add(kifuDataList[KifuExport.slotNum - 1]);
                    kifuExport.ClipBoardCsaExport(kifuDataList_);
                }
            }
        }), new System.Action(() =>
        {
            loadingObj.SetActive(false);
        }));
    }

    /// <summary>
    /// Shows the detail panel, then fills it with the given record.
    /// </summary>
    public void OpenDetail(OnlineRecordDto data)
    {
        kifuDetail.gameObject.SetActive(true);
        kifuDetail.SetInfo(data);
    }

    /// <summary>
    /// Moves one page forward. It resets the scroll and destroys the button strip with its buttons
    /// and every row. It clears both lists so their indices stay aligned before SetUp rebuilds
    /// them.
    /// </summary>
    public void NextProblem()
    {
        itemParent.localPosition = itemParentStartPos;
        nowpage++;
        if (buttonParentClone != null)
        {
            Destroy(buttonParentClone);
            buttonParentClone = null;
        }

        foreach (OnlineRecordItem item in itemList)
        {
            Destroy(item.gameObject);
        }

        itemList.Clear();
        kifuDataList.Clear();

        //次の問題行をセット
        SetUp();
    }

    /// <summary>
    /// Same as NextProblem, but one page back.
    /// </summary>
    public void PreProblem()
    {
        itemParent.localPosition = itemParentStartPos;
        nowpage--;
        if (buttonParentClone != null)
        {
            Destroy(buttonParentClone);
            buttonParentClone = null;
        }

        foreach (OnlineRecordItem item in itemList)
        {
            Destroy(item.gameObject);
        }

        itemList.Clear();
        kifuDataList.Clear();

        //次の問題行をセット
        SetUp();
    }
}
