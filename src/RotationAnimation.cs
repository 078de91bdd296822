/*
 * Waits on Tweener.rotateByEuler with rotateTo, time and easing, then invokes AfterEnd.
 * SetParameters hands easing and time to the base before storing the target.
 */
using UnityEngine;
using System.Collections;

public class RotationAnimation : EasedAbstractAnimation {
	[SerializeField]
	private Vector3 rotateTo;

	public void SetParameters(Interpolate.EaseType easeType, float time, Vector3 rotateTo) {
		base.SetParameters(easeType, time);
		this.rotateTo = rotateTo;
	}

	protected override IEnumerator animate() {
		yield return StartCoroutine(Tweener.rotateByEuler(transform, rotateTo, time, easeType));

		if (events.AfterEnd != null) {
			events.AfterEnd.Invoke();
		}
	}
}
