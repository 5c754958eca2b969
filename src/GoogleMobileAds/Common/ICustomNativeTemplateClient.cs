namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    // Defines an interface for receiving custom native ad events and reading properties.
    public interface ICustomNativeTemplateClient
    {
        // Gets the template id for the ad.
        string GetTemplateId();

        // Gets the image with the given key.
        byte[] GetImageByteArray(string key);

        // Gets the available asset names.
        List<string> GetAvailableAssetNames();

        // Gets the text with the given key.
        string GetText(string key);   

        // Perform a click with the given asset name. 
        void PerformClick(string assetName);

        // Record an impression of the native ad having been seen.
        void RecordImpression();
    }
}
