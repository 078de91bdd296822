// Stand-in for Realistic Car Controller (RCC_Settings, RCC_CarControllerV3).
using System;
using UnityEngine;

public class RCC_Settings {
	static RCC_Settings _instance;
	public static RCC_Settings Instance { get { return _instance ??= new RCC_Settings(); } }

	public bool useAccelerometerForSteering;
	public bool useSteeringWheelForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour {
	public bool repairNow;
	public float speed = 15f;
	public float turnSpeed = 60f;

	Action _onNeedRepair, _afterRepair;
	Rigidbody _rigidbody;

	public void SetHandlers(Action onNeedRepair, Action afterRepair) {
		_onNeedRepair = onNeedRepair;
		_afterRepair = afterRepair;
	}

	public void OnNeedRepairAction() {
		_onNeedRepair?.Invoke();
	}

	void Update() {
		if (!repairNow) return;
		repairNow = false;
		_afterRepair?.Invoke();
	}

	void FixedUpdate() {
		if (_rigidbody == null) _rigidbody = GetComponent<Rigidbody>();
		if (!enabled || _rigidbody == null || _rigidbody.isKinematic) return;
		Vector3 velocity = transform.forward * (Input.GetAxis("Vertical") * speed);
		velocity.y = _rigidbody.velocity.y;
		_rigidbody.velocity = velocity;
		transform.Rotate(0f, Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, 0f);
	}
}
