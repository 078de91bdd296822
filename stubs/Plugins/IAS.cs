// Stand-in for the IAS cross-promotion manager (IAS_Manager): the host hands it ads with SetAds.
using UnityEngine;

public class IAS_Manager {
	static IAS_Manager _instance;
	public static IAS_Manager Instance { get { return _instance ??= new IAS_Manager(); } }

	IAS_Analytics _log;
	public IAS_Analytics IAS_Log { get { return _log ??= new IAS_Analytics(); } }

	public string BundleID { get { return Application.bundleIdentifier; } }
	public string AppVersion = "1.0";

	public bool Main_IASReady, Backscreen_IASReady;
	public float MainLastUpdated, BackscreenLastUpdated;

	string[] _mainAds = new string[0];
	string[] _backscreenAds = new string[0];

	public void ProcessRequest(string url) {
		Debug.Log("IAS request: " + url);
	}

	public void SetAds(bool backscreen, params string[] adUrls) {
		if (backscreen) {
			_backscreenAds = adUrls;
			Backscreen_IASReady = true;
			BackscreenLastUpdated = Time.time;
		} else {
			_mainAds = adUrls;
			Main_IASReady = true;
			MainLastUpdated = Time.time;
		}
	}

	public Texture GetAdTexture(int id, bool backscreen) {
		return GetAdURL(id, backscreen) == string.Empty ? null : new Texture2D(256, 128);
	}

	public string GetAdURL(int id, bool backscreen) {
		string[] ads = backscreen ? _backscreenAds : _mainAds;
		return id >= 0 && id < ads.Length && ads[id] != null ? ads[id] : string.Empty;
	}
}
