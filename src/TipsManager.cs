/*
 * Rotates short tips in a fading panel, shown only when the game language is Japanese. A static
 * tip list, built in and replaced by the server's list when one arrives, is filtered for each user
 * by VIP status. Change picks a random eligible tip other than the last one. Update fades it in,
 * keeps it for the tip's time_count seconds, fades it out and calls Change again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TipsManager : MonoBehaviour
{
    /// <summary>
    /// active 0 hides a tip from non-VIP users. target 1 shows a tip only to non-VIP users, target
    /// 2 only to VIP users, and target 0 to everyone.
    /// </summary>
    public class TipsMaster
    {
        public int id;
        public int active;
        public int target;
        public string title;
        public string message;
        public float time_count;

        public TipsMaster(int id, int active, int target, string time_count, string title,string message)
        {
			// Parsing uses the invariant culture, so "6.5" means six and a half seconds on every
			// device locale. Text that fails to parse gives 0.
			float.TryParse(time_count, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var timeCount);

            this.id = id;
            this.active = active;
            this.target = target;
            this.title = title;
            this.message = message;
            this.time_count = timeCount;
        }
    }

	/// <summary>
	/// The list is static, so every TipsManager shares it and a server replacement affects them
	/// all.
	/// </summary>
	public static List<TipsMaster> TipsMasterList = new List<TipsMaster>
	{
        new TipsMaster(1 ,1, 0, "6.5", "Tips","オンライン対局中に通信を切るとペナルティがあります。"),
        new TipsMaster(2 ,1, 0, "8.25", "Tips","アバターを切り替えることでオンライン対局の棋譜が見やすくなります。"),
        new TipsMaster(3 ,1, 1, "8.25", "Tips","プレミアム会員になるとユーザー全体のデータが見れるようになります。"),
        new TipsMaster(4 ,1, 1, "8.25", "Tips","プレミアム会員になると他のユーザーや戦型ごとの棋譜が閲覧できます。"),
        new TipsMaster(5 ,1, 1, "7.25", "Tips","プレミアム会員になるとオンライン対局が指し放題になります。"),
        new TipsMaster(6 ,1, 0, "6.25", "棒銀","将棋を覚えるのに適している、入門者向きの戦法です。"),
        new TipsMaster(7 ,1, 0, "7.25", "四間飛車","相手の手に左右されにくい安定して使えるカウンター戦法です。"),
        new TipsMaster(8 ,1, 0, "6.75", "右四間飛車","強い攻めができるが、攻めが単調になりやすい欠点もある。"),
        new TipsMaster(9 ,1, 0, "6", "中飛車","すごく昔は守りの戦法だった。今は攻め重視の戦法。"),
        new TipsMaster(10 ,1, 0, "7.5", "横歩取り","序盤からいきなり終盤に突入する定跡の知識が問われる戦法です。"),
        new TipsMaster(11 ,1, 0, "8.75", "矢倉囲い","居飛車同士の戦いで使用される。上からの攻撃に強く、横からの攻撃に弱い。"),
        new TipsMaster(12 ,1, 0, "5.75", "美濃囲い","早く作れて結構固い囲い。上からの攻めには弱い。"),
        new TipsMaster(13 ,1, 0, "7.75", "桂馬の高飛び歩の餌食","桂馬は動かすと後ろに戻れないので歩を使われて取られる事が多い。"),
        new TipsMaster(14 ,1, 0, "8.5", "遊び駒は活用せよ","盤上で孤立している働いていない駒が出ないように効率よく指しましょう。"),
        new TipsMaster(15 ,1, 0, "8.25", "居玉は避けよ","高段者でもない限り、基本的には王を移動させ囲う方が有利になります。"),
        new TipsMaster(16 ,1, 0, "6.75", "一歩千金","軽視されがちな歩でも、状況次第ではとても良く働きます。"),
        new TipsMaster(17 ,1, 0, "7", "馬の守りは金銀三枚","馬を自陣に引いて守りに使うと強い。実際は二枚ぶんくらい。"),
        new TipsMaster(18 ,1, 0, "5.5", "大駒は離して打て","大駒は離して打った方が対処しにくくなります。"),
        new TipsMaster(19 ,1, 0, "9.25", "玉の早逃げ八手の得","終盤で攻められる前に王を逃しておくと、1～2手くらい得することはあります。"),
        new TipsMaster(20 ,1, 0, "9.5", "玉の腹から銀を打て","王手より、王の横に銀を打って逃げる場所を減らすほうが詰ませやすい場合が多い。"),
        new TipsMaster(21 ,1, 0, "10", "玉は下段に落とせ","玉が中段に上がってくると案外詰ませにくい。入玉されないためにも下段に落とすこと。"),
        new TipsMaster(22 ,1, 0, "9.25", "玉飛車接近すべからず","相手に狙われやすい王と飛車は、遠い場所に置いておいたほうが攻守ともに安全。"),
        new TipsMaster(23 ,1, 0, "6", "玉は包むように寄せよ","王の逃げ道を塞ぐようにすると、詰ませやすくなる。"),
        new TipsMaster(24 ,1, 0, "7.75", "金底の歩岩よりも固し","飛車の横利きを金で防ぐ時に、金の下に歩があると守りが固くなる。"),
        new TipsMaster(25 ,1, 0, "8.5", "金は斜めに誘え","金は斜め上に動くと斜め下には移動できないので、囲いを崩しやすくなる。"),
        new TipsMaster(26 ,1, 0, "8.75", "三歩あったら継ぎ歩に垂れ歩","３歩あると相手の歩を吊り上げて歩を垂らすことで、拠点を作りやすくなる。"),
        new TipsMaster(27 ,1, 0, "10.25", "焦点の歩に好手あり","焦点とは相手の駒が利きまくっているマス。そこに駒を打つと利きが制限できる事が多い。"),
        new TipsMaster(28 ,1, 0, "10.5", "終盤は駒の損得より速度","終盤はいかに相手より早く王を詰ませるかが重要です。場合によっては大駒を捨てることも。"),
        new TipsMaster(29 ,1, 0, "4.5", "攻めは飛角銀桂","以上の４種の駒で攻めるのが基本です。"),
        new TipsMaster(30 ,1, 0, "8.5", "俗手の好手","難しい手よりも、誰でも思いつく手の方が優れている事が多いということ。"),
        new TipsMaster(31 ,1, 0, "7.5", "敵の打ちたいところに打て","相手に打たれたら困る場所には、先に駒を置くことで対応できる。"),
        new TipsMaster(32 ,1, 0, "5.75", "遠見の角に好手あり","遠くから利かせている角は受けづらく、よく利く。"),
        new TipsMaster(33 ,1, 0, "10", "飛車先の歩交換三つの得あり","「歩が手に入る」「邪魔な自分の歩が消えスペースができる」「飛車が相手陣をにらむ」"),
        new TipsMaster(34 ,1, 0, "4", "歩のない将棋は負け将棋","攻めにも守りにも歩は活躍します。"),
        new TipsMaster(35 ,1, 0, "10.5", "両取り逃げるべからず","両取りを受けるよりも他の箇所で得をしたほうが良い。両取りと言えど２枚同時は取れない。"),
        new TipsMaster(36 ,1, 0, "7.25", "王手は追う手","闇雲に王手をすると、どんどん王に逃げられることがあります。")
	};


    [SerializeField]
    private CanvasGroup tipsCanvasGroup;
    [SerializeField]
    private Image frameImage;
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text messageText;

    /// <summary>
    /// Seconds left before the current tip starts fading out. It counts down in unscaled time, so
    /// it keeps running while the game's time scale is 0.
    /// </summary>
    private float showTimer = 10.0f;
    /// <summary>
    /// Id of the tip shown last; the starting -1 excludes nothing on the first pick.
    /// </summary>
    private int oldId = -1;

    private void OnEnable()
    {
        // In any other language the panel switches itself off and shows nothing.
        if (Language.NowLanguage != Language.LANGUAGE.Japanese)
        {
            gameObject.SetActive(false);
            return;
        }

        // The frame starts transparent, and Update fades it in.
        frameImage.color = Color.clear;
        Change();
    }

    private void Start()
    {
        // The server's list, when it has one, takes the place of the built-in tips.
        new JALNEDOR.Tips().GetTips(json =>
        {
            if (json != null && json.TipsList != null && json.TipsList.Count > 0)
            {
                // The conversion goes through the same constructor, so the server's time_count
                // strings are parsed the same way. The tip already on screen stays until the next
                // Change.
                TipsMasterList = json.TipsList.ConvertAll(t => new TipsMaster(t.id, t.active, t.target, t.time_count, t.title, t.message));
            }
        }, null);
    }

    private void Update()
    {
        showTimer -= Time.unscaledDeltaTime;
        if (showTimer > 0.0f)
        {
            // Alpha rises and falls by 2 per second, so each fade takes half a second.
            tipsCanvasGroup.alpha += Time.deltaTime * 2;
        }
        else
        {
            tipsCanvasGroup.alpha -= Time.deltaTime * 2;
            if (tipsCanvasGroup.alpha <= 0.0f)
            {
                Change();
            }
        }
        // Frame alpha rises by 4 per second, so the frame is opaque white a quarter second after
        // OnEnable cleared it.
        frameImage.color = new Color(1, 1, 1, frameImage.color.a + Time.deltaTime * 4);

    }

    public void Change()
    {
        titleText.text = string.Empty;
        messageText.text = string.Empty;
        var tempTipsMasters = new List<TipsMaster>();

        for (var i = 0; i < TipsMasterList.Count; i++)
        {
            // Skipping the previous id keeps the same tip from showing twice in a row. If that tip
            // was the only eligible one, nothing is left to pick.
            if (oldId == TipsMasterList[i].id)
            {
                continue;
            }

            if (!SaveData.IsVip && TipsMasterList[i].active == 0)
            {
                continue;
            }

            if (SaveData.IsVip && TipsMasterList[i].target == 1)
            {
                continue;
            }

            if (!SaveData.IsVip && TipsMasterList[i].target == 2)
            {
                continue;
            }

            tempTipsMasters.Add(TipsMasterList[i]);
        }

        // With nothing to pick, the texts stay blank and showTimer is not reset, so Update calls
        // Change again on every frame while alpha stays at 0.
        if(tempTipsMasters.Count == 0)
        {
            return;
        }

        // Random.Range with integers excludes the upper bound, so every eligible tip has the same
        // chance. For example, tip 1 stays 6.5 seconds, including its fade-in, then fades out for
        // half a second.
        var tips = tempTipsMasters[UnityEngine.Random.Range(0, tempTipsMasters.Count)];
        oldId = tips.id;
        titleText.text = tips.title;
        messageText.text = tips.message;
        showTimer = tips.time_count;
        tipsCanvasGroup.alpha = 0;
    }
}
