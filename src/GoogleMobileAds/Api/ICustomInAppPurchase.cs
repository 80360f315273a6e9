namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes an in-app purchase that will be the subject of a purchase provided callback when the user attempts an in-app purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product ID that uniquely identifies this in-app purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the handler's resolution of this purchase.
        /// </summary>
        /// <param name="resolution">The handler's resolution type.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
