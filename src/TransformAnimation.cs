/*
 * Base for transform tweens: GetDefaults captures local position, rotation and scale, and Reset
 * writes all three back. Its own animate yields nothing, so subclasses override it to move.
 */
using UnityEngine;
using System.Collections;

public class TransformAnimation : EasedAbstractAnimation {
	protected Vector3 startPosition;
	protected Vector3 startScale;
	protected Quaternion startRotation;

	public override void Reset() {
		transform.localRotation = startRotation;
		transform.localPosition = startPosition;
		transform.localScale = startScale;
	}

	protected override void GetDefaults() {
		startPosition = transform.localPosition;
		startRotation = transform.localRotation;
		startScale = transform.localScale;
	}

	protected override IEnumerator animate() {
		yield break;
	}
}
