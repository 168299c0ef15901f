// Stand-in for the CF.Purchase4 billing library (Google Play consumables and subscriptions) the
// shop and my page buy through. No store is reached: a purchase answers unpaid.
using System;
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
}

namespace CF.Purchase4.Android.Consumable
{
    /// <summary>Buys productId; success or failure is called when the store answers.</summary>
    public class ProductBuyer : IPurchase
    {
        public ProductBuyer(string generateId, string productId, Action<IPurchase> success, Action<IPurchase> failure)
        {
            throw new NotImplementedException("GAP #12");
        }

        public Product GetProduct(string productId)
        {
            throw new NotImplementedException("GAP #12");
        }
    }
}

namespace CF.Purchase4.Android.Subscription
{
    /// <summary>Buys the subscription productId; PurchaseJson holds the store's answer.</summary>
    public class ProductBuyer : IPurchase
    {
        public PurchaseJson PurchaseJson { get; private set; }

        public ProductBuyer(string generateId, string productId, Action<IPurchase> success, Action<IPurchase> failure)
        {
            throw new NotImplementedException("GAP #12");
        }
    }

    /// <summary>Loads the store's products to restore a subscription.</summary>
    public class ProductLoader : IPurchase
    {
        public ProductLoader(string generateId, Action<IPurchase> success, Action<IPurchase> failure)
        {
            throw new NotImplementedException("GAP #12");
        }

        public void Restore(Action<bool> result)
        {
            throw new NotImplementedException("GAP #12");
        }

        public void CheckReceipt(string productId, Action<PurchaseJson> success, Action<CheckReceiptErrorType> failure)
        {
            throw new NotImplementedException("GAP #12");
        }
    }
}
