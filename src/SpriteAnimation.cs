/*
 * Steps a SpriteRenderer through the sprites array, showing each for deltaTime seconds, for
 * repeatCount passes or without end when loop is set. GetDefaults caches the renderer and its
 * first sprite, which Reset and Stop restore.
 */
using UnityEngine;
using System.Collections;

public class SpriteAnimation : EasedAbstractAnimation {
	[SerializeField]
	private Sprite[] sprites;

	[SerializeField]
	private bool loop;

	public float deltaTime;

	private SpriteRenderer spriteRenderer;
	private Sprite defaultSprite;

	private int repeatCount;

	public override void Stop() {
		StopAllCoroutines();
		Reset();
	}

	public void SetRendererEnabled(bool enabled) {
		spriteRenderer.enabled = enabled;
	}

	public void SetSprites(Sprite[] sprites) {
		if (sprites == null) {
			return;
		}

		this.sprites = sprites;
	}

	public void SetTime(float animationTime, int repeatCount = 1) {
		time = animationTime;
		// The total time is split evenly over the frames: 2 seconds with 8 sprites gives 0.25 s
		// each. Set the sprites first, since this divides by their count.
		deltaTime = time / sprites.Length;
		this.repeatCount = repeatCount;
	}

	public override void Reset() {
		spriteRenderer.sprite = defaultSprite;
	}
	
	protected override void GetDefaults() {
		spriteRenderer = GetComponent<SpriteRenderer>();
		defaultSprite = spriteRenderer.sprite;
	}

	protected override IEnumerator animate() {
		// Ends at once when no SpriteRenderer was cached.
		if (spriteRenderer == null)
			yield break;

		int animationCount = 0;

		while (true) {
			int count = 0;

			while (count < sprites.Length) {
				spriteRenderer.sprite = sprites[count];

				yield return new WaitForSeconds(deltaTime);

				count++;
			}

			animationCount++;
			// Without SetTime, repeatCount is 0, so one pass still plays before the break.
			if (loop == false && animationCount >= repeatCount) {
				break;
			} else {
				yield return null;
			}
		}
	}
}
