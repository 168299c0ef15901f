/*
 * Holds three UI components. The first is a dialog that converts Sakin into diamonds at a fixed
 * rate. The second is a ScrollRect that reports short drags as clicks. The third is a rating
 * prompt shown once on a win after enough launches; it branches to a rating dialog or a feedback
 * form.
 */
using UnityEngine;
using UnityEngine.UI;

public class SakinExchangeManager : MonoBehaviour
{
    [SerializeField]
    private GameObject exchangeDialog = default;
    [SerializeField]
    private Text diamondText;
    [SerializeField]
    private Text sakinText;
    [SerializeField]
    private Image buttonImage = default;
    [SerializeField]
    private GameObject resultDialog = default;
    private int getNum = 0;
    private int useNum = 0;
    public const int ExchangeRate = 5;
    /// <summary>
    /// Integer division decides how many diamonds the Sakin buys, and only that multiple is spent.
    /// Example: 23 Sakin gives 4 diamonds for 20, leaving 3. With only 3 Sakin nothing can be
    /// bought, so the button and text turn gray and the full 3 is shown.
    /// </summary>
    private void TextSet()
    {
        getNum = SaveData.Sakin / ExchangeRate;
        if (getNum <= 0)
        {
            buttonImage.color = Color.gray;
        }
        else
        {
            buttonImage.color = Color.white;
        }

        useNum = getNum * ExchangeRate;
        sakinText.text = "x" + useNum;
        if (getNum <= 0)
        {
            sakinText.text = "x" + SaveData.Sakin;
            sakinText.color = Color.gray;
        }
        else
        {
            sakinText.color = Color.white;
        }
        diamondText.text = "x" + getNum;
    }
    private void OnEnable()
    {
        TextSet();
    }
    public void Exchange()
    {
        // Amounts are recomputed before spending, so a balance that changed since OnEnable isn't
        // used stale. Nothing happens when no diamond can be bought.
        TextSet();
        if (getNum <= 0)
        {
            return;
        }
        SaveData.Sakin -= useNum;
        SaveData.Diamond += getNum;
        PlayerPrefs.Save();
        exchangeDialog.SetActive(false);
        if (resultDialog != null)
        {
            resultDialog.SetActive(true);
        }
    }
}

public class ScrollRectEx : UnityEngine.UI.ScrollRect
{
    /// <summary>
    /// Pointer travel under 20 between drag start and drag end counts as a click.
    /// </summary>
    const float MAX_DISTANCE = 20f;
    public ScrollRectExEvent onClicked = null;
    Vector2 startPos;

    public class ScrollRectExEvent : UnityEngine.Events.UnityEvent<UnityEngine.EventSystems.PointerEventData> { }

    protected override void Start()
    {
        base.Start();

        // Start makes sure onClicked exists before OnEndDrag invokes it.
        if (onClicked == null)
        {
            onClicked = new ScrollRectExEvent();
        }
    }

    public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        startPos = eventData.position;
        base.OnBeginDrag(eventData);
    }

    public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnEndDrag(eventData);

        // Example: a start of (100,100) and an end of (110,105) are about 11.2 apart, so onClicked
        // fires. The base ScrollRect has already handled the end of the drag by then.
        var eventDistance = Vector2.Distance(startPos, eventData.position);
        if (eventDistance < MAX_DISTANCE)
        {
            onClicked.Invoke(eventData);
        }
    }
}

public class SecondRateDialog : MonoBehaviour
{
    [SerializeField]
    private GameObject dialog1 = default;
    [SerializeField]
    private GameObject dialog2 = default;
    [SerializeField]
    private GameObject dialog3 = default;
    [SerializeField]
    private GameObject rateDialog = default;
    [SerializeField]
    private InputField inputField = default;
    [SerializeField]
    private Text secondRateMeesageText = default;
    [SerializeField]
    private Text secondRateButtonYText = default;
    [SerializeField]
    private Text secondRateButtonNoText = default;

