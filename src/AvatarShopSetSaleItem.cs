/*
 * Shows one discounted avatar set as a card in the shop list and forwards its buy button to
 * AvatarShopManager. Initialize fills the part slots with owned flags and builds a preview with
 * every part applied. It shows the localized set name and the discounted price of the unowned
 * parts, and raises buyButtonGuard when nothing is left to buy. AvatarShopManager calls it when
 * the cards are created and again after each purchase, so the card follows current ownership.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AvatarShopSetSaleItem : MonoBehaviour
{
	[SerializeField] private AvatarShopManager avatarShopManager;

	[SerializeField] private List<AvatarCatalogItem> buyAvatarCatalogItemSetList = null;
	private AvatarItem buyAvatarItemSet = null;
	[SerializeField] private GameObject buyAvatarItemSetParent = null;
	[SerializeField] private Text buyAvatarNameSetText = null;
	[SerializeField] private Text buyAvatarPriceSetText = null;
	/// <summary>
	/// Set last passed to Initialize; BuyButton hands it to the manager's set dialog.
	/// </summary>
	private AvatarManager.AvatarShopSetMaster buyAvatarShopSetMaster;
	[SerializeField] private GameObject buyButtonGuard = null;
	[SerializeField] private Text offParcentText;

	public void Initialize(AvatarManager.AvatarShopSetMaster ssm, MyPageData mpd)
	{
		buyAvatarShopSetMaster = ssm;

		AvatarData ad = AvatarManager.AvatarLoad(string.Empty, ssm.sex);
		// Counts set parts the player does not own; zero means the whole set is owned.
		int spareCount = 0;
		bool body = true;
		bool food = true;

		// Indexes avatarMasterList by slot, so the list needs at least as many entries as the slot
		// list.
		for (int i = 0; i < buyAvatarCatalogItemSetList.Count; i++)
		{
			AvatarMaster am = ssm.avatarMasterList[i];

			//データが無い場合は非表示
			if (am == null)
			{
				buyAvatarCatalogItemSetList[i].gameObject.SetActive(false);
			} else
			{
				bool bought = (SaveData.OnlineIconBuyLoad((int)am.category, am.categoryID) == 1);
				buyAvatarCatalogItemSetList[i].Initialize(am, mpd.avatarItem, true, false, true, bought);
				buyAvatarCatalogItemSetList[i].gameObject.SetActive(true);

				ad.SetAvatarCategoryID(am.category, am.categoryID);

				if (!bought)
				{
					spareCount++;
				}

				if (am.category == AvatarCategory.Decoration)
				{
					body = false;
				}
				if (am.category == AvatarCategory.Food)
				{
					food = false;
				}
			}
		}

		// The preview is created once per card at 1.05 times the prefab's scale and reused on
		// every refresh.
		if (buyAvatarItemSet == null)
		{
			AvatarItem prefab = Instantiate(mpd.avatarItem);
			prefab.transform.parent = buyAvatarItemSetParent.transform;
			prefab.transform.localScale = mpd.avatarItem.transform.localScale * 1.05f;
			prefab.transform.localPosition = Vector3.zero;
			prefab.gameObject.SetActive(true);
			buyAvatarItemSet = prefab;
		}

		buyAvatarItemSet.Initialize(ad, body, food);

		buyAvatarNameSetText.text = ssm.setName;
		if (Language.NowLanguage == Language.LANGUAGE.English)
		{
			buyAvatarNameSetText.text = ssm.setNameEN;
		} else if (Language.NowLanguage == Language.LANGUAGE.Chinese)
		{
			buyAvatarNameSetText.text = ssm.setNameCN;
		}

		int sumPrice = 0;
		for (int i = 0; i < ssm.avatarMasterList.Count; i++)
		{
			//データが無い場合はスキップ
			if (ssm.avatarMasterList[i] == null)
			{
				continue;
			}

			bool bought = (SaveData.OnlineIconBuyLoad((int)ssm.avatarMasterList[i].category, ssm.avatarMasterList[i].categoryID) == 1);

			//未所持のみ加算
			if (!bought)
			{
				sumPrice += ssm.avatarMasterList[i].price;
			}
		}

		// Same truncating discount as the shop dialog: 300 at 10 percent gives 270.
		sumPrice = (int)(sumPrice - (sumPrice * ((float)ssm.offParcent / 100.0f)));

		if (Language.NowLanguage == Language.LANGUAGE.Chinese)
		{
			if (FontManager.Incetanse != null)
			{
				FontManager.Incetanse.ChinieseSet(ref buyAvatarPriceSetText);
			}
		}

		string dia = Localization.GetText("409");
		buyAvatarPriceSetText.text = sumPrice + dia;

		if (ssm.offParcent > 0)
		{
			offParcentText.text = ssm.offParcent +"%OFF";
		}
		else
		{
			offParcentText.text = string.Empty;
		}

		// With every part owned, the guard object is activated; otherwise it is hidden.
		if (spareCount == 0)
		{
			buyButtonGuard.gameObject.SetActive(true);
		} else
		{
			buyButtonGuard.gameObject.SetActive(false);
		}

		// Activates the card itself, since the manager deactivates the template before cloning it.
		gameObject.SetActive(true);
	}

	public void BuyButton()
	{
		avatarShopManager.AvatarBuySetDialogOpen(buyAvatarShopSetMaster);
	}
}
