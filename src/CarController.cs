/*
 * Wraps a vehicle controller: it switches the car between driven and frozen, places it on spawn
 * points, sets it upright again and watches for a stall that needs repair. Many steps wait until
 * after the next physics step through waitForEndOfFixedUpdate, so that transform writes happen
 * after the Rigidbody has moved. Start fetches the controller and the Rigidbody, so public methods
 * that use them need Start to have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarController : MonoBehaviour {
	public RCC_CarControllerV3 Controller { get { return _controller; } }

	[SerializeField]
	private Transform _carTransform;
	[SerializeField]
	private Transform _carCameraTransform;

	[SerializeField]
	private CarControlManager _carControlManager;

	[SerializeField]
	private float _timeToWaitForRepair = 3f;

	[SerializeField]
	private Transform _rayCastTransform;

	private Vector3 _camPosition;
	private Quaternion _camRotation;

	private Vector3 _startPosition;
	private Quaternion _startRotation;

	private RCC_CarControllerV3 _controller;
	private Vector3 _position;
	private float _repairTimer;
	private bool _checkForRepair;
	private Rigidbody _rigidBody;

	public void SetDamageHandlers( Action onNeedRepair, Action afterRepair ) {
		// These delegates are added onto the actions that were passed in, so the controller runs
		// both: needing repair stops the stall watch, and finishing a repair restarts it with a
		// fresh timer.
		afterRepair += delegate { 
			_checkForRepair = true;
			_repairTimer = 0f;
		};
		onNeedRepair += delegate { _checkForRepair = false; };

		Controller.SetHandlers( onNeedRepair, afterRepair );
	}

	public void SetIsKinematic(bool isKinematic) {
		_rigidBody.isKinematic = isKinematic;
	}

	/// <summary>
	/// Disabling saves the car's position after one physics step, and enabling restores it. A saved
	/// value of exactly Vector3.zero counts as nothing saved. Passing false for getAndSetPosition
	/// skips both.
	/// </summary>
	public void SetEnabled( bool enabled, bool getAndSetPosition = true ) {
		SetIsKinematic(!enabled);

		Controller.enabled = enabled;

		var colliders = _carTransform.GetComponentsInChildren<Collider>();
		foreach( var collider in colliders ) {
			collider.enabled = enabled;
		}

		Action resetAction = delegate {
			if(!getAndSetPosition ) {
				return;
			}

			if( !enabled ) {
				_position = _carTransform.position;
			}
			else {
				if( _position != Vector3.zero ) {
					_carTransform.position = _position;
				}
			}
		};

		StartCoroutine(waitForEndOfFixedUpdate(resetAction));
	}

	public void SetCarPosition(Vector3 position) {
		_carTransform.position = position;

		StartCoroutine(waitForEndOfFixedUpdate(delegate {
			RaycastHit groundRay;
			// If no ground lies within 1 unit below the ray origin, the car is raised 10 units and
			// dropped onto Ground. It then stays frozen for one more physics step while the camera
			// is placed behind it.
			if( !Physics.Raycast(_rayCastTransform.position, -Vector3.up, out groundRay, 1f) ) {
				_carTransform.position += Vector3.up * 10f;
				PlaceOnGround();
			}
			SetIsKinematic(true);

			StartCoroutine(waitForEndOfFixedUpdate(delegate { 
				LookAtCar();
				SetIsKinematic(false);
			}));
		}));
	}

	public void SetCheckForRepair( bool checkForRepair ) {
		_checkForRepair = checkForRepair;
	}

	public void LookAtCar() {
		// The camera sits 5 units behind the car and 2.5 units above it. For example, a car at the
		// origin facing +z puts the camera at (0, 2.5, -5).
		_carCameraTransform.position = _carTransform.position - _carTransform.forward * 5f + Vector3.up * 2.5f;
		_carCameraTransform.LookAt(_carTransform);
	}

	public void GetDefaultTransform() {
		_startPosition = _carTransform.position;
		_startRotation = _carTransform.rotation;

		_camPosition = _carCameraTransform.position;
		_camRotation = _carCameraTransform.rotation;
	}

	public void Clear() {
		StartCoroutine(setRigidbodyKinematic());

		_carTransform.rotation = _startRotation;
		_carTransform.position = _startPosition;
		_carCameraTransform.position = _camPosition;
		_carCameraTransform.rotation = _camRotation;
		_rigidBody.velocity = Vector3.zero;
	}

	public void FaceToTarget(Quaternion rotation) {
		_carTransform.rotation = rotation;
	}

	public void SetControlType( CarControlType controlType ) {
		_carControlManager.SetCarControl(controlType);
	}

	public void RepairMesh() {
		_controller.repairNow = true;
	}

	/// <summary>
	/// Raises the car 1000 units and clears its pitch and roll. It then moves the car 2 units back
	/// from any Ground hit ahead or behind along world z, and finally sets it 2 units above the
	/// Ground below.
	/// </summary>
	public void Reset() {
		Rigidbody rigidBody = _carTransform.GetComponent<Rigidbody>();
		rigidBody.velocity = Vector3.zero;

		_carTransform.position += Vector3.up * 1000f;

		Vector3 carEulerAngles = _carTransform.eulerAngles;
		carEulerAngles.x = 0f;
		carEulerAngles.z = 0f;
		_carTransform.rotation = Quaternion.Euler(carEulerAngles);

		RaycastHit hit;
		if(Physics.Raycast(_carTransform.position, Vector3.forward, out hit)) {
			if( hit.collider.CompareTag("Ground") ) {
				_carTransform.position = hit.point + Vector3.back * 2f;
			}
		}

		hit = new RaycastHit();
		if(Physics.Raycast(_carTransform.position, Vector3.back, out hit)) {
			if( hit.collider.CompareTag("Ground") ) {
				_carTransform.position = hit.point + Vector3.forward * 2f;
			}
		}

		hit = new RaycastHit();
		if(Physics.Raycast(_carTransform.position, -Vector3.up, out hit)) {
			if( hit.collider.CompareTag("Ground") ) {
				_carTransform.position = hit.point + Vector3.up * 2f;
			}
		}
	}

	private void PlaceOnGround() {
		RaycastHit groundHit;
		if( Physics.Raycast(_rayCastTransform.position, -Vector3.up, out groundHit) ) {
			if( groundHit.collider.CompareTag("Ground") ) {
				// The offset is the ray origin's local height, so that point lands on the ground
				// instead of the car's pivot.
				_carTransform.position = groundHit.point + Vector3.up * Mathf.Abs(_rayCastTransform.localPosition.y);
			}
		}
	}

	private IEnumerator setRigidbodyKinematic( ) {
		Controller.enabled = false;
		_rigidBody.isKinematic = true;
		yield return new WaitForSeconds(0.1f);
		_rigidBody.isKinematic = false;
		Controller.enabled = true;
	}

	private IEnumerator waitForEndOfFixedUpdate( Action afterWait ) {
		yield return new WaitForFixedUpdate();

		if( afterWait != null ) {
			afterWait();
		}
	}

	private void Start() {
		_controller = _carTransform.GetComponent<RCC_CarControllerV3>();
		_rigidBody = _carTransform.GetComponent<Rigidbody>();
	}

	private void Update() {
		// The timer only grows while the car is not frozen and nearly still, meaning speed squared
		// is at most 0.1 (a speed of about 0.32 or less). Any movement resets it. Once the timer
		// reaches the wait time, the repair action is called on every frame that these conditions
		// still hold.
		if( _checkForRepair && !_rigidBody.isKinematic && _rigidBody.velocity.sqrMagnitude <= 0.1f ) {
			_repairTimer += Time.deltaTime;
			if( _repairTimer >= _timeToWaitForRepair ) {
				_controller.OnNeedRepairAction();
			}
		}
		else {
			_repairTimer = 0f;
		}
	}
}
