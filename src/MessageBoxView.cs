using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxView : MonoBehaviour {
	[SerializeField]
	private Text _messageText;
	[SerializeField]
	private CanvasAlpha _canvasAlpha;

	/// <summary>
	/// A new message cancels the pending auto hide of the previous one.
	/// </summary>
	public void Show( string message, bool hideAuto, float waitTime ) {
		StopAllCoroutines();
		_messageText.text = message;
		_canvasAlpha.Show();

		if( hideAuto ) {
			StartCoroutine(waitAndHide(waitTime));
		}
	}

	private IEnumerator waitAndHide( float waitTime ) {
		yield return new WaitForSeconds(waitTime);
		_canvasAlpha.Hide();
	}
}
