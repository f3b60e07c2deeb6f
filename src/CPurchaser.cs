using UnityEngine;
using Billing;

/// <summary>
/// The no-ads window's buttons. A purchase or restore that the store answers as paid sets the
/// no-ads flag and closes the window; unpaid leaves everything as it was.
/// </summary>
public class CPurchaser : MonoBehaviour {

	public static CPurchaser Instance { get; set; }
	public GameObject pNoAdsWindow;
	public string noAdsProductId = "no_ads";

	void Start () {
		CPurchaser.Instance = this;
	}

	public void ButtonClicked (CButton.ButtonType type) {
		switch (type) {
		case CButton.ButtonType.Close:
			pNoAdsWindow.SetActive (false);
			break;
		case CButton.ButtonType.NoAds:
			Store.Buy (this.noAdsProductId, OnStoreAnswer);
			break;
		case CButton.ButtonType.Restore:
			Store.Restore (this.noAdsProductId, OnStoreAnswer);
			break;
		}
	}

	private void OnStoreAnswer (bool paid) {
		if (paid) {
			Game.Instance.SetNoAdsFlag (true);
			pNoAdsWindow.SetActive (false);
		}
	}
}
