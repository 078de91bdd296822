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

	public void SetClickHandler( Action<int> onClick ) {
		_button.onClick.AddListener(delegate { onClick(_levelNumber); });
	}

	private void Awake() {
		if( !_button ) {
			_button = GetComponent<Button>();
		}
	}
}
