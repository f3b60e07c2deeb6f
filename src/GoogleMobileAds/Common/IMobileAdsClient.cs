namespace GoogleMobileAds.Common
{
    /// <summary>
    /// The volume is a float. SetApplicationMuted sets the muted state separately from it.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Initialize the Google Mobile Ads SDK.
        void Initialize(string appId);

        // Sets the application's volume.
        void SetApplicationVolume(float volume);

        // Sets the application's muted state.
        void SetApplicationMuted(bool muted);

        // Sets the iOS app's pause on background state.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
