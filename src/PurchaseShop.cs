/*
 * Shows one purchase option's price, diamond count and bonus percentage, and forwards a tap with
 * its configured product id to PurchaseShopManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseShop : MonoBehaviour
{
    [SerializeField]
    PurchaseShopManager purchaseShopManager = default;
    [SerializeField]
    PurchaseShopManager.BillingProductId billingProductId = default;
    int priceNum = 0;
    int getNum = 0;
    int bonusNum = 0;
    [SerializeField]
    Text priceNumText = default;
    [SerializeField]
    Text getNumText = default;
    [SerializeField]
    Text bonusNumText = default;

    public void Initialize(int priceNum,int getNum,int bonusNum)
    {
        this.priceNum = priceNum;
        this.getNum = getNum;
        this.bonusNum = bonusNum;
        priceNumText.text = "￥" + this.priceNum.ToString();
        getNumText.text = "x" + this.getNum.ToString();
        bonusNumText.text = "+" + this.bonusNum.ToString() + "%";
        // A zero bonus blanks the label. Example: Initialize(580, 25, 3) shows ￥580, x25 and +3%.
        if(bonusNum == 0)
        {
            bonusNumText.text = string.Empty;
        }
    }

    public void PurchaseButton()
    {
        purchaseShopManager.Purchase(billingProductId);
    }
}
