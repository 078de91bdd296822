using UnityEngine;
using UnityEngine.UI;

public class WonView : MonoBehaviour {
	[SerializeField]
	private Text _accuracyText;
	[SerializeField]
	private Text _firedShotsText;
	[SerializeField]
	private Text _headShotsText;
	[SerializeField]
	private Text _bodyShotsText;

	public void Initialise( string accuracy, string firedShots, string headShots, string bodyShots ) {
		_accuracyText.text = string.Format(Constants.ACCURACY_SHOW_FORMAT, accuracy);
		_firedShotsText.text = firedShots;
		_headShotsText.text = headShots;
		_bodyShotsText.text = bodyShots;
	}
}
