/*
 * Shows a top-anchored, auto-showing banner and interstitial ads through the
 * AndroidAdMobController singleton. Start passes the serialized IDs to Init, subscribes to
 * interstitial events and requests the first interstitial. The loaded event sets a ready flag that
 * gates ShowInterstitial, the closed event requests the next ad and clears the flag, and OnDestroy
 * removes the handlers.
 */
using UnityEngine;

public class AdmobManager : MonoBehaviour {

	[SerializeField]private string _bannerID;
	[SerializeField]private string _interstitialID;

	private bool isInterstitialReady = false;

	public void ShowInterstitial() {
		// A call made before any loaded event has fired is simply ignored, not queued for later.
		if (!isInterstitialReady) {
			return;
		}
		AndroidAdMobController.Instance.ShowInterstitialAd ();
	}

	void OnInterstisialsLoaded () {
		isInterstitialReady = true;
	}

	void OnInterstisialsOpen () {
	
	}

	void OnInterstisialsClosed () {
		AndroidAdMobController.Instance.LoadInterstitialAd ();
		isInterstitialReady = false;
	}

	void Start () {
		AndroidAdMobController.Instance.Init (_bannerID, _interstitialID);
		GoogleMobileAdBanner adBanner = AndroidAdMobController.Instance.CreateAdBanner (TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);
		adBanner.ShowOnLoad = true;

		AndroidAdMobController.Instance.OnInterstitialLoaded += OnInterstisialsLoaded;
		AndroidAdMobController.Instance.OnInterstitialOpened += OnInterstisialsOpen;
		AndroidAdMobController.Instance.OnInterstitialClosed += OnInterstisialsClosed;

		AndroidAdMobController.Instance.LoadInterstitialAd ();

	}

	void OnDestroy () {
		AndroidAdMobController.Instance.OnInterstitialLoaded -= OnInterstisialsLoaded;
		AndroidAdMobController.Instance.OnInterstitialOpened -= OnInterstisialsOpen;
		AndroidAdMobController.Instance.OnInterstitialClosed -= OnInterstisialsClosed;
	}

}
