/*
 * Builds the confirmation shown when leaving the try-on room while wearing parts that are not paid
 * for yet. Initialize compares the worn outfit with ownership and shows each unowned part that
 * costs more than zero. It sums their prices, stores the parts in buyAvatarMasterList and returns
 * whether anything is due. Yes passes that list to AvatarTryManager.TryBuy, and No goes back to
 * the shop without buying.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AvatarTryLeaveManager : MonoBehaviour
{
	[SerializeField] private AvatarTryManager avatarTryManager = null;

	[SerializeField] private List<AvatarCatalogItem> avatarCatalogItemList = new List<AvatarCatalogItem>();
	private AvatarItem avatarItem = null;
	[SerializeField] private GameObject avatarParent = null;
	[SerializeField] private GameObject catalogParent = null;
	[SerializeField] private Text priceText = null;
	/// <summary>
	/// Replaced on every Initialize; holds only unowned, priced parts for TryLeaveYes.
	/// </summary>
	private List<AvatarMaster> buyAvatarMasterList = new List<AvatarMaster>();

	/// <summary>
	/// 購入金額確認
	/// </summary>
	public bool Initialize(AvatarItem ai, AvatarData ad)
	{
		int price = 0;

		//初期化ずみ
		if (avatarItem != null)
		{

		}else if (avatarItem == null)
		{
			AvatarItem prefab = Instantiate(ai);
			prefab.transform.parent = avatarParent.transform;
			prefab.transform.localScale = ai.transform.localScale * 1.2f;
			prefab.transform.localPosition = Vector3.zero;
			prefab.Initialize(ad, false, false);
			prefab.gameObject.SetActive(true);

			avatarItem = prefab;
		}

		avatarItem.Initialize(ad, false, false);

		// Nine category indices in fixed order; slot i of avatarCatalogItemList shows category i,
		// so the slot list must not exceed nine entries.
		List<int> avatarFullIndexList = new List<int>();
		avatarFullIndexList.Add(ad.GetAvatarFullIndex(AvatarCategory.Hair));
		avatarFullIndexList.Add(ad.GetAvatarFullIndex(AvatarCategory.Face));
		avatarFullIndexList.Add(ad.GetAvatarFullIndex(AvatarCategory.Head));
		avatarFullIndexList.Add(ad.GetAvatarFullIndex(AvatarCategory.Body));
		avatarFullIndexList.Add(ad.GetAvatarFullIndex(AvatarCategory.Accessory1));
		avatarFullIndexList.Add(ad.GetAvatarFullIndex(AvatarCategory.Accessory2));

		avatarFullIndexList.Add(ad.GetAvatarFullIndex(AvatarCategory.Decoration));
		avatarFullIndexList.Add(ad.GetAvatarFullIndex(AvatarCategory.Food));
		avatarFullIndexList.Add(ad.GetAvatarFullIndex(AvatarCategory.Cushion));

		// The catalog parent stays inactive while the slots are filled and is re-enabled after the
		// loop.
		catalogParent.gameObject.SetActive(false);

		buyAvatarMasterList = new List<AvatarMaster>();
		for (int i = 0; i < avatarCatalogItemList.Count; i++)
		{
			AvatarMaster am = null;
			// Linear scan by id in which the last match wins. Every worn index is expected to
			// match some master id, because am's fields are read below.
			for (int k = 0; k < AvatarManager.AvatarMasterList.Count; k++)
			{
				if (AvatarManager.AvatarMasterList[k].id == avatarFullIndexList[i])
				{
					am = AvatarManager.AvatarMasterList[k];
				}
			}

			avatarCatalogItemList[i].Initialize(am, ai, false, false, false, false);

			//価格0以下は非表示
			bool exceptionFlag = false;
			// Owned parts and parts priced 0 or less are hidden and not charged; an unowned part
			// priced 0, for example, stays hidden.
			if(SaveData.OnlineIconBuyLoad((int)am.category, am.categoryID) != 1)
			{
				exceptionFlag = ((am.price > 0));
			}

			//未購入+価格1以上
			if (exceptionFlag)
			{
				//未購入はデータ格納
				buyAvatarMasterList.Add(am);
				avatarCatalogItemList[i].gameObject.SetActive(true);
				price += am.price;
			}else{
				avatarCatalogItemList[i].gameObject.SetActive(false);
			}
		}

		catalogParent.gameObject.SetActive(false);
		catalogParent.gameObject.SetActive(true);

		if (Language.NowLanguage == Language.LANGUAGE.Chinese)
		{
			if (FontManager.Incetanse != null)
			{
				FontManager.Incetanse.ChinieseSet(ref priceText);
			}
		}

		string dia = Localization.GetText("409");
		priceText.text = price + dia;

		// Returns true only when the total is positive; TryLeaveCheck then shows this dialog
		// instead of going straight to the shop.
		if (price > 0)
		{
			return true;
		}

		return false;
	}

	public void TryLeaveYes()
	{
		avatarTryManager.TryBuy(buyAvatarMasterList);
	}

	public void TryLeaveNo()
	{
		avatarTryManager.ShopButton();
	}
}
