/*
 * Scales the transform to scaleTo over time through a Tweener coroutine with the chosen easing,
 * then invokes AfterEnd.
 */
using UnityEngine;
using System.Collections;

public class TransformScaleAnimation : TransformAnimation {
	[SerializeField]
	private Vector3 scaleTo;

	public void SetParameters(Interpolate.EaseType easeType, float time, Vector3 scaleTo) {
		base.SetParameters(easeType, time);
		this.scaleTo = scaleTo;
	}

	protected override IEnumerator animate () {
		yield return StartCoroutine(Tweener.ScaleTransformTo(transform, scaleTo, time, easeType));

		if (events.AfterEnd != null) {
			events.AfterEnd.Invoke();
		}
	}
}
