/*
 * Jitters the local rotation around the saved start angles every frame while enabled. Play and
 * Stop only toggle enabled.
 */
using UnityEngine;

public class PerlinNoise : AbstractAnimation {
	[SerializeField]
	private float deltaAngle;

	[SerializeField]
	private Vector3 axis;

	[SerializeField]
	private float speed;

	private Vector3 startAngles;

	protected override void GetDefaults() {
		startAngles = transform.localEulerAngles;
	}

	public override void Reset() {
		transform.localEulerAngles = startAngles;
	}

	public override void Stop() {
		enabled = false;
	}

	public override void Play() {
		enabled = true;
	}

	void Update() {
		Vector3 angle = startAngles;
		// A new random target is picked each frame; axis (0,0,1) with deltaAngle 5 aims Z within 5
		// degrees of its start.
		angle += axis * Random.Range(-deltaAngle, deltaAngle);
		// Lerping by Time.deltaTime * speed moves only part way toward each target, which smooths
		// the jitter.
		transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(angle), Time.deltaTime * speed);
	}
}