    /// <summary>
    /// A use flag of 0 disables the prompt, and SaveData.SecondAppRateCount must first reach
    /// ServerSecondRateCountMax.
    /// </summary>
    public static int ServerSecondRateUseFlg = 1;
    public static int ServerSecondRateCountMax = 10;
    public static string secondRateMeesageString = "将棋を楽しんで頂けてますか？";
    public static string secondRateButtonYString = "はい";
    public static string secondRateButtonNoString = "あんまり";
    public static string secondRateMeesageStringEN = "Do you enjoy shogi?";
    public static string secondRateButtonYStringEN = "Yes";
    public static string secondRateButtonNoStringEN = "No";
    public static string secondRateMeesageStringCN = "您使用得还开心吗？";
    public static string secondRateButtonYStringCN = "是";
    public static string secondRateButtonNoStringCN = "不太开心";

    /// <summary>
    /// 起動回数と勝利時１回のみ表示するダイアログ　ここは作為的なボタンをなくす為の機能なのでシーンマネージャからではなく直接参照する
    /// </summary>
    public bool Initialize(int win)
    {
        // The gates run in order: count reached, win equal to 0, feature on, and not shown before.
        // The flag is set before the dialog opens, so the prompt can appear only once. The return
        // value tells the caller whether it opened.
        if(SaveData.SecondAppRateCount < ServerSecondRateCountMax)
        {
            return false;
        }
        if (win != 0)
        {
            return false;
        }
        if (ServerSecondRateUseFlg == 0)
        {
            return false;
        }
        //初回で最後の起動は通過させてはいけない
        if (SaveData.SecondAppRateFlg == 1)
        {
            return false;
        }
        //最後の起動（かつ勝利時に一度のみ）フラグオン
        SaveData.SecondAppRateFlg = 1;
        dialog1.gameObject.SetActive(true);

        return true;
    }
    private void Start()
    {

        // Any language other than Japanese first gets English. Chinese then overwrites it and
        // swaps the fonts when FontManager has an instance.
        if (Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            secondRateMeesageText.text = secondRateMeesageString;
            secondRateButtonYText.text = secondRateButtonYString;
            secondRateButtonNoText.text = secondRateButtonNoString;
        }
        else
        {
            secondRateMeesageText.text = secondRateMeesageStringEN;
            secondRateButtonYText.text = secondRateButtonYStringEN;
            secondRateButtonNoText.text = secondRateButtonNoStringEN;
        }
        if (Language.NowLanguage == Language.LANGUAGE.Chinese)
        {
            secondRateMeesageText.text = secondRateMeesageStringCN;
            secondRateButtonYText.text = secondRateButtonYStringCN;
            secondRateButtonNoText.text = secondRateButtonNoStringCN;

            if (FontManager.Incetanse != null)
            {
                FontManager.Incetanse.ChinieseSet(ref secondRateMeesageText);
                FontManager.Incetanse.ChinieseSet(ref secondRateButtonYText);
                FontManager.Incetanse.ChinieseSet(ref secondRateButtonNoText);
            }

        }
    }
    /// <summary>
    /// Yes on the first question opens the rating dialog, while No leads to the feedback form in
    /// dialog2.
    /// </summary>
    public void DialogPositive1()
    {
        dialog1.gameObject.SetActive(false);
        rateDialog.gameObject.SetActive(true);

    }

    public void Dialognegative1()
    {
        dialog1.gameObject.SetActive(false);
        dialog2.gameObject.SetActive(true);
    }
    public void DialogPositive2()
    {
        // Feedback is sent only with non-empty text, together with the generated id, the value 1
        // and the app version, after dialog3 opens.
        if (string.IsNullOrEmpty(inputField.text))
        {
            return;
        }
        dialog2.gameObject.SetActive(false);
        dialog3.gameObject.SetActive(true);
        JALNEDOR.FeedBack.Send(SaveData.GenerateId, 1, inputField.text, Application.version);
    }
    public void Dialognegative2()
    {

        dialog2.gameObject.SetActive(false);
    }
    public void DialogPositive3()
    {
        dialog3.gameObject.SetActive(false);
    }
    public void DialogDebugButton()
    {
        dialog1.gameObject.SetActive(true);
    }
}
