using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Asset access for one loaded custom native template ad, with every asset addressed by its
    /// string name.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Returns the template id of the ad.
        string GetTemplateId();

        // Returns the raw image asset given the key in the image dictionary.
        byte[] GetImageByteArray(string key);

        // Returns a list of all available assets.
        List<string> GetAvailableAssetNames();

        // Returns the asset string value for the specified key.
        string GetText(string key);

        // Performs a click on an asset of the specified key.
        void PerformClick(string assetName);

        // Records an impression.
        void RecordImpression();
    }
}
