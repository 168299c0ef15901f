/*
 * Drives a two-mode help screen, a piece guide and a rules guide, with one panel active at a time.
 * Start fills the piece and rule text arrays for the current Language, falling back to Japanese,
 * then initializes HelpGameController and shows the first piece and the first rule page.
 * HelpSelect items call HelpSelectTap, which highlights the tapped item, shows its text and hands
 * the piece to the demo board through HelpChange. Page buttons call RuleCountChange, which wraps
 * rulePage and lets RuleSet show the matching rule object, text and page label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ヘルプ解説画面統括クラス
/// </summary>
public class HelpManager : MonoBehaviour
{
	#region "インスペクター"
	// ヘルプ項目リスト
	[SerializeField] private List<HelpSelect> helpSelectList;
	// 解説文テキスト
	[SerializeField] private Text helpText;
	// 解説文文字列
	[SerializeField] private string[] helpStringArray;
	// ヘルプ用将棋コントローラー
	[SerializeField] private HelpGameController helpGameController;
	// 駒解説モードゲームオブジェクト
	[SerializeField] private GameObject helpKomaGameObject;
	// ルール解説モードゲームオブジェクト
	[SerializeField] private GameObject helpRuleGameObject;
	// ヘルプモード[0=駒解説,1=ルール解説]
	[SerializeField] private int helpMode;
	// ルール解説ページカウント
	private int rulePage = 0;
	// ルール解説テキスト
	[SerializeField] private Text ruleText;
	// ルール解説文字列
	[SerializeField] private string[] ruleStringArray;
	// ルールゲームオブジェクトリスト
	[SerializeField] private List<GameObject> ruleGameObjectList;
	// ルール送りボタンゲームオブジェクト
	[SerializeField] private GameObject ruleNextButton;
	// ルール戻りボタンゲームオブジェクト
	[SerializeField] private GameObject rulePrevButton;
	// ページText
	[SerializeField] private Text pageText;
	#endregion 

	// 選択している駒タイプ
	KOMAINF nowSelectKomaInf = KOMAINF.GI;

	/// <summary>
	/// メイン処理
	/// </summary>
	void Start()
	{
		// Lets best-fit text shrink down to size 7 for English only, leaving the existing minimum
		// for other languages.
		if( Language.NowLanguage == Language.LANGUAGE.English ){
			helpText.resizeTextMinSize = 7;
		}

		// Each case replaces the inspector-assigned helpStringArray with 15 descriptions in one
		// fixed order, read later as helpStringArray[(int)komaInf - 1]; an enum value of 1 reads
		// entry 0, so adding, removing or reordering entries shifts the text of every later piece.
		switch( Language.NowLanguage ){
		case Language.LANGUAGE.Japanese:
			helpStringArray = new string[]
        	{
            "歩 (ふ)\n\n"+
            "一番数が多く、価値の低い駒です。1マス前にだけ動かすことが出来ます。\n"+
            "価値は低い駒ですが、さまざまな場面で活躍する使いやすい駒です。",
            "香車 (きょうしゃ)\n\n"+
            "さえぎる駒がなければ、まっすぐ進めるだけ、進められます。\n"+
            "相手の強い駒と交換するような使い方や、王様の逃げ道を制限するような使い方があります。",
            "桂馬 (けいま)\n\n"+
            "駒を飛び越えて移動できる唯一の駒です。1マス前に移動が出来ないので、\n"+
            "そこに駒を指されるのが弱点です。",
            "銀将 (ぎん)\n\n"+
            "攻めによく使われる駒です。歩や飛車と連携して、攻めに使用すると有力です。",
            "金将 (きん)\n\n"+
            "守りによく使われる駒です。自陣の守りの要として使用することが多いでしょう。\n"+
            "また、相手の王を詰めるときにも力を発揮します。",
            "角行 (かく)\n\n"+
            "さえぎる駒がなければ、斜めに進めるだけ、進められます。\n"+
            "遠くから狙うように使うのがコツです。",
            "飛車 (ひしゃ)\n\n"+
            "さえぎる駒がなければ、縦横に進めるだけ、進められます。\n"+
            "最強の攻撃力を持っています。相手の王に横から攻める形が有効です。",
            "王将 (おう)\n\n"+
            "取られたら負けになる、最重要な駒です。\n"+
            "金将や銀将で守りながら、うまく相手の攻めが来ない方に置くことが守りのコツです。",
            "と\n\n"+
            "金将と同じ動きが出来ます。歩が相手の陣地に入ると成ることが出来ます。\n"+
            "相手に取られても歩なので、金将よりも使い勝手が良いです。",
            "成香 (なりきょう)\n\n"+
            "相手の陣地に入ると、成ることが出来ます。\n"+
            "「金将」と同じ動きができます。",
            "成桂 (なりけい)\n\n"+
            "相手の陣地に入ると、成ることが出来ます。\n"+
            "「金将」と同じ動きができます。\n"+
            "成らない方が有利な場合もあります。",
            "成銀 (なりぎん)\n\n"+
            "相手の陣地に入ると、成ることが出来ます。\n"+
            "「金将」と同じ動きができます。",
            "",
            "馬 (うま)\n\n"+
            "元の動きに加え、上下左右に1マス移動できる駒です。\n"+
            "強力な駒で、攻めにも守りにも使用できます。",
            "龍 (りゅう)\n\n"+
            "ただでさえ強い飛車が斜めにも1マス進めるようになった駒です。\n"+
            "攻撃の主力となる駒です。"
        	};
			break;
		// English, Chinese and the default case keep the same 15 slots, including the empty string
		// at index 12, so the same index works whatever language is active.
		case Language.LANGUAGE.English:
			helpStringArray = new string[]
			{
			"歩 (fu/Pawn)\n\n" +
			"It is the most numerous, low value piece. It can move only 1 squared.\n"+
			"Although the value is low piece, it is an easy-to-use piece playing active in various scenes.",
			"香車 (Kyou-sha/Lance)\n\n" +
			"If there is no blocking block, you can proceed straight forward.\n"+
			"There are uses such as exchanging with the opponent's strong piece and usage that limits the king's escape path.",
			"桂馬 (Kei-ma/Knight)\n\n" +
			"It is the only piece that can jump over a piece and move. Since we can not move before 1 mass, it is a weak point to point to pieces there.\nIt is a weak point to point to pieces there.",
			"銀将 (Gin/Silver)\n\n" +
			"It is a piece often used for attack. It is powerful to use it in aggressive manner in cooperation with walking and flying.\n"
			,
			"金将 (Kin/Gold)\n\n" +
			"It is a piece commonly used for protection. Often it is used as the main point of defense of your own team.\n"+
			"It also demonstrates its power when packing the opponent's king.",
			"角行 (kaku/Bishop)\n\n" +
			"If there is no obstructing piece, you can advance it obliquely.\n"+
			"It is a habit to use as if you aim from far away.",
			"飛車 (hi-sha/Rook)\n\n" +
			"If there is no obstructing piece, you can proceed as far and wide as you can.\n"+
			"I have the strongest attack power. It is effective to attack the opponent's king from the side.",
			"王将 (oo/King)\n\n" +
			"It is the most important piece that will be lost if taken.\n" +
			"It is a trick of defense to keep it in the direction where the attack of opponent does not come well while protecting with gold or silver.",
			"と（to/promoted pawn）\n\n" +
			"You can do the same movement as the gold. It can become when the step enters the opponent's position.\n" +
			"Since it is a step even if taken by the opponent, usability is better than gold.",
			"成香 (nari-kyoo/promoted lance)\n\n" +
			"When you enter the opponent's position, you can promote it.\n"+
			"You can do the same movement as \"gold\".\n",
			"成桂 (nari-kei/promoted knight)\n\n" +
			"When you enter the opponent's position, you can promote it.\n"+
			"You can do the same movement as \"gold\".\nThere are also cases where it is advantageous not to be done.",
			"成銀 (nari-gin/promoted silver)\n\n" +
			"When you enter the opponent's position, you can promote it.\n"+
			"You can do the same movement as \"gold\".\n",
			"",
			"馬 (Uma/promoted Bishop/Horse)\n\n" +
			"In addition to the original movement, it is a piece that can move one mass up, down, left and right.\n" +
			"It is a powerful piece, it can be used for offense and defense.\n",
			"龍 (ryuu/promoted rook/Dragon)\n\n" +
			"It is a piece that even stronger flight has become one mass forward diagonally.\n" +
			"It is the main piece of the attack.\n"
				};
			
			break;
		case Language.LANGUAGE.Chinese:
			helpStringArray = new string[]
			{
			"【歩】\n\n" +
			"为数量最多的棋子。只能向前走1格。\n"+
			"可以应付各种场面，非常实用的棋子。\n\n",
			
			"【香車】\n\n" +
			"如果没有阻挡的棋子，可以纵向走任意格。\n"+
			"可以用来和对手的强力棋子一换一，也可以用来堵截王将的退路。",
			"【桂馬】\n\n" +
			"唯一可以跃过其他棋子进行移动的棋子。由于不能向前方1格移动，\n"+
			"因此这是它的弱点。",
			"【銀将】\n\n" +
			"经常被用于进攻的棋子。可以和步及飞车配合，在进攻上非常实用。"
		,
			"【金将】\n\n" +
			"经常被用于防守的棋子。通常作为我方阵营的防守主力进行使用。\n"+
			"此外，在用于追逼对手王将时也很有用。",
			"【角行】\n\n" +
			"如果没有阻挡的棋子，可以斜向走任意格。\n"+
			"很适合用来远距离吃掉对手的棋子。\n\n",
			"【飛車】\n\n" +
			"如果没有阻挡的棋子，可以纵向和横向走任意格。\n"+
			"拥有最强的攻击力。从横向攻击对手王将的方式很有效。",
			"【王将】\n\n" +
			"重要的棋子，被吃掉就输了。\n" +
			"请用金将和银将进行保护，尽量把它摆放在对手无法攻击的位置。",
			"【と】\n\n" +
			"和金将的移动方式相同。当步进入对手的阵地就可以升级。\n" +
			"就算被对手吃掉也只是损失一个步，因此比金将更好用。",
			"【成香】\n\n" +
			"进入对手的阵地就可以升级。\n"+
			"和“金将”的移动方式相同。\n\n",
			"【成桂】\n\n" +
			"进入对手的阵地就可以升级。\n"+
			"和“金将”的移动方式相同。\n"+
			"有时候不升级反而更有利。\n",
			"【成銀】\n\n" +
			"进入对手的阵地就可以升级。\n"+
			"和“金将”的移动方式相同。\n\n",
			"",
			"【馬】\n\n" +
			"在原有移动方式的基础上，增加了可上下左右移动1格的移动方式的棋子。\n" +
			"是很强力的棋子，进攻和防守两方均可使用。",
			"【龍】\n\n" +
			"本身就很强大的飞车增加了向斜方向移动1格的移动方式的棋子。\n" +
			"这颗棋子是攻击的主力。"
				};
			break;
		// Any other language falls back to the Japanese piece texts.
		default:
			helpStringArray = new string[]
			{
			"歩 (ふ)\n\n" +
			"一番数が多く、価値の低い駒です。1マス前にだけ動かすことが出来ます。\n"+
			"価値は低い駒ですが、さまざまな場面で活躍する使いやすい駒です。",
			"香車 (きょうしゃ)\n\n" +
			"さえぎる駒がなければ、まっすぐ進めるだけ、進められます。\n"+
			"相手の強い駒と交換するような使い方や、王様の逃げ道を制限するような使い方があります。",
			"桂馬 (けいま)\n\n" +
			"駒を飛び越えて移動できる唯一の駒です。1マス前に移動が出来ないので、\n"+
			"そこに駒を指されるのが弱点です。",
			"銀将 (ぎん)\n\n" +
			"攻めによく使われる駒です。歩や飛車と連携して、攻めに使用すると有力です。"
		,
			"金将 (きん)\n\n" +
			"守りによく使われる駒です。自陣の守りの要として使用することが多いでしょう。\n"+
			"また、相手の王を詰めるときにも力を発揮します。",
			"角行 (かく)\n\n" +
			"さえぎる駒がなければ、斜めに進めるだけ、進められます。\n"+
			"遠くから狙うように使うのがコツです。",
			"飛車 (ひしゃ)\n\n" +
			"さえぎる駒がなければ、縦横に進めるだけ、進められます。\n"+
			"最強の攻撃力を持っています。相手の王に横から攻める形が有効です。",
			"王将 (おう)\n\n" +
			"取られたら負けになる、最重要な駒です。\n" +
			"金将や銀将で守りながら、うまく相手の攻めが来ない方に置くことが守りのコツです。",
			"と\n\n" +
			"金将と同じ動きが出来ます。歩が相手の陣地に入ると成ることが出来ます。\n" +
			"相手に取られても歩なので、金将よりも使い勝手が良いです。",
			"成香 (なりきょう)\n\n" +
			"相手の陣地に入ると、成ることが出来ます。\n"+
			"「金将」と同じ動きができます。",
			"成桂 (なりけい)\n\n" +
			"相手の陣地に入ると、成ることが出来ます。\n"+
			"「金将」と同じ動きができます。\n"+
			"成らない方が有利な場合もあります。",
			"成銀 (なりぎん)\n\n" +
			"相手の陣地に入ると、成ることが出来ます。\n"+
			"「金将」と同じ動きができます。",
			"",
			"馬 (うま)\n\n" +
			"元の動きに加え、上下左右に1マス移動できる駒です。\n" +
			"強力な駒で、攻めにも守りにも使用できます。",
			"龍 (りゅう)\n\n" +
			"ただでさえ強い飛車が斜めにも1マス進めるようになった駒です。\n" +
			"攻撃の主力となる駒です。"
				};
			break;
		}
		// The controller is initialized before any piece is selected, and helpStringArray is
		// already filled, which HelpSelectTap needs to read.
		helpGameController.Initialize();
		helpGameController.SelectKoma(KOMAINF.FU);
		// nowSelectKomaInf starts as GI, not FU, so this first call passes the same-piece guard
		// and really highlights FU and shows its text; HelpSelectTap then calls SelectKoma(FU) a
		// second time through HelpChange.
		HelpSelectTap (KOMAINF.FU);

		///ルール文字列の代入
		switch( Language.NowLanguage ){
		case Language.LANGUAGE.Japanese:
			ruleStringArray = new string[]
		{
			"手を指す\n\n" +
			"将棋は交互に手を指していくゲームです。\n" +
			"各駒にはそれぞれの動きが決まっています。\n\n" +
			"すでに盤面の上にある駒を動かすときは「指す」。\n" +
			"持っている駒を、盤の上に置くときは「打つ」と言います。"
			,
			"駒を取る\n\n" +
			"自分の駒が動いた先にある相手の駒は取ることが出来ます。\n" +
			"取った駒は、持駒として打つことが出来ます。\n" +
			"相手の戦力を下げつつ、自分の戦力が上げられるので積極的に相手の駒を取っていきましょう。"
			,
			"持駒を打つ\n\n" +
			"持っている駒は、盤面の好きな場所に指すことが出来ます。\n" +
			"駒を打つことで、自軍の数が増えるので、基本的に有利になります。"
			,
			"王手\n\n" +
			"次の順番で、王を取ることができるようにした手を、王手と言います。\n" +
			"王を動かして避けたり、間に駒を動かして盾にしたり王手をかけてきた駒を取ることで\n" +
			"解消することが出来ます。",
			"詰み\n\n" +
			"回避する手のない王手をされた時、それが詰みです。\n" +
			"詰まされたほうが負けとなります。\n" +
			"実際に王の駒を取ることはありません。"
			,
			"反則手：二歩\n\n" +
			"自分の歩がすでにある列には、歩を打つことが出来ないというルール。\n" +
			"相手の歩であったり、歩が成った「と」であれば、関係なく指すことができる。\n" +
			"よく出てくる反則です。\n\n" +
			"本アプリでは反則手は打てないようになっています。"
			,
			"反則手：打ち歩詰め\n\n" +
			"相手の王様を詰ます時に、持駒の歩を打って詰ませてしまうと反則になります。盤面にある歩を移動させて詰める場合は問題ありません。\n" +
			"将棋の対局でこのルールが出てくることは少ないですが、詰将棋でよく出てきます。\n\n" +
			"本アプリでは反則手は打てないようになっています。"
			,
			"反則手：王手放置\n\n" +
			"相手から王手をされている時は必ず、自分の王を守ってください。\n" +
			"放置すると相手の勝ちになってしまいます。\n\n" +
			"本アプリでは反則手は打てないようになっています。"
			,
			"反則手：動けない場所に動く\n\n" +
			"駒本来の動きに無い場所へ駒を進めると反則となります。\n" +
			"角のような、たくさん移動できる駒だと間違えやすいです。\n\n" +
			"本アプリでは反則手は打てないようになっています。"
			,
			"反則手：2回連続で指す\n\n" +
			"これも、当たり前の話なのですが、2手連続で指してしまうと反則です。\n" +
			"たまにあるのが、後手なのに、先に指しちゃうという場合です。\n\n" +
			"本アプリでは反則手は打てないようになっています。"
			,
			"反則手：動けない駒\n\n" +
			"移動した先で、その駒がそれ以上進めなくなってしまう場合は、必ず成らなくてはいけません。\n" +
			"また、持駒を打つときに、それ以上移動できなくなる場所には打ってはいけません。\n\n" +
			"本アプリでは反則手は打てないようになっています。"
		};
			break;
		case Language.LANGUAGE.English:
			ruleStringArray = new string[]
		{
			"Pointing at a hand\n\n" +
			"Shogi is a game that alternates hands.\n" +
			"The movement of each piece is decided.\n" +
			"Point when moving a piece already on the surface of a board.\n" +
			"When putting the piece on the board, say \"hit\".\n",
			"To take a piece\n\n" +
			"You can take the opponent's piece at the point where your piece moves.\n" +
			"You can hit the piece you take as a holding piece.\n" +
			"Lower your opponent's strength and increase your own strength, so actively take the opponent's piece."
			,
			"Hit a hand\n\n" +
			"You can point a piece to a place you like on the board surface.\n" +
			"By hitting pieces, the number of your army will increase, which is basically advantageous."
			,
			"A king\n\n" +
			"In the next order, the hand which made the king to be taken is called the king.\n" +
			"Move the king and avoid it, or move the piece in between to take a shield or take a champagne piece\n" +
			"It can solve it."
			,
			"A stuff\n\n" +
			"When I was challenged without hands to avoid it, it is packed.\n" +
			"The one that is clogged is losing.\n" +
			"Actually do not take king's pieces.\n"
			,
			"Fraudulent hand: two steps\n\n" +
			"The rule that it is impossible to hit a step in a row where my step already exists.\n" +
			"If it is a step of the opponent, or \"step\" where the step is formed, it can point without regard.\n" +
			"It is a foul fly that comes out often.\n" +
			"In this application it is supposed not to beat striking hands."
			,
			"Fraudulent hand: Stuffing down\n\n" +
			"When clogging the opponent's king, if you stamp the grips and clog them you become foul. There is no problem when moving around and stuffing on the board surface.\n" +
			"Although it is rare that this rule comes out in shogi 's opponent, it often comes out in Tsume Shogi.\n" +
			"In this application it is supposed not to beat striking hands."
			,
			"Fraudulent hand: Left neglected\n\n" +
			"Be sure to defend your king when you are chatting from your opponent.\n" +
			"The opponent will win if left unattended.\n" +
			"In this application it is supposed not to beat striking hands."
			,
			"Fighting hands: move to an immovable place\n\n" +
			"If you move a piece to a place that is not in the original movement of the piece, it becomes a foul.\n" +
			"It is easy to make a mistake if it is a piece that can move a lot, like a horn.\n" +
			"In this application it is supposed not to beat striking hands."
			,
			"Fraudulent hand: point two consecutive times\n\n" +
			"This is also an ordinary story, but if you point two consecutive hands it is foul.\n" +
			"Occasionally there are cases where you point earlier though you are not good at it.\n" +
			"In this application it is supposed not to beat striking hands."
			,
			"Fraudulent hand: a moveable piece\n\n" +
			"It is necessary to be sure if the piece can not be advanced further in the destination.\n" +
			"Also, when hitting a glove, do not hit a place where you can not move any further.\n" +
			"In this application it is supposed not to beat striking hands."
		};
			break;
		case Language.LANGUAGE.Chinese:
			ruleStringArray = new string[]
			{
			"移动棋子\n\n" +
			"将棋是交替移动棋子的游戏。\n" +
			"棋子有各自的固定移动方式。\n\n" +
			"\n\n",
			"吃掉棋子\n\n" +
			"自己的棋子可以吃掉位于可移动范围内的对手的棋子。\n" +
			"吃掉的棋子可以作为己方棋子使用。\n" +
			"吃掉对方的棋子可削弱对手战斗力，同时还能提升自己的战斗力，因此请积极地吃掉对手的棋子。"
				,
			"使用持有的棋子\n\n" +
			"持有的棋子可以摆放在棋盘的任意位置。\n" +
			"由于使用持有的棋子将使自己的棋子数量增加，通常来说形势会变得有利。"
				,
			"将军\n\n" +
			"下一手能够吃掉对手王将的布局叫做将军。\n" +
			"可以通过移动王将进行躲避、将棋子移动到中间进行阻挡、吃掉对手用来将军的棋子等方式\n" +
			"进行化解。"
				,
			"将死\n\n" +
			"无路可逃的情况称为将死。\n" +
			"被将死的一方为负。等同于国际象棋的将死。\n\n" +
			"\n\n" +
			"\n"
				,
			"犯规：【二歩】\n\n" +
			"在已有自己的步的纵路上，不能再放上另一颗步。\n" +
			"如果那颗棋子是对手的步或步升级后的“成步”，就不算犯规。"
				,
			"犯规：【打歩詰】\n\n" +
			"在追逼对手的王将时，如果将持有的步打入棋盘进行将军就算犯规。\n" +
			"移动棋盘上已有的步去进行将军不算犯规。\n" +
			"在将棋的对局上这个规则很少出现，但在诘将棋中却经常出现。\n\n" +
			"本应用程序上不能下出犯规棋。"
				,
			"犯规：【王手放置】\n\n" +
			"对手将军的时候，一定要保护自己的王。\n" +
			"如果这时置之不顾，就算对手获胜。\n\n" +
			"\n\n" +
			"\n"
				,
			"犯规：移动到无法移动的地方\n\n" +
			"棋子移动到本来无法移动到的地方视为犯规。\n" +
			"像角这样移动方式丰富的棋子很容易下错。\n\n" +
			"本应用程序上不能下出犯规棋。\n\n\n"
				,
			"犯规：连下2手\n\n" +
			"如果连下2手当然是犯规。\n\n" +
			"\n\n" +
			"\n\n"
				,
			"犯规：无法移动的棋子\n\n" +
			"移动后，如果该棋子无法继续前进，则必须升级。\n\n" +
			"\n\n" +
			"\n\n"
				};
			break;
		// Any other language falls back to the Japanese rule pages.
		default:
			ruleStringArray = new string[]
			{
			"手を指す\n\n" +
			"将棋は交互に手を指していくゲームです。\n" +
			"各駒にはそれぞれの動きが決まっています。\n\n" +
			"すでに盤面の上にある駒を動かすときは「指す」。\n" +
			"持っている駒を、盤の上に置くときは「打つ」と言います。"
			,
			"駒を取る\n\n" +
			"自分の駒が動いた先にある相手の駒は取ることが出来ます。\n" +
			"取った駒は、持駒として打つことが出来ます。\n" +
			"相手の戦力を下げつつ、自分の戦力が上げられるので積極的に相手の駒を取っていきましょう。"
			,
			"持駒を打つ\n\n" +
			"持っている駒は、盤面の好きな場所に指すことが出来ます。\n" +
			"駒を打つことで、自軍の数が増えるので、基本的に有利になります。"
			,
			"王手\n\n" +
			"次の順番で、王を取ることができるようにした手を、王手と言います。\n" +
			"王を動かして避けたり、間に駒を動かして盾にしたり王手をかけてきた駒を取ることで\n" +
			"解消することが出来ます。",
			"詰み\n\n" +
			"回避する手のない王手をされた時、それが詰みです。\n" +
			"詰まされたほうが負けとなります。\n" +
			"実際に王の駒を取ることはありません。"
			,
			"反則手：二歩\n\n" +
			"自分の歩がすでにある列には、歩を打つことが出来ないというルール。\n" +
			"相手の歩であったり、歩が成った「と」であれば、関係なく指すことができる。\n" +
			"よく出てくる反則です。\n\n" +
			"本アプリでは反則手は打てないようになっています。"
			,
			"反則手：打ち歩詰め\n\n" +
			"相手の王様を詰ます時に、持駒の歩を打って詰ませてしまうと反則になります。盤面にある歩を移動させて詰める場合は問題ありません。\n" +
			"将棋の対局でこのルールが出てくることは少ないですが、詰将棋でよく出てきます。\n\n" +
			"本アプリでは反則手は打てないようになっています。"
			,
			"反則手：王手放置\n\n" +
			"相手から王手をされている時は必ず、自分の王を守ってください。\n" +
			"放置すると相手の勝ちになってしまいます。\n\n" +
			"本アプリでは反則手は打てないようになっています。"
			,
			"反則手：動けない場所に動く\n\n" +
			"駒本来の動きに無い場所へ駒を進めると反則となります。\n" +
			"角のような、たくさん移動できる駒だと間違えやすいです。\n\n" +
			"本アプリでは反則手は打てないようになっています。"
			,
			"反則手：2回連続で指す\n\n" +
			"これも、当たり前の話なのですが、2手連続で指してしまうと反則です。\n" +
			"たまにあるのが、後手なのに、先に指しちゃうという場合です。\n\n" +
			"本アプリでは反則手は打てないようになっています。"
			,
			"反則手：動けない駒\n\n" +
			"移動した先で、その駒がそれ以上進めなくなってしまう場合は、必ず成らなくてはいけません。\n" +
			"また、持駒を打つときに、それ以上移動できなくなる場所には打ってはいけません。\n\n" +
			"本アプリでは反則手は打てないようになっています。"
			};
			break;
		}
		// Runs only after ruleStringArray is set; rulePage is still 0 here, so the first rule
		// object, its text and the label 1/N are shown.
		RuleSet();


		///表示モードの設定
		if(helpMode == 0){
			helpKomaGameObject.SetActive(true);
			helpRuleGameObject.SetActive(false);
		}else{
			helpKomaGameObject.SetActive(false);
			helpRuleGameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 駒詳細画面表示
	/// </summary>
	public void HelpSelectTap( KOMAINF komaInf )
	{
		// Tapping the piece that is already selected changes nothing, so its text and demo board
		// are not reset.
		if( komaInf == nowSelectKomaInf ){
			return;
		}
		
		// Stored before the loop so HelpChange, called at the end, reads the new piece.
		nowSelectKomaInf = komaInf;
		// 選択中以外の選択中表示を消す
		for( int i=0; i<helpSelectList.Count; i++ ){
			if( helpSelectList[i] == null ){
				continue;
			}
			if( helpSelectList[i].komaType == komaInf ){
				helpSelectList[i].Initialize( true );
				// For Chinese the font is swapped before the text is set; without a FontManager
				// instance the text keeps its current font.
				if( Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null )
				{
					FontManager.Incetanse.ChinieseSet(ref helpText);
				}

				// Example: a komaInf whose enum value is 4 shows helpStringArray[3]. The text is
				// set only when some item in helpSelectList matches komaInf.
				helpText.text = helpStringArray[(int)komaInf-1];
			}else{
				helpSelectList[i].Initialize( false );
			}
		}
		// 解説将棋を動かす
		HelpChange(komaInf);
	}

	/// <summary>
	/// 駒表示更新
	/// </summary>
	public void HelpChange( KOMAINF komaInf )
	{
		// Uses nowSelectKomaInf, which HelpSelectTap has just set, so the board and the text show
		// the same piece.
		helpGameController.SelectKoma(nowSelectKomaInf);
	}

	// ヘルプモード切り替え
	public void HelpModeChangeButton()
	{
		// Flips between the two panels: 0 becomes 1, 1 becomes 0, and any other inspector value
		// becomes 0.
		helpMode = (helpMode == 0) ? 1 : 0;

		///表示モードの設定
		if(helpMode == 0){
			helpKomaGameObject.SetActive(true);
			helpRuleGameObject.SetActive(false);
		}else{
			helpKomaGameObject.SetActive(false);
			helpRuleGameObject.SetActive(true);
		}
	}

	//ページ送りボタン
	public void RuleCountChange(int move){
		// Adds the step from the button, then wraps. With 11 objects: page 0 and move -1 gives 10;
		// page 10 and move +1 gives 0. A larger step does not wrap modulo: page 0 with -2 also
		// lands on 10, and any overshoot past the end lands on 0.
		rulePage += move;

		if(rulePage < 0){
			//ページ表示数は、ルールゲームオブジェクトリストの要素数-1としておく
			rulePage = (ruleGameObjectList.Count - 1);
		}

		// With an empty list, a backward step leaves rulePage at -1 and a forward step resets it
		// to 0; RuleSet then shows the label 0/0.
		if(rulePage >= ruleGameObjectList.Count){
			rulePage = 0;
		}

		RuleSet();
	}

	/// <summary>
	/// Shows only the object at rulePage and hides the rest, calling SetActive only when the state
	/// has to change; the page label is refreshed on every call.
	/// </summary>
	private void RuleSet()
	{
		for (int i = 0; i<ruleGameObjectList.Count; i++)
		{
			// Null entries are skipped; if the entry at rulePage is null, the rule text keeps the
			// previous page's text.
			if (ruleGameObjectList[i] == null)
			{
				continue;
			}

			if (i == rulePage)
			{
				if (!ruleGameObjectList[i].gameObject.activeSelf)
				{
					ruleGameObjectList[i].gameObject.SetActive(true);
				}
				if( Language.NowLanguage == Language.LANGUAGE.Chinese && FontManager.Incetanse != null )
				{
					FontManager.Incetanse.ChinieseSet(ref ruleText);
				}
				// Text comes from the array by the same index as the object, so object i and text
				// i must describe the same rule.
				ruleText.text = ruleStringArray[rulePage];
			}
			else
			{
				if (ruleGameObjectList[i].gameObject.activeSelf)
				{
					ruleGameObjectList[i].gameObject.SetActive(false);
				}
			}
		}

		// The label is 1-based: rulePage 0 with 11 objects reads 1/11, and null entries still
		// count toward the total.
		pageText.text=(rulePage+1)+"/"+ruleGameObjectList.Count;
	}
}
