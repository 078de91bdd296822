using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {
	[SerializeField]
	private int _levelNumber;
	[SerializeField]
	private Button _button;

	public int LevelNumber { get { return _levelNumber; } }

	public void SetLocked( bool locked ) {
		_button.interactable = !locked;
	}

	/// <summary>
	/// Clicks on a locked button are ignored, also when onClick is invoked from code.
	/// </summary>
	public void SetClickHandler( Action<int> onClick ) {
		_button.onClick.AddListener(delegate {
			if( _button.interactable ) {
				onClick(_levelNumber);
			}
		});
	}

	private void Awake() {
		if( !_button ) {
			_button = GetComponent<Button>();
		}
	}
}
