// Stand-in for the CF.Purchase4 billing library (Google Play consumables and subscriptions) the
// shop and my page buy through. No store is reached: a purchase, a restore and a receipt check
// answer unpaid, on a later frame as the store would.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;

namespace CF.Purchase4
{
    /// <summary>A purchase or restore under way, handed to its callbacks.</summary>
    public interface IPurchase
    {
    }

    /// <summary>The store's record of a subscription.</summary>
    public class PurchaseJson
    {
        public bool purchaseState;
        public bool autoRenewing;
        public DateTime StartTime;
        public DateTime ExpiryTime;
    }

    public enum CheckReceiptErrorType
    {
        None,
        MarketNotIncluded,
        CommunicationError
    }

    /// <summary>The hidden object, kept across scenes, that gives the store's answers a frame later.</summary>
    internal class StoreAnswer : MonoBehaviour
    {
        static StoreAnswer instance;

        public static void Later(Action answer)
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("StoreAnswer");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<StoreAnswer>();
            }
            instance.StartCoroutine(Answer(answer));
        }

        static IEnumerator Answer(Action answer)
        {
            yield return null;
            answer();
        }
    }
}

namespace CF.Purchase4.Android.Consumable
{
    /// <summary>Buys productId; success or failure is called when the store answers.</summary>
    public class ProductBuyer : IPurchase
    {
        public ProductBuyer(string generateId, string productId, Action<IPurchase> success, Action<IPurchase> failure)
        {
            // Nothing is paid.
            StoreAnswer.Later(() => failure(this));
        }

        /// <summary>The store's product bought; none, as nothing is bought.</summary>
        public Product GetProduct(string productId)
        {
            return null;
        }
    }
}

namespace CF.Purchase4.Android.Subscription
{
    /// <summary>Buys the subscription productId; PurchaseJson holds the store's answer.</summary>
    public class ProductBuyer : IPurchase
    {
        /// <summary>Null: the store gave no record of a purchase.</summary>
        public PurchaseJson PurchaseJson { get; private set; }

        public ProductBuyer(string generateId, string productId, Action<IPurchase> success, Action<IPurchase> failure)
        {
            StoreAnswer.Later(() => failure(this));
        }
    }

    /// <summary>Loads the store's products to restore a subscription.</summary>
    public class ProductLoader : IPurchase
    {
        public ProductLoader(string generateId, Action<IPurchase> success, Action<IPurchase> failure)
        {
            // The store is not reached, so no products are loaded.
            StoreAnswer.Later(() => failure(this));
        }

        public void Restore(Action<bool> result)
        {
            StoreAnswer.Later(() => result(false));
        }

        public void CheckReceipt(string productId, Action<PurchaseJson> success, Action<CheckReceiptErrorType> failure)
        {
            StoreAnswer.Later(() => failure(CheckReceiptErrorType.MarketNotIncluded));
        }
    }
}
