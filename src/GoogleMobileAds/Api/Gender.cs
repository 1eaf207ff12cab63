namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Sepcifies the gender value to be used in ad targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unkonwn gender type.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male gender type.
        /// </summary>
        Male,

        /// <summary>
        /// Female gender type.
        /// </summary>
        Female
    }
}
