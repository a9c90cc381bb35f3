namespace GoogleMobileAds.Common
{
    // Defines the interface for interacting with the underlying native
    // library.
    public interface IMobileAdsClient
    {
        // Initializes the GoogleMobileAds instance.
        void Initialize(string appId);
    }
}
