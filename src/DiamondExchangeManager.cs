/*
 * Spends diamonds (SaveData.Diamond) on the one paid feature picked by exchangeType: showing a
 * stage answer, raising the kifu limit, or showing a hint. DiamondExchange first checks the
 * balance and opens the purchase shop if it is too low. Otherwise it runs the feature, deducts the
 * price, swaps this dialog for the result dialog and logs the spend through
 * GameHistory.InsertDiamondUse. Price is a static array indexed by the enum and shared by every
 * instance, and Start overwrites its Hint entry from SaveData.PriceHint.
 */
using UnityEngine;
using UnityEngine.UI;
using JALNEDOR;

/// <summary>
/// 有料機能説明.
/// </summary>
public class DiamondExchangeManager : MonoBehaviour
{

    /// <summary>
    /// Indexed by (int)ExchangeType, so the order must stay StageAnswer, KifuExtension, Hint; a new
    /// enum member needs a new entry here.
    /// </summary>
    public static int[] Price = new int[] {
        5
        ,25
        ,5
    };


    public ExchangeType exchangeType;

    /// <summary>
    /// 自身を非表示にするために使う
    /// </summary>
    [SerializeField]
    GameObject dialog;

    [SerializeField]
    PurchaseShopManager purchaseShopManager;

    [SerializeField]
    GameObject resultDialog;

    [SerializeField]
    GameControllerBase gameControllerBase;

    //棋譜の上限を延ばす
    [SerializeField]
    KifuLocalUserDataManager kifuLocalUserDataManager;

    //3手詰の回答付きの表示
    [SerializeField]
    GameMoveController gameMoveController;

    [SerializeField]
    Text priceText;

    void Start()
    {
        // This writes into the shared static array, so it must run before the label below is built
        // and before DiamondExchange reads the hint price.
        Price[(int)ExchangeType.Hint] = SaveData.PriceHint;

        if (priceText != null)
        {
            priceText.text = "x" + Price[(int)exchangeType];
        }
    }

    public enum ExchangeType
    {
        StageAnswer,
        KifuExtension,
        Hint,
    }

    public void DiamondExchange()
    {        
        // A price equal to the balance is allowed; only a strictly larger price opens the shop,
        // and nothing is charged.
        if (Price[(int)exchangeType] > SaveData.Diamond)
        {
            //買うためのダイアログ
            purchaseShopManager.gameObject.SetActive(true);

            return;
        }

        // Hint is only a starting value, since each case sets its own type. The log call below
        // reads its title at this value minus one.
        GameHistory.DiamondUseType diamondUseType = GameHistory.DiamondUseType.Hint;

        int cpuLevel = 0;
        int turn = 0;
        int point = 0;
        int diffcult = 0;
        int stageNumber = 0;
        int count = 0;
        int max = 0;

        switch (exchangeType)
        {

            #region ゲーム変数設定
            case ExchangeType.StageAnswer:
                //回答を見る

                gameControllerBase.AnswerShowStart();
                gameControllerBase.answerUseFlg = true;

                diamondUseType = GameHistory.DiamondUseType.TsumiAnswer;

                diffcult = (int)StageSelectManager.NowDifficulty;
                stageNumber = TumeshogiGameController.StageNumber;

                break;
            case ExchangeType.KifuExtension:
                //棋譜を伸ばす

                if(SaveData.KifuExtention >= 90)
                {
                    // At 90 or more the method returns before any diamonds are taken; for example
                    // 80 becomes 90, and the next attempt stops here without charging.
                    return;
                }

                SaveData.KifuExtention += 10;

                if (kifuLocalUserDataManager != null)
                {
                    kifuLocalUserDataManager.KifuTextRefresh();
                }

                diamondUseType = GameHistory.DiamondUseType.KifuExtend;
                
                //棋譜現在数
                count = SaveData.UserKifuCount;
                //棋譜最大数
                max = SaveData.UserKifuMax;

                break;
            case ExchangeType.Hint:
                //ヒントを出す

                int nowSengo = gameMoveController != null ? gameMoveController.gameProgram.gameSengo : 0;

                // Any of these cases returns without charging: no controller, no hint AI for the
                // side to move, that AI still thinking, or the side to move not a human player.
                // Without a controller, nowSengo is 0 so the null check can run.
                if (gameMoveController == null
                    || gameMoveController.hintAI[nowSengo] == null
                    || gameMoveController.hintAI[nowSengo].IsThinking()
                    || gameMoveController.playerTypes[nowSengo] != PlayerType.Player)
                {
                    Debug.Log("思考中");
                    return;
                }

                if (gameMoveController != null)
                {
                    gameMoveController.OnShowHint();
                }

                diamondUseType = GameHistory.DiamondUseType.Hint;

                cpuLevel = TaikyokuSetUpManager.cpuLevel;
                turn = gameMoveController.gameTurn;

                break;
                #endregion

        }

        // This is reached only after the chosen feature has run, so every early return above
        // leaves the balance untouched; the log receives the balance after this deduction.
        SaveData.Diamond -= Price[(int)exchangeType];

        dialog.gameObject.SetActive(false);

        if (resultDialog != null)
        {
            resultDialog.gameObject.SetActive(true);
        }

        //ダイヤモンドの判別
        GameHistory.InsertDiamondUse(GameHistory.DiamondUseTitleArray[(int)diamondUseType -1], (int)diamondUseType
            , Price[(int)exchangeType]
            , SaveData.Diamond
            , cpuLevel
            , turn
            , diffcult
            , stageNumber
            , count
            , max
            , point
            , string.Empty);
    }
        

}
