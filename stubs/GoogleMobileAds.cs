// Stand-in for the Google Mobile Ads SDK: there is no ad service here. It has only the members
// that the game calls, and prints what it does.
using System;

namespace GoogleMobileAds.Api {
    public class AdRequest {
    }

    public class CustomNativeEventArgs : EventArgs {
    }

    public class AdFailedToLoadEventArgs : EventArgs {
        public string Message;
    }

    public static class MobileAds {
        public static void Initialize(string appId) {
            Console.WriteLine("Ads: initialised with app id " + appId);
        }
    }

    /// <summary>
    /// The banner is shown once loaded, until hidden. The position is the SDK's AdPosition, which
    /// the game's files hold.
    /// </summary>
    public class BannerView {
        private string adUnitId;
        private Enum position;

        public BannerView(string adUnitId, Enum position) {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) {
            Console.WriteLine("Ads: banner " + this.adUnitId + " shown at " + this.position);
        }

        public void Hide() {
            Console.WriteLine("Ads: banner " + this.adUnitId + " hidden");
        }
    }
}
