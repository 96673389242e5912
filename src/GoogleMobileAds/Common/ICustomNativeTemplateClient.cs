namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines an interface for loading ads.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the id of the custom native template.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets the image associated with the key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the names of the assets available for this ad.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text associated with the key.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// Performs a click.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression.
        /// </summary>
        void RecordImpression();
   }
}
