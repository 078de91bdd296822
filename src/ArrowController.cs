/*
 * Keeps a pointer turned level toward the first object tagged "Animal", measured from the active
 * player (the car or the sniper), and matches the pointer's camera to that player's view.
 * ModeSwitched chooses which transform counts as the player. FindTarget caches its result, so it
 * has to be called again after each kill.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour {
	[SerializeField]
	private Transform _arrowTransform;

	[SerializeField]
	private Transform _carTransform;
	[SerializeField]
	private Transform _sniperTransform;

	[SerializeField]
	private Transform _targetTransform;

	[SerializeField]
	private Transform _arrowCameraTransform;
	[SerializeField]
	private Transform _carCameraTransform;
	private Transform _playerTransform;

	public void FindTarget() {
		// With no object tagged "Animal" left, there is no target and the error below is logged.
		var target = GameObject.FindGameObjectWithTag("Animal");
		_targetTransform = target ? target.transform : null;
		
		if( !_targetTransform ) {
			Debug.LogError("No Target Detected");
		}
	}

	public void ModeSwitched( GameMode currentMode ) {
		// Any mode other than CAR or SNIPER keeps the previous player transform.
		switch( currentMode ) {
			case GameMode.CAR:
				_playerTransform = _carTransform;
				break;
			case GameMode.SNIPER:
				_playerTransform = _sniperTransform;
				break;
		}
	}

	public Quaternion GetArrowRotation() {
		return _arrowTransform.rotation;
	}

	private void Start() {
		ModeSwitched(GameMode.CAR);
	}

	private void LateUpdate() {
		if( !_targetTransform || !_playerTransform ) {
			return;
		}

		Vector3 lookAtPosition = _targetTransform.position - _playerTransform.position;
		// Dropping the height difference means the arrow only turns around the vertical axis.
		lookAtPosition.y = 0f;
		_arrowTransform.rotation = Quaternion.LookRotation(lookAtPosition);

		if( !_arrowCameraTransform || !_carCameraTransform ) {
			return;
		}

		// The choice of camera depends on which transform is the player, and every player except
		// the car uses the sniper's rotation.
		if( _playerTransform == _carTransform ) {
			_arrowCameraTransform.rotation = _carCameraTransform.rotation;
		}
		else {
			_arrowCameraTransform.rotation = _sniperTransform.rotation;
		}
	}
}
