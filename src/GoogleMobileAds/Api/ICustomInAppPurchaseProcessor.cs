namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Handles custom in-app purchase processing within the Unity app.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes an in-app purchase.
        /// </summary>
        /// <param name="purchase">The in-app purchase that should be processed.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
