/*
 * Runs the avatar shop screen on top of AvatarManager, selling single parts and discounted sets
 * for diamonds. Start sets the shop flag before the base setup, then builds one
 * AvatarShopSetSaleItem card per set master. Opening a buy dialog stores the chosen AvatarMaster
 * or set in a field. OneBuyButton, SetBuyButton and then BuyChangeButton all read that stored
 * choice, so a dialog must be opened before its buttons are used. A purchase records ownership in
 * SaveData, deducts diamonds, calls PlayerPrefs.Save and refreshes the catalog and set cards. It
 * then offers to put the bought parts on the saved online icon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AvatarShopManager : AvatarManager
{
	[Header("----- AvatarShopManager -----")]
	[SerializeField] private GameObject avatarBuyOneDialog = null;
	[SerializeField] private GameObject avatarBuySetDialog = null;

	[SerializeField] private AvatarCatalogItem buyAvatarCatalogItemOne = null;
	[SerializeField] private List<AvatarCatalogItem> buyAvatarCatalogItemSetList = null;
	/// <summary>
	/// Preview avatars for the two dialogs; each is created on the first open of its dialog and
	/// reused afterwards.
	/// </summary>
	private AvatarItem buyAvatarItemOne = null;
	private AvatarItem buyAvatarItemSet = null;
	[SerializeField] private GameObject buyAvatarItemOneParent = null;
	[SerializeField] private GameObject buyAvatarItemSetParent = null;
	[SerializeField] private Text buyAvatarNameOneText = null;
	[SerializeField] private Text buyAvatarNameSetText = null;
	[SerializeField] private Text buyAvatarPriceOneText = null;
	[SerializeField] private Text buyAvatarPriceSetText = null;
	/// <summary>
	/// Item chosen in the last single-item dialog; read by OneBuyButton, and by BuyChangeButton
	/// when buyType is 0.
	/// </summary>
	private AvatarMaster buyAvatarMasterOne;
	/// <summary>
	/// Set chosen in the last set dialog; read by SetBuyButton, and by BuyChangeButton when buyType
	/// is 1.
	/// </summary>
	private AvatarShopSetMaster buyAvatarShopSetMaster;

	[SerializeField] private AvatarShopSetSaleItem avatarShopSetSaleItemOriginal;
	[SerializeField] private GameObject avatarShopSetSaleItemGenerateParent = null;
	[SerializeField] private PageController pageController = null;
	//通信購入ショップ
	[SerializeField] private PurchaseShopManager purchaseShopManager = null;

	/// <summary>
	/// Both lists are filled in the same loop of AvatarShopSetSaleItemGenerate, so index i in each
	/// matches index i of AvatarShopSetMasterList.
	/// </summary>
	private List<GameObject> avatarShopSetSaleItemGameObjectList = new List<GameObject>();
	private List<AvatarShopSetSaleItem> avatarShopSetSaleItemList = new List<AvatarShopSetSaleItem>();
	[SerializeField] private Text offParcentText;
	/// <summary>
	/// Written by each buy method just before buyChangeDialog opens, so BuyChangeButton knows which
	/// stored choice to apply.
	/// </summary>
	private int buyType = 0;//0 = one, 1 = set

	[SerializeField] private GameObject buyChangeDialog;

	protected override void Start()
	{
		// isShop is assigned before base.Start runs, so any use of it there already sees true.
		isShop = true;

		base.Start();

		// Runs after base.Start; the generator reads AvatarShopSetMasterList and myPageDataPrefab.
		AvatarShopSetSaleItemGenerate();
	}

	public void AvatarBuyOneDialogOpen(AvatarMaster am)
	{
		buyAvatarMasterOne = am;

		// The preview starts from the saved icon for the part's sex: 1 uses the male key, 2 the
		// female key, and any other value the general key.
		string key = SaveData.OnlineIcon;
		if(am.sex == 1)
		{
			key = SaveData.OnlineIconMale;
		}else if(am.sex == 2)
		{
			key = SaveData.OnlineIconFemale;
		}

		AvatarData ad = AvatarLoad(key, am.sex);

		// The shop part is put on top of the loaded outfit so the preview shows it worn.
		ad.SetAvatarCategoryID(am.category, am.categoryID);

		// Created only once, parented under its slot at 1.2 times the prefab's scale; later opens
		// only re-initialize it with new data.
		if(buyAvatarItemOne == null)
		{
			AvatarItem prefab = Instantiate(myPageDataPrefab.avatarItem);
			prefab.transform.parent = buyAvatarItemOneParent.transform;
			prefab.transform.localScale = myPageDataPrefab.avatarItem.transform.localScale * 1.2f;
			prefab.transform.localPosition = Vector3.zero;
			prefab.gameObject.SetActive(true);
			buyAvatarItemOne = prefab;
		}

		buyAvatarItemOne.Initialize(ad, false, false);

		buyAvatarCatalogItemOne.Initialize(am, buyAvatarItemOne, true, false, true, false);

		// The Japanese name is the default. English or Chinese replaces it when that language is
		// active, and Chinese also switches the price text's font when a FontManager instance
		// exists.
		buyAvatarNameOneText.text = am.name;
		if(Language.NowLanguage == Language.LANGUAGE.English)
		{
			buyAvatarNameOneText.text = am.nameEN;

		}else if(Language.NowLanguage == Language.LANGUAGE.Chinese)
		{
			buyAvatarNameOneText.text = am.nameCN;
			if (FontManager.Incetanse != null)
			{
				FontManager.Incetanse.ChinieseSet(ref buyAvatarPriceOneText);
			}
		}

		string dia = Localization.GetText("409");
		buyAvatarPriceOneText.text = am.price + dia;

		avatarBuyOneDialog.SetActive(true);
	}

	public void AvatarBuySetDialogOpen(AvatarShopSetMaster ssm)
	{
		buyAvatarShopSetMaster = ssm;

		// Unlike the single-item dialog, no saved icon key is used; only the set's sex is passed.
		AvatarData ad = AvatarLoad(string.Empty, ssm.sex);
		bool body = true;
		bool food = true;

		// Walks the fixed catalog slots and reads avatarMasterList by the same index, so the list
		// needs at least as many entries as there are slots. Each present part is shown with its
		// owned flag and applied to the preview.
		for (int i = 0; i < buyAvatarCatalogItemSetList.Count; i++)
		{
			AvatarMaster am = ssm.avatarMasterList[i];

			//データが無い場合は非表示
			if (am == null)
			{
				buyAvatarCatalogItemSetList[i].gameObject.SetActive(false);
			}
			else
			{
				bool bought = (SaveData.OnlineIconBuyLoad((int)am.category, am.categoryID) == 1);
				buyAvatarCatalogItemSetList[i].Initialize(am, myPageDataPrefab.avatarItem, true, false, true, bought);
				buyAvatarCatalogItemSetList[i].gameObject.SetActive(true);

				ad.SetAvatarCategoryID(am.category, am.categoryID);

				// A Decoration or a Food part in the set clears the matching flag passed to the
				// preview's Initialize.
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
		//UIの更新タイミング不具合
		buyAvatarCatalogItemSetList[0].transform.parent.gameObject.SetActive(false);
		buyAvatarCatalogItemSetList[0].transform.parent.gameObject.SetActive(true);

		if (buyAvatarItemSet == null)
		{
			AvatarItem prefab = Instantiate(myPageDataPrefab.avatarItem);
			prefab.transform.parent = buyAvatarItemSetParent.transform;
			prefab.transform.localScale = myPageDataPrefab.avatarItem.transform.localScale * 1.2f;
			prefab.transform.localPosition = Vector3.zero;
			prefab.gameObject.SetActive(true);
			buyAvatarItemSet = prefab;
		}

		buyAvatarItemSet.Initialize(ad, body, food);

		buyAvatarNameSetText.text = ssm.setName;
		if(Language.NowLanguage == Language.LANGUAGE.English)
		{
			buyAvatarNameSetText.text = ssm.setNameEN;

		}else if(Language.NowLanguage == Language.LANGUAGE.Chinese)
		{
			buyAvatarNameSetText.text = ssm.setNameCN;
		}

		// The set price counts only parts the player does not own yet, so a partly owned set costs
		// less. SetBuyButton and AvatarShopSetSaleItem.Initialize repeat the same rule and must
		// stay in step with it.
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

		// The discount is taken off the sum and the int cast truncates toward zero: 250 at 15
		// percent gives 250 - 37.5 = 212.5, shown as 212.
		sumPrice = (int)(sumPrice -(sumPrice * ((float)ssm.offParcent / 100.0f)));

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
			offParcentText.text = ssm.offParcent + "%OFF";
		} else {
			offParcentText.text = string.Empty;
		}

		avatarBuySetDialog.SetActive(true);
	}

	public void OneBuyButton()
	{
		// When diamonds fall short, the purchase shop opens and nothing is recorded or deducted;
		// the buy dialog stays open.
		if(SaveData.Diamond < buyAvatarMasterOne.price)
		{
			purchaseShopManager.gameObject.SetActive(true);
			return;
		}

		// Ownership and the new balance are both set before the single PlayerPrefs.Save that
		// follows.
		SaveData.OnlineIconBuyRecord((int)buyAvatarMasterOne.category, buyAvatarMasterOne.categoryID, 1);

		SaveData.Diamond -= buyAvatarMasterOne.price;
		PlayerPrefs.Save();

		avatarBuyOneDialog.gameObject.SetActive(false);

		// Refreshing the set cards re-runs their pricing, so any set containing this part drops
		// its price and may raise its buy guard.
		AvatarCatalogRefresh();
		AvatarShopSetSaleItemRefresh();

		//購入変更ダイアログ表示
		buyType = 0;
		buyChangeDialog.gameObject.SetActive(true);

		//購入履歴
		if(!GameController.DebugMode)
		{
			int buyModeType = (int)AvatarBuyHistoryRecord.BUY_MODE.One;
			// The pre-purchase balance is rebuilt by adding the price back to the already reduced
			// Diamond value.
			JALNEDOR.GameHistory.InsertAvatarBuy(SaveData.GenerateId, buyModeType, buyAvatarMasterOne.id, buyAvatarMasterOne.name,
				string.Empty, buyAvatarMasterOne.price, SaveData.Diamond + buyAvatarMasterOne.price, 0, string.Empty, null, null);
		}
	}

	/// <summary>
	/// Recomputes the set price from current ownership instead of reusing the dialog's text, using
	/// the same unowned-only sum and truncating discount.
	/// </summary>
	public void SetBuyButton()
	{
		//購入金額確認
		int sumPrice = 0;
		for (int i = 0; i < buyAvatarShopSetMaster.avatarMasterList.Count; i++)
		{
			//データが無い場合はスキップ
			if (buyAvatarShopSetMaster.avatarMasterList[i] == null)
			{
				continue;
			}

			bool bought = (SaveData.OnlineIconBuyLoad((int)buyAvatarShopSetMaster.avatarMasterList[i].category, buyAvatarShopSetMaster.avatarMasterList[i].categoryID) == 1);

			//未所持のみ加算
			if (!bought)
			{
				sumPrice += buyAvatarShopSetMaster.avatarMasterList[i].price;
			}
		}

		sumPrice = (int)(sumPrice - (sumPrice * ((float)buyAvatarShopSetMaster.offParcent / 100.0f)));

		if (SaveData.Diamond < sumPrice)
		{
			purchaseShopManager.gameObject.SetActive(true);
			return;
		}

		//購入
		string buyItem = string.Empty;
		// Owned parts are not recorded again, but every non-null part's id still goes into
		// buyItem, joined like "12_34_" with a trailing underscore.
		for (int i = 0; i < buyAvatarShopSetMaster.avatarMasterList.Count; i++)
		{
			//データが無い場合はスキップ
			if (buyAvatarShopSetMaster.avatarMasterList[i] == null)
			{
				continue;
			}

			//未所持のみ購入記録
			bool bought = (SaveData.OnlineIconBuyLoad((int)buyAvatarShopSetMaster.avatarMasterList[i].category, buyAvatarShopSetMaster.avatarMasterList[i].categoryID) == 1);
			if (!bought)
			{
				SaveData.OnlineIconBuyRecord((int)buyAvatarShopSetMaster.avatarMasterList[i].category, buyAvatarShopSetMaster.avatarMasterList[i].categoryID, 1);
			}

			buyItem += buyAvatarShopSetMaster.avatarMasterList[i].id + "_";
		}

		SaveData.Diamond -= sumPrice;
		PlayerPrefs.Save();

		AvatarCatalogRefresh();

		avatarBuySetDialog.gameObject.SetActive(false);

		AvatarCatalogRefresh();
		AvatarShopSetSaleItemRefresh();

		//購入変更ダイアログ表示
		buyType = 1;
		// buyType 1 makes BuyChangeButton apply every part of buyAvatarShopSetMaster.
		buyChangeDialog.gameObject.SetActive(true);

		//購入履歴
		if (!GameController.DebugMode)
		{
			int buyModeType = (int)AvatarBuyHistoryRecord.BUY_MODE.Set;
			// History logs the set id, its Japanese setName, the id list, the discounted sum paid
			// and the pre-purchase balance.
			JALNEDOR.GameHistory.InsertAvatarBuy(SaveData.GenerateId, buyModeType, buyAvatarShopSetMaster.id, buyAvatarShopSetMaster.setName,
				buyItem, sumPrice, SaveData.Diamond + sumPrice, 0, string.Empty, null, null);
		}
	}

	/// <summary>
	/// Hides the template, then clones it once per set master under the sale parent at half the
	/// template's scale. Cards are appended and never cleared, so each call adds a full row.
	/// </summary>
	public void AvatarShopSetSaleItemGenerate()
	{
		avatarShopSetSaleItemOriginal.gameObject.SetActive(false);

		for (int i = 0; i < AvatarShopSetMasterList.Count; i++)
		{
			AvatarShopSetSaleItem prefab = Instantiate(avatarShopSetSaleItemOriginal);
			prefab.transform.parent = avatarShopSetSaleItemGenerateParent.transform;
			prefab.transform.localScale = avatarShopSetSaleItemOriginal.transform.localScale * 0.5f;
			prefab.transform.localPosition = Vector3.zero;
			prefab.Initialize(AvatarShopSetMasterList[i], myPageDataPrefab);
			prefab.gameObject.SetActive(true);

			avatarShopSetSaleItemList.Add(prefab);

			avatarShopSetSaleItemGameObjectList.Add(prefab.gameObject);
		}

		// The pager receives the cards in AvatarShopSetMasterList order.
		pageController.SetGameObject(avatarShopSetSaleItemGameObjectList.ToArray());
	}

	/// <summary>
	/// Re-initializes cards by index against AvatarShopSetMasterList, relying on the one-to-one
	/// order built by AvatarShopSetSaleItemGenerate.
	/// </summary>
	void AvatarShopSetSaleItemRefresh()
	{
		for (int i = 0; i < avatarShopSetSaleItemList.Count; i++)
		{
			avatarShopSetSaleItemList[i].Initialize(AvatarShopSetMasterList[i], myPageDataPrefab);
		}
	}

	/// <summary>
	/// Applies the last purchase to the saved online icon. It loads the current icon, and if the
	/// bought item or set has sex 1 or 2, it switches the saved sex type and reloads for that sex.
	/// It then puts each bought part on and saves.
	/// </summary>
	public void BuyChangeButton()
	{
		AvatarData ad;
		if (buyType == 0)
		{
			ad = AvatarLoad(SaveData.OnlineIcon, SaveData.OnlineIconSexType);

			if (buyAvatarMasterOne.sex == 1)
			{
				SaveData.OnlineIconSexType = 1;
				ad = AvatarLoad(SaveData.OnlineIcon, SaveData.OnlineIconSexType);
			} else if (buyAvatarMasterOne.sex == 2)
			{
				SaveData.OnlineIconSexType = 2;
				ad = AvatarLoad(SaveData.OnlineIcon, SaveData.OnlineIconSexType);
			}

			AvatarMaster am = this.buyAvatarMasterOne;
			if (am != null)
			{
				ad.SetAvatarCategoryID(am.category, am.categoryID);
			}
		}
		else
		{
			ad = AvatarLoad(SaveData.OnlineIcon, SaveData.OnlineIconSexType);

			if (buyAvatarShopSetMaster.sex == 1)
			{
				SaveData.OnlineIconSexType = 1;
				ad = AvatarLoad(SaveData.OnlineIcon, SaveData.OnlineIconSexType);
			} else if (buyAvatarShopSetMaster.sex == 2)
			{
				SaveData.OnlineIconSexType = 2;
				ad = AvatarLoad(SaveData.OnlineIcon, SaveData.OnlineIconSexType);
			}

			for (int i = 0; i < buyAvatarShopSetMaster.avatarMasterList.Count; i++)
			{
				AvatarMaster am = buyAvatarShopSetMaster.avatarMasterList[i];
				if (am == null)
				{
					continue;
				}

				ad.SetAvatarCategoryID(am.category, am.categoryID);
			}
		}

		if (ad != null)
		{
			AvatarDataSave(ad);
		}

		buyChangeDialog.gameObject.SetActive(false);
	}

	/// <summary>
	/// Leaves the shop for the try-on scene.
	/// </summary>
	public void TrySceneButton()
	{
		SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.AvatarTry.ToString());
	}
}
