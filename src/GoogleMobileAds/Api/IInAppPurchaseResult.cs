namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines an unprocessed in-app purchase resulting from the user selecting an in-app purchase in an ad.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product Id that uniquely identifies this in-app purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Indicates that the user has purchased the item. This instructs the playback context to consume the item
        /// to avoid the user from being charged for the item again.
        /// </summary>
        void FinishPurchase();
    }
}
