namespace GoogleMobileAds.Api
{
    /// <summary>
    /// User gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender not set.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Male gender.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Female gender.
        /// </summary>
        Female = 2
    }
}
