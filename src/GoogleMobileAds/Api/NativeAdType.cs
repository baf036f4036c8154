namespace GoogleMobileAds.Api
{
    // Type of native ad being loaded.
    public enum NativeAdType
    {
        // Native custom template ad.
        CustomTemplate
    }
}
