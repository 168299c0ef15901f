/*
 * One product button in the Densho shop. Initialize fills its picture, price, amount and bonus
 * label, hiding the bonus when it is 0. PurchaseButton hands the product id to the manager's Buy.
 */
using UnityEngine;
using UnityEngine.UI;

public class DenshoShop : MonoBehaviour
{
    [SerializeField] DenshoShopManager purchaseShopManager;

    [SerializeField] DenshoShopManager.BillingProductId billingProductId;

    private int priceNum;
    private int getNum;
    private int bonusNum;
    [SerializeField] Image image;
    [SerializeField] Text priceNumText;
    [SerializeField] Text getNumText;
    [SerializeField] Text bonusNumText;

    public void Initialize(int index, Sprite sprite, int priceNum, int getNum, int bonusNum)
    {
        // index maps straight onto BillingProductId, whose values 0 to 5 match positions in the
        // manager's price tables.
        billingProductId = (DenshoShopManager.BillingProductId)index;
        image.sprite = sprite;

        this.priceNum = priceNum;
        this.getNum = getNum;
        this.bonusNum = bonusNum;

        priceNumText.text = string.Empty + this.priceNum.ToString();
        getNumText.text = "x" + this.getNum.ToString();
        // Japanese shows the bonus as "+N%", while other languages show the number followed by a
        // space.
        if (Language.NowLanguage == Language.LANGUAGE.Japanese)
        {
            bonusNumText.text = "+" + this.bonusNum.ToString() + "%";
        }
        else
        {
            bonusNumText.text = string.Empty + this.bonusNum.ToString() + " ";
        }
        if (bonusNum == 0)
        {
            bonusNumText.transform.gameObject.SetActive(false);
        }
        else
        {
            bonusNumText.transform.gameObject.SetActive(true);
        }
    }

    public void PurchaseButton()
    {
        purchaseShopManager.Buy(billingProductId);
    }
}
