// Stand-in for the sniper kit (Hit_Body, GunHanddle, AS_ActionCamera, AS_Environment, FPSController).
using System;
using System.Collections;
using UnityEngine;

public class Hit_Body : MonoBehaviour {
	public HitType hitType;

	Action<Hit_Body> _onDie;

	public void AddDieEvent(Action<Hit_Body> onDie) {
		_onDie += onDie;
	}

	public void Hit() {
		_onDie?.Invoke(this);
	}
}

[Serializable]
public class Gun {
	public bool Zooming;
	public int Ammo = 30;

	public void Reload() {
		Ammo = 30;
	}
}

public class GunHanddle : MonoBehaviour {
	public float Zoom;
	public Gun CurrentGun = new Gun();

	[SerializeField]
	Transform _view;

	Action _onShoot;

	public void SetShootAction(Action onShoot) {
		_onShoot = onShoot;
	}

	public void ZoomAdjust(float delta) {
		Zoom = delta;
	}

	public void Shoot() {
		_onShoot?.Invoke();
		if (CurrentGun.Ammo > 0) CurrentGun.Ammo--;
		Transform view = _view != null ? _view : transform;
		RaycastHit hit;
		if (!Physics.Raycast(view.position, view.forward, out hit)) return;
		Hit_Body body = hit.collider.GetComponent<Hit_Body>();
		if (body == null) return;
		AS_ActionCamera actionCamera = FindObjectOfType<AS_ActionCamera>();
		if (actionCamera != null) actionCamera.ShowKill();
		body.Hit();
	}
}

public class AS_ActionCamera : MonoBehaviour {
	public bool paused;

	Action _onStart, _onEnd;

	public void SetActionPresetHandlers(Action onStart, Action onEnd) {
		_onStart = onStart;
		_onEnd = onEnd;
	}

	public void ShowKill() {
		if (!paused) StartCoroutine(Play());
	}

	IEnumerator Play() {
		_onStart?.Invoke();
		yield return new WaitForSeconds(1f);
		_onEnd?.Invoke();
	}
}

public class AS_Environment {
}

public class FPSController : MonoBehaviour {
	public float sensitivity = 90f;

	Vector2 _aim;

	public void Aim(Vector2 aim) {
		_aim = aim;
	}

	void Update() {
		if (_aim == Vector2.zero) return;
		Vector3 angles = transform.eulerAngles;
		angles.x -= _aim.y * sensitivity * Time.deltaTime;
		angles.y += _aim.x * sensitivity * Time.deltaTime;
		transform.eulerAngles = angles;
	}
}
