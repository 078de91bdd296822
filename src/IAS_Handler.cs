/*
 * Shows one IAS_Manager ad as the sprite of a UI Image and adds a Button that opens the ad's URL.
 * Each frame it compares its last load time with the manager's update time for its ad set (main or
 * backscreen) and reloads when the manager is newer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class IAS_Handler : MonoBehaviour {
	public int bannerID;
	public bool backscreen_ad;
	
	bool textureSet = false;
	float LastUpdated = 0;
	Button SelfButton;
	Image SelfImage;

	void Start() {
		// LoadTexture runs before SelfImage is assigned, so it looks up or adds the Image itself.
		if(!textureSet) { LoadTexture(); }

		SelfImage = GetComponent<Image>();

		if(SelfImage) {
			SelfButton = gameObject.AddComponent<Button>();
			SelfButton.onClick.AddListener(OnMouseUp);
		}
		else {
			Debug.LogError("You have the Unity Canvas version of IAS_Handler.cs attached to an object which doesn't have an Image component!");
			Destroy(gameObject);
		}
	}

	void Update() {
		if(!textureSet) { LoadTexture(); }

		// Clearing textureSet makes the LoadTexture call at the top of the next Update fetch the
		// refreshed texture.
		if((LastUpdated <= IAS_Manager.Instance.MainLastUpdated && !backscreen_ad) || (LastUpdated <= IAS_Manager.Instance.BackscreenLastUpdated && backscreen_ad)) {
			LastUpdated = Time.time;
			textureSet = false;
		}
	}

	void LoadTexture() {
		// Nothing loads until the manager marks this ad set ready, and Update retries every frame.
		if((backscreen_ad && !IAS_Manager.Instance.Backscreen_IASReady) || (!backscreen_ad && !IAS_Manager.Instance.Main_IASReady)) { return; }

		Texture2D ad = IAS_Manager.Instance.GetAdTexture(bannerID, backscreen_ad) as Texture2D;
		
		if(ad != null) {
			if(!SelfImage) {
				SelfImage = GetComponent<Image>();

				if(!SelfImage) {
					SelfImage = gameObject.AddComponent<Image>();
				}
			}

			// Pivot is normalized: the centre of the ad.
			SelfImage.sprite = Sprite.Create(ad, new Rect(0,0,ad.width,ad.height), new Vector2(0.5f, 0.5f));
			textureSet = true;
			LastUpdated = Time.time;
		}
	}

	void OnMouseUp() {
		if((backscreen_ad && !IAS_Manager.Instance.Backscreen_IASReady) || (!backscreen_ad && !IAS_Manager.Instance.Main_IASReady)) { return; }

		string ad_url = IAS_Manager.Instance.GetAdURL(bannerID, backscreen_ad);

		// The label strips the Play Store URL prefix so only the package name is logged.
		IAS_Manager.Instance.IAS_Log.LogEvent("IAS Clicks", IAS_Manager.Instance.BundleID + " " + (backscreen_ad == true ? "(backscreen)" : "(main)"), ad_url.Replace("https://play.google.com/store/apps/details?id=", string.Empty), 0);

		if(ad_url != string.Empty) { Application.OpenURL(ad_url); }
	}
}
