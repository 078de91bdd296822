using System;
using UnityEngine;
using UnityEngine.UI;

public class PreClosePopup : MonoBehaviour {
	[SerializeField]
	private Button _yesButton;
	[SerializeField]
	private Button _noButton;
	[SerializeField]
	private Button _rateButton;

	public void Initialise( Action onYes, Action onNo, Action onRate ) {
		_yesButton.onClick.AddListener(delegate { onYes(); });
		_noButton.onClick.AddListener(delegate {
			onNo();
			Dismiss();
		});
		_rateButton.onClick.AddListener(delegate {
			onRate();
			Dismiss();
		});
	}

	public void Dismiss() {
		Destroy(gameObject);
	}
}
