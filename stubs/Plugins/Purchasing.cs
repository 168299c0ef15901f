// Stand-in for Unity IAP (UnityEngine.Purchasing): the product the billing library hands back.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductMetadata metadata { get; set; } = new ProductMetadata();
        public string transactionID { get; set; }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; set; }
        public string isoCurrencyCode { get; set; }
    }
}
