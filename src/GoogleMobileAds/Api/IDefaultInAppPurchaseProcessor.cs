namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines the default in-app purchase processing behavior in Google Play.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        string AndroidPublicKey { get; }
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);
    }
}
