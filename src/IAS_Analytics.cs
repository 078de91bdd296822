/*
 * Builds Google Analytics collect URLs for events and exceptions and hands them to
 * IAS_Manager.ProcessRequest to send. The constructor URL-escapes the values shared by every hit
 * once, so IAS_Manager.Instance must exist before it runs.
 */
using System;
using System.Text;
using UnityEngine;

public class IAS_Analytics {
	string screenResolution, deviceID, trackingID, bundleID, appVersion, systemLanguage;
	public IAS_Analytics() {
		// Reseeding from the clock affects Unity's global random generator, not just this class.
		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		// The device ID is a random integer made only on first run and saved, so every later
		// session reports the same cid.
		if(!PlayerPrefs.HasKey("DeviceID")) { PlayerPrefs.SetString("DeviceID", UnityEngine.Random.Range(Int32.MinValue,Int32.MaxValue).ToString()); }

		screenResolution = Screen.width + "x" + Screen.height;
		deviceID = WWW.EscapeURL(PlayerPrefs.GetString("DeviceID", string.Empty));
		trackingID = WWW.EscapeURL("UA-XXXXXXXX-X");
		bundleID = WWW.EscapeURL(IAS_Manager.Instance.BundleID);
		appVersion = WWW.EscapeURL(IAS_Manager.Instance.AppVersion);
		systemLanguage = Application.systemLanguage.ToString().ToLower();
	}

	// Event
	public void LogEvent(string category, string action, string label = null, int value = 0) {
		category = WWW.EscapeURL(category);
		action = WWW.EscapeURL(action);
		label = WWW.EscapeURL(label);

		// Shared fields are already escaped. Only category, action and label are escaped per call,
		// and value is added as a plain integer.
		string URL = "http://www.google-analytics.com/collect?v=1&ul=" + systemLanguage + "&t=event&sr=" + screenResolution + "&an=" + bundleID + "&tid=" + trackingID + "&aid=" + bundleID + "&cid=" + deviceID + "&_u=.sB&av=" + appVersion + "&_v=ma1b3&ec=" + category + "&ea=" + action + "&ev=" + value + "&el=" + label + "&qt=2500&z=185";

		IAS_Manager.Instance.ProcessRequest(URL);
	}

	// Error Checking
	public void LogError(string description, bool fatal = false) {
		// A fatal error is reported with exf=1.
		description = WWW.EscapeURL(description);
		string URL = "http://www.google-analytics.com/collect?v=1&ul=" + systemLanguage + "&t=exception&sr=" + screenResolution + "&an=" + bundleID + "&tid=" + trackingID + "&aid=" + bundleID + "&cid=" + deviceID + "&_u=.sB&av=" + appVersion + "&_v=ma1b3&exd=" + description + "&exf=" + (fatal == true ? 1 : 0) + "&qt=2500&z=185";

		IAS_Manager.Instance.ProcessRequest(URL);
	}
}
