namespace GoogleMobileAds.Common.Mediation.AppLovin
{
    // Interface for client-to-Google Mobile Ads SDK API methods of the AppLovin
    // SDK.
    public interface IAppLovinClient
    {
        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void Initialize();
    }
}
