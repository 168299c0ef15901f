/*
 * Sells a way past an online play limit for diamonds. Start shows the purchase button only when
 * both the remaining daily count and the daily limit are positive, and shows the price.
 * MatchingStartButton opens the diamond shop if the player cannot afford it; otherwise it sets the
 * static flag, starts matchmaking and records the diamond use.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineLimitDialog : MonoBehaviour
{
    [SerializeField] private OnlineGameController onlineGameController;
    [SerializeField] private PurchaseShopManager purchaseShopManager;
    [SerializeField] private GameObject buttonParent;
    [SerializeField] Text priceText;

    /// <summary>
    /// Public and static, so it outlives this dialog. Each Start resets it to false, and only the
    /// paying branch of MatchingStartButton sets it true.
    /// </summary>
    public static bool OnlineLimitKobanUseFlg = false;

    private void Start()
    {
        OnlineLimitKobanUseFlg = false;
        // Either value at zero or below hides the button. For example, a limit of 5 with 0
        // remaining hides it.
        if (ServerSave.KobanUseOnlineDayRest <= 0 || ServerSave.KobanUseOnlineDayLimit <= 0)
        {
            buttonParent.gameObject.SetActive(false);
        }
        else
        {
            priceText.text = "×" + ServerSave.KobanUseOnlinePrice;
            buttonParent.gameObject.SetActive(true);
        }
    }

    public void MatchingStartButton()
    {
        // The comparison is strict, so a price equal to the held diamonds counts as affordable
        // (price 50 with 50 diamonds proceeds).
        if (ServerSave.KobanUseOnlinePrice > SaveData.Diamond)
        {
            //ダイヤ不足の場合、ダイヤ購入画面
            purchaseShopManager.gameObject.SetActive(true);
        }
        else
        {
            OnlineLimitKobanUseFlg = true;
            //制限解除で実行
            if (onlineGameController != null)
            {
                onlineGameController.NetworkRetryOnlineKobanUse();
            }
            else
            {
                NetworkManagerCustom.Instance.FindInternetMatch();
            }
            JALNEDOR.GameHistory.DiamondUseType diamondUseType = JALNEDOR.GameHistory.DiamondUseType.KobanOnline;
            // The title array is indexed by the enum value minus one, so an enum value of 1 reads
            // element 0.
            JALNEDOR.GameHistory.InsertDiamondUse(JALNEDOR.GameHistory.DiamondUseTitleArray[(int)diamondUseType - 1],
                (int)diamondUseType, ServerSave.KobanUseOnlinePrice, SaveData.Diamond, 0, 0, 0, 0, 0, 0, 0,string.Empty,null,null);
        }
    }
}
