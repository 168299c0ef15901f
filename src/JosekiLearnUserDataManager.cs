/*
 * Builds the lesson list screen from a fixed static table of joseki lessons. It creates one cloned
 * row per lesson whose moves parse, and inserts a localized chapter heading whenever a lesson's
 * playType differs from the previous one. It also marks lessons recorded as shown in `SaveData`
 * and remembers the selected lesson. Tapping a row loads that lesson as `KifuData` and hands it to
 * the setup manager's `LoadSuccess`, and the replay action then asks the setup manager to start
 * play. A second set of static helpers manages user kifu stored as JSON in numbered `SaveData`
 * slots: saving to the first free slot, overwriting a slot, and deleting with the later slots
 * shifted down. After each such edit the list is rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// KifuPlayUserDataManagerでのデータ管理
/// </summary>
public class JosekiLearnUserDataManager : MonoBehaviour
{
    /// <summary>
    /// 棋譜保存画面
    /// </summary>
    [SerializeField]
    private JosekiLearnSetUpManager kifuPlaySetUpManager = null;

    /// <summary>
    /// 行のひな形
    /// </summary>
    [SerializeField]
    private JosekiLearnItem kifuItemOriginal = null;

    /// <summary>
    /// キャストしている行オブジェクト
    /// </summary>
    private JosekiLearnItem nowKifuItem;

    /// <summary>
    /// 記録の行オブジェクトリスト
    /// </summary>
    [SerializeField]
    private List<JosekiLearnItem> kifuItemList = null;

    /// <summary>
    /// 現在の保存されているスロットカウント
    /// </summary>
    private int slotCount;

    /// <summary>
    /// コメント入力フィールド
    /// </summary>
    [SerializeField]
    private InputField inputField = null;

    /// <summary>
    /// 現在の棋譜再生データ
    /// </summary>
    private KifuData nowKifuData;

    /// <summary>
    /// 現在の棋譜Savaデータ
    /// </summary>
    private KifuLocalUserData nowKifuLocalUserData;

    /// <summary>
    /// 現在の棋譜数表示Text
    /// </summary>
    [SerializeField]
    private Text kifuDataNumText = null;

    /// <summary>
    /// 棋譜データがない時に表示するText
    /// </summary>
    [SerializeField]
    private Text noneKifuDataText = null;

    /// <summary>
    /// デバッグ評価要素
    /// </summary>
    [SerializeField]
    private GameObject debugObject = null;

    /// <summary>
    /// Turned gray by `KifuTextRefresh` once the extension count reaches the limit checked there.
    /// </summary>
    [SerializeField]
    private Image kifuExtentionButtonImage = null;

    /// <summary>
    /// Opened by `KifuExtentionButton` while the extension count is below that same limit.
    /// </summary>
    [SerializeField]
    private GameObject kifuExtentionDialog = null;

    /// <summary>
    /// 行のひな形
    /// </summary>
    [SerializeField]
    private JosekiChapter chapterOriginal = null;

    /// <summary>
    /// One-based number of the selected row, compared with i + 1 while the list is built; 1 selects
    /// the first lesson.
    /// </summary>
    private int nowKifuNum = 1;

    /// <summary>
    /// 定石データリスト
    /// </summary>
    private static List<KifuLocalUserData> josekiDataList = new List<KifuLocalUserData>()
    {
        new KifuLocalUserData(1, "2726FU8384FU2625FU8485FU6978KI4132KI2524FU2324FU2824HI0023FU2428HI8586FU8786FU8286HI0087FU8682HI3938GI7162GI3827GI6152KI2736GI5142OU3625GI1314FU0024FU2324FU2524GI0023FU2423NG3223KI2823RY", 1, 31, 16, "棒銀その1", "お互いに飛車先の歩を交換した場面から進めます。_棒銀戦法は、銀をどんどん棒のようにまっすぐ進める戦法です_相手が角の上部を守らない場合、今回のように棒銀が炸裂します。_飛車先の歩が無い状態での棒銀は「相掛かり棒銀」と言われます。_棒銀は攻めの形がすぐに作れることが強みです。_角の頭を守らなくてはいけないので、相手の陣形を制限できます。_＠_銀が5段目まで進めれば、棒銀成功です。_相手の上部が厚く守らていそうですが、_歩で角の頭を攻めます。_相手は取る1手ですが、_こちらの銀がさらに進みます。_歩を打たれても、_銀で取って問題ないです。_銀は取られてしまいますが、_飛車が龍に成れて、攻め駒の銀と、相手の守りの駒の金が交換できました。棒銀成功です。", "一番初めに覚えることの多い棒銀の説明です。"),
        new KifuLocalUserData(2, "7776FU8384FU7968GI3334FU6766FU8485FU6877GI7172GI5756FU7283GI6978KI8384GI9796FU", 1, 13, 0, "棒銀その2", "棒銀の受け方を解説します。_棒銀戦法は初めの陣形だと守りの弱い角の頭を、飛車と銀の連携で攻めてきます。_飛車先を突いてきたら、棒銀などの居飛車戦法をしてくる可能性大です。_銀を使っていきます。角を銀が守らなくなったことに注意して下さい。_相手が角道を開けてきます。そのままだと角がタダで取られてしまいます。_歩を上げて、角道をふさぎましょう。これでひとまず安心です。_飛車先の歩が5段目（真ん中の段）まで上がってきたら要注意です。歩を交換しようとしてきます。_銀を上がって、防ぎましょう。_相手が飛車の横に銀を上がってきました。棒銀をしてくる確率が急上昇です。_位を取ったり、陣形を整えたりします。_＠_金を上がって角の上のマスの防御を固めます。_銀がこの位置に上がったら、_歩を進めて、銀がさらに上がってこられないようにします。これで、銀はこれ以上上がれず、棒銀を防げます。", "相手が棒銀をしてきた時に防ぐ方法の解説をします。"),
        new KifuLocalUserData(3, "2726FU3334FU7776FU4344FU2625FU2233KA3938GI4132KI3827GI3122GI2726GI6152KI1716FU1314FU3736FU5243KI4746FU3342KA3635FU3435FU2635GI0034FU3544GI4344KI8844KA2233GI4488KA5354FU2524FU2324FU0022FU3322GI0043KI3243KI8822UM0031KI2211UM4233KA1133UM2133KE2824HI0022FU0023FU2223FU2423RY0032GI2328RY0023FU0044KY4344KI0053KA7162GI5331UM0041KY", 1, 25, 0, "棒銀その3", "今回は相手が棒銀を受けてきた時にどう対処するか進めていきます。_なお、棒銀の成功条件は、相手の金や銀の駒と、自分の銀の駒を交換することです。_相手は角道を開けてきました。ごくごく普通の手です。_こちらも角道を開けて、相手の角を牽制します。_角道がぶつかっているのを嫌い、歩で塞いできました。_このタイミングに飛車先を伸ばすと、相手は角を上げるしか選択肢がありません。_角が上がります。_銀を上げていきます。ちなみに、飛車先の歩が残っている状態だと、「原始棒銀」と言われます。_金で防御を固めます。_銀をどんどん上げていきましょう。_相手は銀も使用して防御を固めます。_さらに銀を上げていきます。_相手はもう片方の金も防御に使用させようとします。_角が効いていて上がれないので、銀の足場を作ります。角で取られても角を取り返す事ができます。_それを、相手は防ぎます。_端から攻める方法もあるのですが、今回は右から3、4列目を攻めていきます。_相手は金銀3枚で守りを固めました。_歩で攻める準備をします。_相手が矢倉囲いにするために角が下がり、金の上部が弱くなったスキをつきます。_歩を突いて開戦です。_相手は取ってきました。_それを銀で取り返します。_歩を打たれて、銀は戻るしかないと思うかもしれませんが、_角が効いているので、進むことが出来ます。_金で取られても、_これで棒銀成功です。「銀」と「金と歩」の交換なので駒得しています。また、攻めの駒と守りの駒の交換も有利になります。", "相手が棒銀を受けてきた時の対処法です。"),
        new KifuLocalUserData(4, "2726FU3334FU7776FU4344FU2625FU2233KA3938GI4132KI3827GI3122GI2726GI6152KI1716FU1314FU3736FU5243KI4746FU3342KA3635FU3435FU2635GI0034FU3544GI4344KI8844KA2233GI4488KA5354FU2524FU2324FU0022FU3322GI0043KI3243KI8822UM0031KI2211UM4233KA1133UM2133KE2824HI0022FU0023FU2223FU2423RY0032GI2328RY0023FU0044KY4344KI0053KA7162GI5331UM0041KY", 1, 50, 25, "棒銀その4", "棒銀成功後の指し方の例を紹介します。_相手に角をどかされました。_相手は角の活用を図っています。_飛車先の歩をついて、攻撃のテンポを作ります。_歩を取る1手（1択）です。_この手が狙いの手です。金と銀どちらで取っても陣形が乱れます。_銀で取った場合、_一見、金をタダで捨てているように見えますが、_取られても、_銀を取ることが出来て、角がなれます。_桂馬を金を打って守られても、_香車が取れます。さらに駒得です。_角をぶつけられたら、_潔く取ってしまっても大丈夫です。角を打ち込むスキは相手の陣形のほうが多いからです。_相手の角がいなくなったので、_飛車が進めます。_歩で守られても、_歩を合わせることで、_取り返されたら、_飛車がなることが出来ます。_銀で守られたら、_飛車を逃がせば大丈夫です。_歩で守りを固めましたが、_ここに香車を打ち、_取ってくれれば、_角が3方の駒を取れてかつ、なることが出来ます。これで勝勢です。", "棒銀その3の後の指し方の例です。"),
    };

    /// <summary>
    /// 章リスト
    /// </summary>
    private static List<string> chapterStringList = new List<string>()
    {
        "戦術",
        "囲い",
        "手筋"
    };

    /// <summary>
    /// 章リスト
    /// </summary>
    private static List<string> enchapterStringList = new List<string>()
    {
        "Strategy",
        "Castle",
        "Tactics"
    };

    /// <summary>
    /// 章リスト
    /// </summary>
    private static List<string> cnchapterStringList = new List<string>()
    {
        "战术",
        "专注防守的战略",
        "技",
    };

    /// <summary>
    /// データ数のTextの言語の配列
    /// </summary>
    private string[] dataString = { "データ数", "The number of data\n", "数据数" };

    /// <summary>
    /// 開始処理
    /// </summary>
    void Start()
    {
        nowKifuNum = 1;
        // The templates are only clone sources and stay hidden; each clone is activated on its
        // own.
        kifuItemOriginal.gameObject.SetActive(false);
        chapterOriginal.gameObject.SetActive(false);
        GenerateKifuSlot();
        // slotCount counts only lessons whose moves parsed, so 0 means every entry was skipped.
        if (slotCount == 0)
        {
            Debug.Log("棋譜データがありません");
            if (noneKifuDataText != null) noneKifuDataText.gameObject.SetActive(true);
        }

        if (debugObject != null)
        {

            // The debug panel follows the global debug flag each time the scene starts.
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

    /// <summary>
    /// 棋譜のスロットを生成
    /// </summary>
    private void GenerateKifuSlot()
    {
        // Reset because this method also runs again after comment edits and deletions.
        slotCount = 0;
        // 現在のスロットを削除する
        if (kifuItemList != null && kifuItemList.Count > 0)
        {
            for (int i = 0, max = kifuItemList.Count; i < max; i++)
            {
                // Entries may already be destroyed or unassigned in the Inspector list, and these
                // are skipped.
                if (kifuItemList[i] == null) continue;
                Destroy(kifuItemList[i].gameObject);
            }
        }
        // リストの生成
        kifuItemList = new List<JosekiLearnItem>();
        // 一つ前の章コード
        int beforePlayType = 0;

        // 棋譜の要素数分繰り返し
        for (int i = 0, max = josekiDataList.Count; i < max; i++)
        {
            // 棋譜ロード
            KifuData kifuData = KifuLoad(i);
            // Lessons whose move string parses to nothing are skipped and get no row or heading.
            if (kifuData == null)
            {
                continue;
            }
            // 一つ前の章コードと違う場合
            if (beforePlayType != kifuData.playType)
            {
                // Clones are reparented to the template's parent and given its local scale and
                // position, so they sit in the same layout container.
                JosekiChapter josekiChapter = Instantiate(chapterOriginal);
                josekiChapter.transform.parent = chapterOriginal.transform.parent;
                josekiChapter.transform.localScale = chapterOriginal.transform.localScale;
                josekiChapter.transform.localPosition = chapterOriginal.transform.localPosition;
                josekiChapter.gameObject.SetActive(true);

                switch (Language.NowLanguage)
                {
                    case Language.LANGUAGE.Japanese:
                        // playType is one-based here: playType 1 reads index 0. Because
                        // beforePlayType starts at 0, the first lesson always gets a heading
                        // unless its playType is 0.
                        josekiChapter.josekiChapterText.text = chapterStringList[kifuData.playType - 1];
                        break;
                    case Language.LANGUAGE.English:
                        josekiChapter.josekiChapterText.text = enchapterStringList[kifuData.playType - 1];
                        break;
                    case Language.LANGUAGE.Chinese:
                        // The font is switched before the Chinese text is assigned, and only when
                        // a FontManager instance exists.
                        if(FontManager.Incetanse != null)
                        {
                            FontManager.Incetanse.ChinieseSet(ref josekiChapter.josekiChapterText);
                        }
                        josekiChapter.josekiChapterText.text = cnchapterStringList[kifuData.playType - 1];
                        break;
                    default:
                        josekiChapter.josekiChapterText.text = chapterStringList[kifuData.playType - 1];
                        break;
                }
            }

            // 通ったので、前回の記録に
            beforePlayType = kifuData.playType;

            // スロットを生成して初期化
            JosekiLearnItem kifuItem = Instantiate(kifuItemOriginal);
            kifuItem.transform.parent = kifuItemOriginal.transform.parent;
            kifuItem.transform.localScale = kifuItemOriginal.transform.localScale;
            kifuItem.transform.localPosition = kifuItemOriginal.transform.localPosition;

            bool nowFlug = false;
            // The row number is i + 1, so with nowKifuNum 1 the first table entry (i = 0) is the
            // selected one.
            if (nowKifuNum == i + 1)
            {
                nowFlug = true;
            }

            // 選択中の棋譜を記録
            if (nowFlug)
            {
                nowKifuItem = kifuItem;
                nowKifuData = kifuData;
                // The user save slot with the same number is read here; this is null when that
                // slot is empty or its moves are empty.
                nowKifuLocalUserData = KifuLoadDirect(i + 1);
            }

            bool clearFlug = false;
            // A stored value of exactly 1 for this lesson ID marks the row as cleared; any other
            // value leaves it unmarked.
            if (SaveData.JosekiLearnShownLoad(kifuData.id) == 1)
            {
                clearFlug = true;
            }

            // The row receives its one-based number, which later comes back through `KifuSlotTap`
            // or the button handlers.
            kifuItem.Initialize(i + 1, kifuData.title, kifuData.level, kifuData.order, kifuData.count, kifuData.result, kifuData.insertDataTtime, nowFlug, kifuData.slot, clearFlug, kifuData.string03);

            kifuItemList.Add(kifuItem);
            kifuItem.gameObject.SetActive(true);

            slotCount++;
        }

        // Runs after the loop, so the count label shows the final slotCount.
        KifuTextRefresh();
    }

    /// <summary>
    /// Loadの処理を行う
    /// </summary>
    public static KifuData KifuLoad(int slot)
    {
        // 定石データをロード
        KifuLocalUserData la_kifuLocalUserData = josekiDataList[slot];

        List<GameProgram.Te> la_te = TaikyokuLogManager.StringToKifu(la_kifuLocalUserData.kifu);
        // Null is returned when the move string yields no moves, and callers treat null as "skip"
        // or "nothing selected".
        if (la_te == null || la_te.Count == 0)
        {
            Debug.Log("手が空");
            return null;
        }

        // 棋譜データの生成
        KifuData la_kifuData = new KifuData(la_kifuLocalUserData.id, la_te, la_kifuLocalUserData.level, la_kifuLocalUserData.result,
            la_kifuLocalUserData.playType, la_kifuLocalUserData.time, la_kifuLocalUserData.count, la_kifuLocalUserData.order, la_kifuLocalUserData.unique,
            la_kifuLocalUserData.outeCount, la_kifuLocalUserData.string01, la_kifuLocalUserData.insertDatetime, la_kifuLocalUserData.string02, la_kifuLocalUserData.int01, la_kifuLocalUserData.string01, la_kifuLocalUserData.string02,
            slot, la_kifuLocalUserData.string03);

        return la_kifuData;
    }

    /// <summary>
    /// Loadの処理を行う
    /// </summary>
    public static KifuLocalUserData KifuLoadDirect(int slot)
    {
        // An empty string in the slot means it is free. The slot is read twice, once for this
        // check and once for parsing.
        if (string.IsNullOrEmpty(SaveData.UserKifuLoad(slot)))
        {
            Debug.Log("このスロットは空");
            return null;
        }

        // 棋譜ローカルデータからデータを再生
        KifuLocalUserData la_kifuLocalUserData = JsonUtility.FromJson<KifuLocalUserData>(SaveData.UserKifuLoad(slot));

        // A slot that holds JSON whose kifu parses to no moves is treated the same as an empty
        // one.
        List<GameProgram.Te> la_te = TaikyokuLogManager.StringToKifu(la_kifuLocalUserData.kifu);
        if (la_te == null || la_te.Count == 0)
        {
            Debug.Log("手が空");
            return null;
        }

        return la_kifuLocalUserData;

    }

    /// <summary>
    /// Saveの処理を行う
    /// </summary>
    public static bool KifuSave(KifuLocalUserData klud, string title)
    {
        bool result = false;
        // Slots are numbered 1 to UserKifuMax inclusive. The first empty one gets the record; for
        // example, with slots 1 and 2 filled, it is stored in slot 3 with id 3.
        for (int i = 1, max = SaveData.UserKifuMax; i < max + 1; i++)
        {
            // SaveDataが見つかったらbreak
            if (result) break;

            if (string.IsNullOrEmpty(SaveData.UserKifuLoad(i)))
            {
                klud.id = i;
                klud.string01 = title;
                SaveData.UserKifuRecord(i, JsonUtility.ToJson(klud));
                result = true;
                Debug.Log(i + "番目に保存しました");
            }
        }
        // False means every slot up to UserKifuMax was already occupied.
        return result;
    }

    /// <summary>
    /// Overwrites slot num as JSON without checking whether the slot was occupied.
    /// </summary>
    public static void KifuSaveDirect(KifuLocalUserData klud, int num)
    {
        SaveData.UserKifuRecord(num, JsonUtility.ToJson(klud));
    }

    /// <summary>
    /// Stores the tapped one-based number and passes it unchanged to `KifuLoadButton`.
    /// </summary>
    public void KifuSlotTap(int number)
    {
        nowKifuNum = number;
        KifuLoadButton(nowKifuNum);
    }

    public void kifuCommentSetButton()
    {
        // An empty comment is ignored, and the input field keeps its state.
        if (string.IsNullOrEmpty(inputField.text)) return;

        if (nowKifuData == null || nowKifuLocalUserData == null) return;

        // If the selected save slot was empty, nowKifuLocalUserData is null and nothing is saved.
        nowKifuLocalUserData.string01 = inputField.text;
        // The comment is written back into the slot of the selected number, and the list is then
        // rebuilt so the rows show the new text.
        KifuSaveDirect(nowKifuLocalUserData, nowKifuNum);
        inputField.text = string.Empty;

        GenerateKifuSlot();
    }

    public void KifuDeleteButton()
    {
        // The selected slot is cleared first. Each empty slot from there upward then takes the
        // next slot's content, and that next slot is cleared. For example, deleting slot 1 from A,
        // B, C gives B, C and an empty third slot.
        SaveData.UserKifuRecord(nowKifuNum, string.Empty);
        for (int i = nowKifuNum, max = SaveData.UserKifuMax; i < max + 1; i++)
        {
            if (!string.IsNullOrEmpty(SaveData.UserKifuLoad(i))) continue;
            SaveData.UserKifuRecord(i, SaveData.UserKifuLoad(i + 1));
            SaveData.UserKifuRecord(i + 1, string.Empty);
        }

        GenerateKifuSlot();
    }

    public void KifuLoadButton(int num)
    {
        // num is passed unchanged both as the table index for `KifuLoad` and as the slot number
        // for `KifuLoadDirect`.
        nowKifuData = KifuLoad(num);
        // When nothing loads, the previously selected local user data is left untouched.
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
        // This hands the lesson to the setup manager, which stores it in the JosekiLearn statics
        // and shows its success button.
        kifuPlaySetUpManager.LoadSuccess(nowKifuData);
    }

    public void EditButton(int num)
    {
        KifuSlotTap(num);
    }

    public void ReplayButton(int num)
    {
        KifuSlotTap(num);
        // Play starts only if selecting the slot left `JosekiLearn.kifuData` non-null, because
        // `KifuPlayGo` checks that first.
        kifuPlaySetUpManager.KifuPlayGo();
    }

    public void KifuExtentionButton()
    {
        // At 90 or more the dialog is not opened; `KifuTextRefresh` grays the button at the same
        // value.
        if (SaveData.KifuExtention >= 90)
        {
            return;
        }
        kifuExtentionDialog.SetActive(true);
    }

    public void KifuTextRefresh()
    {
        // 中国語の場合、フォントを切り替える
        if (Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null)
        {
            FontManager.Incetanse.ChinieseSet(ref kifuDataNumText);
        }
        // The language enum is cast to an int to index dataString, so that array's entries must
        // follow the enum's order. The label reads, for example, "データ数 (4 / max)", with the slot
        // limit taken from SaveData.
        kifuDataNumText.text = dataString[(int)Language.NowLanguage] + " (" + slotCount + " / " + SaveData.UserKifuMax + ")";

        // The gray color is only ever set here and never reset.
        if (SaveData.KifuExtention >= 90)
        {
            kifuExtentionButtonImage.color = Color.gray;
        }
    }
}
