/*
 * Runs the shop that trades Diamond for Densho. On the first enable it clones a hidden template
 * into one button per product. Buy remembers the chosen product and opens a confirmation dialog,
 * and ConfirmButton completes the trade. With enough Diamond it adds Densho, subtracts the price,
 * saves PlayerPrefs, shows success and logs the spend. Otherwise it shows failure in the online
 * game scene, or opens the diamond purchase shop elsewhere.
 */
using System.Collections.Generic;
using UnityEngine;

public class DenshoShopManager : MonoBehaviour
{
    /// <summary>
    /// Parallel tables by product index: price in Diamond, Densho gained and bonus shown. For
    /// example, index 2 costs 50 and gives 12, labelled with 20; spriteList needs an entry for each
    /// index.
    /// </summary>
    public static int[] PriceArray = new int[] { 5, 40, 50, 125, 250, 425 };
    public static int[] GetArray = new int[] { 1, 9, 12, 32, 68, 120 };
    public static int[] BonusArray = new int[] { 0, 13, 20, 28, 36, 41 };

    string itemName = "電将";
    [SerializeField] DenshoShop purchaseShopButtonOriginal;
    [SerializeField] List<Sprite> spriteList;

    BillingProductId billingProductId;
    List<DenshoShop> purchaseShopButtonList;

    [SerializeField] GameObject success;
    [SerializeField] GameObject failure;
    [SerializeField] PurchaseShopManager purchaseShopManager;
    [SerializeField] GameObject confirmDialog;
    [SerializeField] OnlineGameController onlineGameController;

    private void OnEnable()
    {
        if (success != null)
        {
            success.SetActive(false);
        }
        // Buttons are built once, and later enables reuse them.
        if (purchaseShopButtonList == null || purchaseShopButtonList.Count == 0)
        {
            purchaseShopButtonList = new List<DenshoShop>();
            purchaseShopButtonOriginal.gameObject.SetActive(false);

            for (int i = 0; i < PriceArray.Length; i++)
            {
                DenshoShop Button = Instantiate(purchaseShopButtonOriginal);
                Button.transform.SetParent(purchaseShopButtonOriginal.transform.parent);
                Button.transform.localScale = purchaseShopButtonOriginal.transform.localScale;

                Button.transform.position = purchaseShopButtonOriginal.transform.position;

                Button.Initialize(i, spriteList[i], PriceArray[i], GetArray[i], BonusArray[i]);

                Button.gameObject.SetActive(true);
                purchaseShopButtonList.Add(Button);
            }
        }
    }

    public void Buy(BillingProductId bpId)
    {
        billingProductId = bpId;
        confirmDialog.gameObject.SetActive(true);
    }

    public void ConfirmButton()
    {
        // Having exactly the price is enough: with 40 Diamond, index 1 goes through and leaves 0.
        if (SaveData.Diamond >= PriceArray[(int)billingProductId])
        {
            int insertDensho = GetArray[(int)billingProductId];
            SaveData.Densho += insertDensho;
            int usedDiamond = PriceArray[(int)billingProductId];
            SaveData.Diamond -= usedDiamond;
            PlayerPrefs.Save();

            if (success != null)
            {
                success.SetActive(true);
            }
            if (confirmDialog != null)
            {
                confirmDialog.SetActive(false);
            }
            JALNEDOR.GameHistory.DiamondUseType diamondUseType = JALNEDOR.GameHistory.DiamondUseType.Densho;
            // The title index is the use type minus one, and the balance passed is the one after
            // the deduction.
            JALNEDOR.GameHistory.InsertDiamondUse(JALNEDOR.GameHistory.DiamondUseTitleArray[(int)diamondUseType - 1],
                (int)diamondUseType, PriceArray[(int)billingProductId], SaveData.Diamond, GetArray[(int)billingProductId], 0, 0,
                0, 0, 0, 0, string.Empty);
        }
        else
        {
            if (Application.loadedLevelName == ShogiSingleton.SceneName.OnlineGame.ToString())
            {
                if (failure != null)
                {
                    failure.SetActive(true);
                }
                return;
            }
            // The confirmation dialog stays open in this case.
            purchaseShopManager.gameObject.SetActive(true);
        }
    }

    public enum BillingProductId
    {
        densho_1 = 0,
        densho_2 = 1,
        densho_3 = 2,
        densho_4 = 3,
        densho_5 = 4,
        densho_6 = 5,
    }
}
