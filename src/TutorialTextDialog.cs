/*
 * Steps the tsume tutorial's text and tap markers. It is active only in tutorial mode: the first
 * five steps advance through NextButton, and later steps are moved by MarkerObjectUpdate,
 * reachable through the static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The texts and markers of the tsume tutorial, stepped on as the user plays.
/// </summary>
public class TutorialTextDialog : MonoBehaviour
{
    public static TutorialTextDialog instance;

    /// <summary>
    /// The step shown.
    /// </summary>
    public int tutorialCount;

    /// <summary>
    /// 0～4は読み進める説明、5からは盤の操作で進む
    /// </summary>
    private const int PlayStep = 5;

    [SerializeField]
    private Text tutorialText;

    /// <summary>
    /// 段階ごとの印（タップする場所を指す）
    /// </summary>
    [SerializeField]
    private GameObject[] markerObjects;

    /// <summary>
    /// Each row is one step holding its text per language, indexed by Language.NowLanguage; the row
    /// count bounds tutorialCount.
    /// </summary>
    private string[][] tutorialString = new string[][] {
        new string[]{ "詰将棋のチュートリアルです。王手を続けて相手の玉を詰ませましょう", "This is the tsume-shogi tutorial. Keep giving check until the king is mated.", "这是诘将棋教程。连续将军，将死对方的王吧。" },
        new string[]{ "攻める側は毎回王手をかけます。相手は一番長く逃げる手を選びます", "Every attacking move gives check. The defender picks the longest escape.", "攻方每一步都要将军。守方会选择逃得最久的走法。" },
        new string[]{ "決められた手数のうちに詰ませれば正解です", "Mate within the given number of moves to clear the problem.", "在规定的步数内将死即为正解。" },
        new string[]{ "この問題は3手詰めです", "This problem is a mate in 3.", "这道题是三步将死。" },
        new string[]{ "持ち駒も使えます。まずは金を打ってみましょう", "You can drop the pieces in your hand. Drop the gold first.", "也可以打入持有的棋子。先打入金吧。" },
        new string[]{ "持ち駒の金をタップしてください", "Tap the gold in your hand.", "请点击持有的金。" },
        new string[]{ "３二に金を打ちましょう", "Drop the gold on 3-2.", "在３二打入金吧。" },
        new string[]{ "相手が王手を受けました。詰ませる駒をタップしてください", "The defender answered the check. Tap the piece that mates.", "对方应将了。请点击能将死的棋子。" },
        new string[]{ "動かす場所をタップして詰ませましょう", "Tap the square to mate.", "点击目标位置将死吧。" },
        new string[]{ "詰みました！", "Checkmate!", "将死了！" },
    };

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // A step of 0 shows the current step's text and marker without moving.
        gameObject.SetActive(TumeshogiGameController.Tutorial);
        MarkerObjectUpdate(0);
    }

    /// <summary>
    /// 説明を次へ（盤の操作で進む段階になったら何もしない）
    /// </summary>
    public void NextButton()
    {
        if (tutorialCount < PlayStep)
        {
            MarkerObjectUpdate(1);
        }
    }

    /// <summary>
    /// Moves the marker plus steps on (back when negative).
    /// </summary>
    public void MarkerObjectUpdate(int plus)
    {
        // 説明を読んでいる間は戻らず、操作の段階に入ったら説明には戻らない
        int min = tutorialCount < PlayStep ? tutorialCount : PlayStep;
        // Clamped between the floor and the last step: from 3, -1 stays at 3; from 7, -1 goes to 6
        // but never below 5; from 9, +1 stays at 9.
        tutorialCount = Mathf.Clamp(tutorialCount + plus, min, tutorialString.Length - 1);
        tutorialText.text = tutorialString[tutorialCount][(int)Language.NowLanguage];
        for (int i = 0; i < markerObjects.Length; i++)
        {
            // Only the marker whose index equals the step is shown; steps past the array's end
            // show none.
            markerObjects[i].SetActive(i == tutorialCount);
        }
    }
}
