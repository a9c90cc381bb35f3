namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender used for advertisment targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender for advertisment targeting
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Male gender for advertisment targeting
        /// </summary>
        Male = 1,
        /// <summary>
        /// Female gender for advertisment targeting
        /// </summary>
        Female = 2,
    };
}
