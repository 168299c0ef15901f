// Stand-in for the company library's analytics and attribution wrappers (Google Analytics,
// AppsFlyer): nothing is sent.
namespace JALNEDOR
{
    public static class GoogleAnalytics
    {
        public static void LogScreen(string screenName) { }
        public static void LogPurchase(int id, string name, string sku, string category, string price, string quantity, string transactionId, string currency) { }
    }

    public static class AppsFlyerManager
    {
        public static void Purchase(string currency, string price) { }
    }
}
