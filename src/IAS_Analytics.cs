using System;
using System.Text;
using UnityEngine;

public class IAS_Analytics {
	string SWH, DID, PID, BID, AVR, SLA;
	public IAS_Analytics() {
		// Reseeds Unity's global random state from the clock, which affects all later Random
		// calls.
		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		// The device ID is created once and kept in PlayerPrefs, so one install always reports
		// under the same cid.
		if(!PlayerPrefs.HasKey("DeviceID")) { PlayerPrefs.SetString("DeviceID", UnityEngine.Random.Range(Int32.MinValue,Int32.MaxValue).ToString()); }

		SWH = Screen.width + "x" + Screen.height;
		DID = WWW.EscapeURL(PlayerPrefs.GetString("DeviceID", string.Empty));
		PID = WWW.EscapeURL("UA-XXXXXXXX-X");
		// Reads IAS_Manager.Instance, so this must be built after the manager exists.
		BID = WWW.EscapeURL(IAS_Manager.Instance.BundleID);
		AVR = WWW.EscapeURL(IAS_Manager.Instance.AppVersion);
		SLA = Application.systemLanguage.ToString().ToLower();
	}

	// Event
	public void LogEvent(string C, string A, string L = null, int V = 0) {
		C = WWW.EscapeURL(C);
		A = WWW.EscapeURL(A);
		L = WWW.EscapeURL(L);

		string URL = "http://www.google-analytics.com/collect?v=1&ul=" + SLA + "&t=event&sr=" + SWH + "&an=" + BID + "&tid=" + PID + "&aid=" + BID + "&cid=" + DID + "&_u=.sB&av=" + AVR + "&_v=ma1b3&ec=" + C + "&ea=" + A + "&ev=" + V + "&el=" + L + "&qt=2500&z=185";

		IAS_Manager.Instance.ProcessRequest(URL);
	}

	// Error Checking
	public void LogError(string D, bool F = false) {
		// F marks the exception as fatal (exf=1).
		D = WWW.EscapeURL(D);
		string URL = "http://www.google-analytics.com/collect?v=1&ul=" + SLA + "&t=exception&sr=" + SWH + "&an=" + BID + "&tid=" + PID + "&aid=" + BID + "&cid=" + DID + "&_u=.sB&av=" + AVR + "&_v=ma1b3&exd=" + D + "&exf=" + (F == true ? 1 : 0) + "&qt=2500&z=185";

		IAS_Manager.Instance.ProcessRequest(URL);
	}
}
