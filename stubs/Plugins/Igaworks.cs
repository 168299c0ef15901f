// Stand-in for the Igaworks (Adbrix) attribution SDK: purchases are not reported.
namespace IgaworksUnityAOS
{
    public class IgaworksUnityPluginAOS
    {
        public class Adbrix
        {
            public enum Currency { JP_JPY }

            public static void purchase(string transactionID, string productId, string productName, double price, int quantity, Currency currency, string category) { }
        }
    }
}
