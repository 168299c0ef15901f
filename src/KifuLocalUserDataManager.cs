/*
 * Lists the user's saved game records as UI items and lets the player pick, annotate, delete,
 * replay or export one. Records live in numbered slots from 1 to SaveData.UserKifuMax, each
 * holding a JSON string of KifuLocalUserData, and an empty string marks a free slot.
 * GenerateKifuSlot rebuilds the item list from those slots, and it runs again after a comment or a
 * delete. A tap goes through KifuSlotTap to KifuLoadButton, which caches the record both as
 * KifuData and as raw KifuLocalUserData; the comment and delete buttons use that cache.
 * LodeKifuData instead fills the list with one record fetched from the server and flags it for
 * ReplayButton.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static GameProgram;
 
public class KifuLocalUserDataManager : MonoBehaviour
{
    [SerializeField]
    KifuPlaySetUpManager kifuPlaySetUpManager = default;
    [SerializeField]
    KifuItem kifuItemOriginal = default;
    private KifuItem nowKifuItem = default;
    [SerializeField]
    List<KifuItem> kifuItemList = default;
    private int slotCount = 0;
    [SerializeField]
    InputField inputField = default;
    private KifuData nowKifuData = default;
    private KifuLocalUserData nowKifuLocalUserData = default;
    private int nowKifuNum = 1;
    [SerializeField]
    Text kifuDataNumText = default;
    [SerializeField]
    Text noneKifuDataText = default;
    [SerializeField]
    GameObject debugObject = default;
    [SerializeField]
    private Image kifuExtentionButtonImage = default;
    [SerializeField]
    private GameObject kifuExtentionDialog = default;
    [SerializeField]
    private Text debugLodeIDText = default;
    private string[] detaString = { "保存枠", "storage frame", "保存格" };
    /// <summary>
    /// Set only by a server load in LodeKifuData; while it is true, ReplayButton plays
    /// debugKifuData instead of the local slot.
    /// </summary>
    private bool debugkifuLode = false;
    private KifuData debugKifuData = default;

    void Start()
    {
        // Slot 1 starts selected, and the slotCount left by the rebuild decides whether the
        // no-data message appears.
        debugkifuLode = false;
        nowKifuNum = 1;
        kifuItemOriginal.gameObject.SetActive(false);
        GenerateKifuSlot();
        if (slotCount == 0)
        {
            Debug.Log("棋譜データがありません");
            if(noneKifuDataText != null)
            {
                noneKifuDataText.gameObject.SetActive(true);
            }
        }
        if(debugObject != null)
        {
            if (GameController.DebugMode)
            {
                debugObject.gameObject.SetActive(true);
            }
            else
            {
                debugObject.gameObject.SetActive(false);
            }
        }
    }

    void GenerateKifuSlot()
    {
        // Old copies are destroyed first, so repeated rebuilds don't stack items on top of each
        // other.
        slotCount = 0;
        if (kifuItemList != null && kifuItemList.Count > 0)
        {
            for (int i = 0; i < kifuItemList.Count; i++)
            {
                if (kifuItemList[i] == null)
                {
                    continue;
                }
                Destroy(kifuItemList[i].gameObject);
            }
        }
        kifuItemList = new List<KifuItem>();

        // Slots that are empty or hold no parsable moves get no item, so slotCount counts only
        // loadable records and list positions close up over such slots. The slot equal to
        // nowKifuNum is drawn checked and cached as the current selection.
        for (int i = 0; i < SaveData.UserKifuMax; i++)
        {
            KifuData kifuData = KifuLoad(i + 1);
            if (kifuData == null)
            {
                continue;
            }
            KifuItem kifuitem = Instantiate(kifuItemOriginal);
            kifuitem.transform.parent = kifuItemOriginal.transform.parent;
            kifuitem.transform.localScale = kifuItemOriginal.transform.localScale;
            kifuitem.transform.localPosition = kifuItemOriginal.transform.localPosition;
            bool check = false;
            if (nowKifuNum == i + 1)
            {
                check = true;
            }
            if (check)
            {
                nowKifuItem = kifuitem;
                nowKifuData = kifuData;
                nowKifuLocalUserData = KifuLoadDirect(i + 1);

            }
            Kyokumen.TeaiName tn = Kyokumen.TeaiName.TEAI_0_HIRATE;
            tn = (Kyokumen.TeaiName)kifuData.teai;

            kifuitem.Initialize(i + 1, kifuData.title, kifuData.level, kifuData.order, kifuData.count, kifuData.result, kifuData.insertDataTtime, check, tn);
            kifuItemList.Add(kifuitem);
            kifuitem.gameObject.SetActive(true);
            slotCount++;
        }
        KifuTextRefresh();
    }
    /// <summary>
    /// Returns null for an empty slot or for a move string that parses to no moves, so callers
    /// treat both cases as no record.
    /// </summary>
    public static KifuData KifuLoad(int slot)
    {
        if (string.IsNullOrEmpty(SaveData.UserKifuLoad(slot)))
        {
            return null;
        }
        KifuLocalUserData klud = JsonUtility.FromJson<KifuLocalUserData>(SaveData.UserKifuLoad(slot));

        List<Te> nTe = TaikyokuLogManager.StringToKifu(klud.kifu);
        if (nTe == null || nTe.Count == 0)
        {
            Debug.Log("手が空");
            return null;
        }

        KifuData retKKd = new KifuData(klud.id, nTe, klud.level, klud.result, klud.playType, klud.time, klud.count, klud.order, klud.unique, klud.outeCount, klud.string01, klud.insertDatetime.ToString(), klud.string02, klud.teai);

        return retKKd;
    }

    //整備用 棋譜の調整を行うのでdeleteなどは行わない
    public static KifuLocalUserData KifuLoadDirect(int slot)
    {
        // Runs the same checks as KifuLoad but returns the raw KifuLocalUserData, which callers
        // edit and write back with KifuSaveDirect.
        if (string.IsNullOrEmpty(SaveData.UserKifuLoad(slot)))
        {
            Debug.Log("このスロットは空");
            return null;
        }
        KifuLocalUserData klud = JsonUtility.FromJson<KifuLocalUserData>(SaveData.UserKifuLoad(slot));

        List<Te> nTe = TaikyokuLogManager.StringToKifu(klud.kifu);
        if (nTe == null || nTe.Count == 0)
        {
            Debug.Log("手が空");
            return null;
        }

        return klud;
    }
    /// <summary>
    /// Takes the lowest free slot, stamping its number into id and the title into string01. Returns
    /// false without writing when every slot up to UserKifuMax is used. Example: with slots 1 and 2
    /// used, the record goes to slot 3 and the next pass breaks.
    /// </summary>
    public static bool KifuSave(KifuLocalUserData klud , string title)
    {
        bool sucsess = false;
        for (int i = 1; i < SaveData.UserKifuMax + 1; i++)
        {
            if (sucsess) break;

            if (string.IsNullOrEmpty(SaveData.UserKifuLoad(i)))
            {
                klud.id = i;
                klud.string01 = title;
                SaveData.UserKifuRecord(i, JsonUtility.ToJson(klud));
                sucsess = true;
                Debug.Log(i + "番目に保存しました");
            }
        }
        return sucsess;
    }
    public static void KifuSaveDirect(KifuLocalUserData klud, int num)
    {
        SaveData.UserKifuRecord(num, JsonUtility.ToJson(klud));
    }
    /// <summary>
    /// List position i is treated as slot i + 1, so only one check box stays on. The record is then
    /// reloaded from storage rather than taken from the item.
    /// </summary>
    public void KifuSlotTap(int number)
    {
        nowKifuNum = number;
        for (int i = 0; i < kifuItemList.Count; i++)
        {
            if (kifuItemList[i] == null)
            {
                continue;
            }
            if (i + 1 == nowKifuNum)
            {
                kifuItemList[i].checkBox.gameObject.SetActive(true);
                nowKifuItem = kifuItemList[i];
            }
            else
            {
                kifuItemList[i].checkBox.gameObject.SetActive(false);
            }
        }
        KifuLoadButton(nowKifuNum);
    }
    /// <summary>
    /// Replaces string01, the field KifuSave fills with the title, in the selected slot.
    /// nowKifuData and nowKifuLocalUserData are loaded together from one slot, so the null test on
    /// the first covers the second.
    /// </summary>
    public void kifuCommentSetButton()
    {
        if (string.IsNullOrEmpty(inputField.text))
        {
            return;
        }
        if (nowKifuData == null)
        {
            return;
        }
        nowKifuLocalUserData.string01 = inputField.text;
        KifuSaveDirect(nowKifuLocalUserData, nowKifuNum);
        inputField.text = string.Empty;

        GenerateKifuSlot();
    }
    /// <summary>
    /// Clears the selected slot, then moves each later record down one slot so stored records stay
    /// packed. Example: with slots 1 to 4 filled and slot 2 deleted, 3 moves to 2, 4 moves to 3,
    /// and slot 4 ends empty. nowKifuNum keeps its value, so the rebuild selects whatever record
    /// now sits in that slot.
    /// </summary>
    public void KifuDeleteButton()
    {
        SaveData.UserKifuRecord(nowKifuNum, string.Empty);
        for (int i = nowKifuNum; i < SaveData.UserKifuMax + 1; i++)
        {
            if (!string.IsNullOrEmpty(SaveData.UserKifuLoad(i)))
            {
                continue;
            }
            SaveData.UserKifuRecord(i, SaveData.UserKifuLoad(i + 1));
            SaveData.UserKifuRecord(i + 1, string.Empty);
        }
        nowKifuData = null;
        nowKifuLocalUserData = null;
        GenerateKifuSlot();
    }
    /// <summary>
    /// Stops here for a slot that KifuLoad rejects. Otherwise both cached forms are refreshed
    /// before LoadSuccess receives the KifuData.
    /// </summary>
    public void KifuLoadButton(int num)
    {
        nowKifuData = KifuLoad(num);
        if (nowKifuData == null)
        {
            return;
        }

        nowKifuLocalUserData = KifuLoadDirect(num);

        if (kifuPlaySetUpManager == null)
        {
            Debug.Log("空");
            return;
        }
        kifuPlaySetUpManager.LoadSuccess(nowKifuData);        
    }
    public void EditButton(int num)
    {
        KifuSlotTap(num);
    }
    public void ReplayButton(int num)
    {
        KifuSlotTap(num);
        if (debugkifuLode)
        {
            // After a server load, the fetched record replaces the one KifuSlotTap loaded, before
            // KifuPlayGo runs.
            KifuPlay.kifuData = debugKifuData;
        }
        kifuPlaySetUpManager.KifuPlayGo();
    }
    public void KifuExtentionButton()
    {
        // The dialog opens only while SaveData.KifuExtention is below 90, the same threshold at
        // which KifuTextRefresh grays the button.
        if (SaveData.KifuExtention >= 90)
        {
            return;
        }
        kifuExtentionDialog.SetActive(true);
    }
    public void KifuTextRefresh()
    {
        // detaString is indexed by the language enum's int value, so that value must be 0 to 2.
        // Example: with slotCount 3, the label is the localized word, a space, then 3/ followed by
        // UserKifuMax.
        kifuDataNumText.text = detaString[(int)Language.NowLanguage] + " " + slotCount + "/" + SaveData.UserKifuMax + string.Empty;
        if (SaveData.KifuExtention >= 90)
        {
            kifuExtentionButtonImage.color = Color.gray;
        }
    }
    public void SetExportButton(int num)
    {
        KifuExport.slotNum = num;
    }

    //サーバーから取得
    public void LodeKifuData()
    {
        // Clears items the same way GenerateKifuSlot does, leaving slotCount at 0.
        slotCount = 0;
        if (kifuItemList != null && kifuItemList.Count > 0)
        {
            for (int i = 0; i < kifuItemList.Count; i++)
            {
                if (kifuItemList[i] == null)
                {
                    continue;
                }
                Destroy(kifuItemList[i].gameObject);
            }
        }
        kifuItemList = new List<KifuItem>();
        // The id comes from the debug text field; int.Parse throws on non-numeric text before any
        // request is sent.
        int id = int.Parse(debugLodeIDText.text);
        OnlineRecord.GetHistoryKifuList(id, (HistoryKifuJson json) =>
        {
            if(json.historyKifuList == null || json.historyKifuList.Count == 0)
            {
                if (noneKifuDataText != null)
                {
                    noneKifuDataText.gameObject.SetActive(true);
                }
                return;
            }

            // Only the first history entry is shown, as a checked slot 1 with playType -1 and
            // handicap 0. It is kept in debugKifuData for ReplayButton.
            List<HistoryKifuDto> _dto = json.historyKifuList;
            HistoryKifuDto temp = _dto[0];
            List<Te> nTe = TaikyokuLogManager.StringToKifu(temp.kifu);
            KifuData kifuData = new KifuData(temp.id, nTe, temp.level, temp.result, -1, temp.play_time, temp.play_count, temp.play_order, temp.play_unique, temp.oute_count, string.Empty, temp.insert_datetime, string.Empty,0);

            KifuItem kifuitem = Instantiate(kifuItemOriginal);
            kifuitem.transform.parent = kifuItemOriginal.transform.parent;
            kifuitem.transform.localScale = kifuItemOriginal.transform.localScale;
            kifuitem.transform.localPosition = kifuItemOriginal.transform.localPosition;

            Kyokumen.TeaiName tn = Kyokumen.TeaiName.TEAI_0_HIRATE;
            tn = (Kyokumen.TeaiName)kifuData.teai;

            kifuitem.Initialize(1, kifuData.title, kifuData.level, kifuData.order, kifuData.count, kifuData.result, kifuData.insertDataTtime, true, tn);
            kifuItemList.Add(kifuitem);
            kifuitem.gameObject.SetActive(true);

            debugkifuLode = true;
            debugKifuData = kifuData;
        }, () =>
        {
        });
    }
}
