using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Defines the callback interface for a native custom template ad.
    public interface ICustomNativeTemplateClient
    {
        /// The native custom template ad ID.
        string GetTemplateId();

        /// Gets an Image for the specified key. If non exists returns null.
        byte[] GetImageByteArray(string key);

        /// Gets the list of available asset names corresponding to
        /// images or text.
        List<string> GetAvailableAssetNames();

        /// Gets a string for the specified key. If non exists returns null.
        string GetText(string key);

        /// Performs a click wich passes the click event to the GMA SDK.
        void PerformClick(string assetName);

        /// Records an impression wich passes the impression event to the GMA
        /// SDK.
        void RecordImpression();
    }
}
