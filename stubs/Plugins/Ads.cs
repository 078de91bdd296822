// Stand-in for the AdMob plug-in (AndroidAdMobController, GoogleMobileAdBanner): no network, logs only.
using System;
using System.Collections;
using UnityEngine;

public class GoogleMobileAdBanner {
	public bool ShowOnLoad;
}

public class AndroidAdMobController : MonoBehaviour {
	static AndroidAdMobController _instance;

	public static AndroidAdMobController Instance {
		get {
			if (_instance == null) {
				GameObject host = new GameObject("AndroidAdMobController");
				DontDestroyOnLoad(host);
				_instance = host.AddComponent<AndroidAdMobController>();
			}
			return _instance;
		}
	}

	public event Action OnInterstitialLoaded;
	public event Action OnInterstitialOpened;
	public event Action OnInterstitialClosed;

	public void Init(string bannerID, string interstitialID) {
	}

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) {
		Debug.Log("Banner ad created: " + anchor + " " + size);
		return new GoogleMobileAdBanner();
	}

	public void LoadInterstitialAd() {
		StartCoroutine(Load());
	}

	public void ShowInterstitialAd() {
		Debug.Log("Interstitial ad shown");
		OnInterstitialOpened?.Invoke();
		OnInterstitialClosed?.Invoke();
	}

	IEnumerator Load() {
		yield return null;
		Debug.Log("Interstitial ad loaded");
		OnInterstitialLoaded?.Invoke();
	}
}
