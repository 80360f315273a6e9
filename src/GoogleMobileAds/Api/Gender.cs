namespace GoogleMobileAds.Api
{
    /// <summary>
    /// User gender override for ad target.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is zero, so a default Gender value means no override.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    };
}
