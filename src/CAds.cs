using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The banner at the bottom of the screen. The ids are the ad SDK's published test ids.
/// </summary>
public class CAds : MonoBehaviour {

	public string appId = "ca-app-pub-3940256099942544~3347511713";
	public string bannerId = "ca-app-pub-3940256099942544/6300978111";

	private BannerView bannerView;

	public void InitAds () {
		MobileAds.Initialize (this.appId);
	}

	public void StartWithAds () {
		this.bannerView = new BannerView (this.bannerId, AdPosition.Bottom);
		this.bannerView.LoadAd (new AdRequest ());
	}

	/// <summary>
	/// Without ads started (no-ads flag saved) there is no banner to hide.
	/// </summary>
	public void HideBanner () {
		if (this.bannerView != null) {
			this.bannerView.Hide ();
		}
	}
}
