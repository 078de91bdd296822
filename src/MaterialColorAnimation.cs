/*
 * Fades the material's color from the color it has when the coroutine starts toward colorTo, using
 * an eased factor, then invokes AfterEnd if one is set. GetDefaults records the color that Reset
 * puts back, and the Set overloads only store targets for the next run.
 */
using UnityEngine;
using System.Collections;

public class MaterialColorAnimation : EasedAbstractAnimation {
	[SerializeField]
	private Material material;

	[SerializeField]
	private Color colorTo;
	private Color defaultColor;

	public Color ColorTo {
		get {
			return colorTo;
		}
	}

	public void Set(Color colorTo) {
		this.colorTo = colorTo;
	}

	public void Set(Material material, Color colorTo) {
		this.material = material;
		this.colorTo = colorTo;
	}

	public void Set(Material material, Color colorTo, Interpolate.EaseType easeType) {
		this.material = material;
		this.colorTo = colorTo;
		this.easeType = easeType;
	}

	public override void Reset() {
		material.color = defaultColor;
	}

	protected override void GetDefaults() {
		defaultColor = material.color;
	}

	protected override IEnumerator animate() {
		Interpolate.Function ease = Interpolate.Ease(easeType);

		float currentTime = 0, factor = 0;
		// Starting from the current color, not defaultColor, lets a new run continue from wherever
		// the last one stopped.
		Color startColor = material.color;

		// Each frame adds the frame's duration to currentTime and asks ease for progress from 0 to
		// 1 over time, ending once factor reaches 1.
		while (factor < 1) {
			currentTime += Time.deltaTime;
			factor = ease(0, 1, currentTime, time);

			material.color = Color.Lerp(startColor, colorTo, factor);

			yield return null;
		}

		if (events.AfterEnd != null) {
			events.AfterEnd.Invoke();
		}
	}
}
