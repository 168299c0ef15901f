/*
 * Runs the diamond shop: it fills each option button from static price tables, starts a store
 * purchase through ProductBuyer, and on success adds diamonds and reports the sale to analytics.
 * Only one purchase may be pending at a time. _productBuyer holds it until a success or failure
 * callback clears it, and both callbacks hide the loading overlay.
 */
using System.Collections.Generic;
using UnityEngine;
using JALNEDOR;
using CF.Purchase4;
using CF.Purchase4.Android.Consumable;
using IgaworksUnityAOS;

public class PurchaseShopManager : MonoBehaviour
{
    [SerializeField]
    List<PurchaseShop> purchaseShopButtonList = default;
    /// <summary>
    /// Enum order is the index into PriceArray, GetArray and BonusArray, and the name string is
    /// passed as the product id. Example: shogi_diamond_3 is index 2, priced 1120 for 50 diamonds
    /// with a bonus of 7.
    /// </summary>
    public enum BillingProductId
    {
        shogi_diamond_1,
        shogi_diamond_2,
        shogi_diamond_3,
        shogi_diamond_4,
        shogi_diamond_5,
        shogi_diamond_6,
    }
    [SerializeField]
    private GameObject success = default;
    [SerializeField]
    private GameObject failure = default;
    private BillingProductId billingProductId = default;
    private bool loadingFlg = false;
    private float loadingTimer = 0f;
    private const float loadingTimeLimit = 10f;
    public static int[] PriceArray = new int[] { 240, 580, 1120, 2100, 3000, 4800 };
    public static int[] GetArray = new int[] { 10, 25, 50, 100, 150, 250 };
    public static int[] BonusArray = new int[] { 0, 3, 7, 14, 20, 25 };
    ProductBuyer _productBuyer = null;
    // Use this for initialization
    void Start()
    {
        Initialize();
    }
    private void Update()
    {
        if (loadingFlg)
        {
            // Unscaled time keeps the countdown running when Time.timeScale is 0; on expiry, both
            // the overlay and this shop panel are hidden.
            loadingTimer -= Time.unscaledDeltaTime;
            if (loadingTimer < 0)
            {
                loadingFlg = false;
                MainManager.Instance.loadingObject.gameObject.SetActive(false);
                gameObject.SetActive(false);

            }
        }
    }
    private void OnEnable()
    {
        // Results from an earlier purchase are hidden each time the panel is shown.
        if (success != null)
        {
            success.SetActive(false);
        }
        if (failure != null)
        {
            failure.SetActive(false);
        }
    }
    void Initialize()
    {
        // Button i gets table entry i, so the list must follow enum order and hold no more than
        // six buttons.
        for (int i = 0; i < purchaseShopButtonList.Count; i++)
        {
            purchaseShopButtonList[i].Initialize(PriceArray[i], GetArray[i], BonusArray[i]);
        }
    }
    void GetItem()
    {

        int hm = 0;

        // Only the GetArray count is added; BonusArray is displayed but not added here. The save
        // is flushed at once.
        hm = GetArray[(int)billingProductId];
        SaveData.Diamond += hm;
        PlayerPrefs.Save();

    }

    //課金
    public void Purchase(BillingProductId bpID)
    {
        // A second tap while a purchase is pending is reported as a failure instead of starting
        // another purchase.
        if (_productBuyer == null)
        {
            MainManager.Instance.loadingObject.gameObject.SetActive(true);
            billingProductId = bpID;

            _productBuyer = new ProductBuyer(SaveData.GenerateId, bpID.ToString(),ProductBuyerSuccess, ProductBuyerFailed);
        }
        else
        {
            ProductBuyerFailed(null);
        }
    }

    public void ProductBuyerSuccess(IPurchase purchase)
    {
        _productBuyer = null;
        MainManager.Instance.loadingObject.gameObject.SetActive(false);
        loadingFlg = false;
        if (success != null)
        {
            success.SetActive(true);
        }
        // Diamonds are granted before the analytics calls, so an error raised in those calls comes
        // after the grant.
        GetItem();

        Debug.Log("課金成功");
        //----------------------
        //  課金成功後の処理は　ここに
        //----------------------
        ProductBuyer _ab = purchase as ProductBuyer;
        UnityEngine.Purchasing.Product product = _ab.GetProduct(billingProductId.ToString());
        string currency = product.metadata.isoCurrencyCode;
        string transactionID = product.transactionID;
        //アナリティクス トランザクション
        JALNEDOR.GoogleAnalytics.LogPurchase((int)billingProductId,billingProductId.ToString(), billingProductId.ToString(), billingProductId.ToString(), product.metadata.localizedPrice.ToString(), "1", transactionID, currency);
        //課金イベント　アプリ内通貨増加（ゴールド課金）
        JALNEDOR.AppsFlyerManager.Purchase(product.metadata.isoCurrencyCode, product.metadata.localizedPrice.ToString());
        //気休めのネットワークエラーガード
        try
        {
            //課金送信
            
            IgaworksUnityPluginAOS.Adbrix.purchase(transactionID, billingProductId.ToString(), billingProductId.ToString(), PriceArray[(int)billingProductId], 1, IgaworksUnityPluginAOS.Adbrix.Currency.JP_JPY, "gold");
        }
        catch
        {

        }
        
    }
    
    public void ProductBuyerFailed(IPurchase purchase)
    {
        _productBuyer = null;
        MainManager.Instance.loadingObject.gameObject.SetActive(false);
        loadingFlg = false;
        if (failure != null)
        {
            failure.SetActive(true);
        }
        Debug.Log("課金失敗");
    }
    
}
