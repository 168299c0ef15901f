/*
 * Runs the try-on room on top of AvatarManager and charges for tried-on parts when the player
 * leaves. TryLeaveCheck asks AvatarTryLeaveManager whether any worn part is unpaid, then either
 * shows its dialog or goes to the shop. TryBuy, called from that dialog, charges the undiscounted
 * total of the unowned parts. It records ownership, logs history and saves the worn outfit, or
 * opens the purchase shop when diamonds are short.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AvatarTryManager : AvatarManager
{
	[Header("----- AvatarTryManager -----")]
	[SerializeField] private AvatarTryLeaveManager avatarTryLeaveManager;

    [SerializeField]
    private PurchaseShopManager purchaseShopManager = null;

    [SerializeField] private GameObject buyResultDialog;

	protected override void Start()
	{
		isTry = true;

		base.Start();
	}

	public void TryLeaveCheck()
	{
		bool check = avatarTryLeaveManager.Initialize(myPageDataPrefab.avatarItem, nowAvatarData);

		if (check)
		{
			avatarTryLeaveManager.gameObject.SetActive(true);
		} else {
			ShopButton();
		}
	}

	/// <summary>
	/// Ownership is checked again here, so parts bought since the dialog was built are not charged
	/// twice.
	/// </summary>
	public void TryBuy(List<AvatarMaster> buyAvatarMasterList)
	{
		//購入金額確認
		int sumPrice = 0;
		for (int i = 0; i < buyAvatarMasterList.Count; i++)
		{
			//データが無い場合はスキップ
			if (buyAvatarMasterList[i] == null)
			{
				continue;
			}

			bool bought = (SaveData.OnlineIconBuyLoad((int)buyAvatarMasterList[i].category, buyAvatarMasterList[i].categoryID) == 1);

			//未所持のみ加算
			if (!bought)
			{
				sumPrice += buyAvatarMasterList[i].price;
			}
		}

		// An equal balance is enough. Otherwise nothing is recorded, the purchase shop opens and
		// the leave dialog stays open.
		if (SaveData.Diamond >= sumPrice)
		{
			string buyItem = string.Empty;
			for (int i = 0; i < buyAvatarMasterList.Count; i++)
			{
				//データが無い場合はスキップ
				if (buyAvatarMasterList[i] == null)
				{
					continue;
				}

				//未所持のみ購入記録
				bool bought = (SaveData.OnlineIconBuyLoad((int)buyAvatarMasterList[i].category, buyAvatarMasterList[i].categoryID) == 1);
				if (!bought)
				{
					SaveData.OnlineIconBuyRecord((int)buyAvatarMasterList[i].category, buyAvatarMasterList[i].categoryID, 1);
				}

				buyItem += buyAvatarMasterList[i].id + "_";
			}

			SaveData.Diamond -= sumPrice;
			PlayerPrefs.Save();

			// A failing catalog refresh is logged and swallowed, so the history entry, the outfit
			// save and the result dialog still happen.
			try
			{
				AvatarCatalogRefresh();
			}catch
			{
				Debug.LogError("アバター試着購入エラー");
			}

			//購入履歴
			if (!GameController.DebugMode)
			{
				int buyModeType = (int)AvatarBuyHistoryRecord.BUY_MODE.Try;
				// Logged with id -1 and the pre-purchase balance, rebuilt by adding sumPrice back.
				JALNEDOR.GameHistory.InsertAvatarBuy(SaveData.GenerateId, buyModeType, -1, "試着室",
					buyItem, sumPrice, SaveData.Diamond + sumPrice, 0, string.Empty, null, null);
			}

			// The tried-on outfit is saved as the player's avatar only after payment succeeds.
			AvatarDataSave(nowAvatarData);

			avatarTryLeaveManager.gameObject.SetActive(false);

			buyResultDialog.gameObject.SetActive(true);
		} else {
			purchaseShopManager.gameObject.SetActive(true);
		}
	}
}
