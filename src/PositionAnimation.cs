/*
 * Moves the transform to moveTo over time with the chosen easing by waiting on a Tweener
 * coroutine, then invokes AfterEnd once it has finished.
 */
using UnityEngine;
using System.Collections;

public class PositionAnimation : TransformAnimation {
	[SerializeField]
	private Vector3 moveTo;

	public void SetParameters(Interpolate.EaseType easeType, float time, Vector3 moveTo) {
		base.SetParameters(easeType, time);
		this.moveTo = moveTo;
	}

	protected override IEnumerator animate() {
		yield return StartCoroutine(Tweener.MoveTo(transform, moveTo, time, easeType));

		if (events.AfterEnd != null) {
			events.AfterEnd.Invoke();
		}
	}
}
