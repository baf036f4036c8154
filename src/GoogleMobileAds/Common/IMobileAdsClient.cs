namespace GoogleMobileAds.Common
{
    // Defines a per process and client API for initializing the Google mobile ads plugin.
    public interface IMobileAdsClient
    {
        // Initializes the GoogleMobileAds plugin with the given Google AdMob AdMob application ID.
        //
        // Parameters
        // appId  Your AdMob app ID.
        void Initialize(string appId);

        // Sets the app's audio volume.
        //
        // Parameter
        // volume  Volume ranges from 0 to 1, with 1 being the loudest.
        void SetApplicationVolume(float volume);

        // Sets whether the app's audio is muted.
        //
        // Parameter
        // muted  Is the app muted?
        void SetApplicationMuted(bool muted);

        // Configures whether iOS apps should pause when the app is sent to background.
        //
        // Parameter
        // pause  Should the app pause?
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
