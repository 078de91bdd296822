/*
 * Plays legacy Animation clips and keeps a state that AnimalAi reads to choose its pace. It starts
 * in Walking and calls Idle on a repeating timer. Idle runs a coroutine that plays a random idle
 * clip and then returns to Walk or Run. Die stops both the coroutine and the timer, plays the
 * death clip and fires an optional callback.
 */
using System.Collections;
using UnityEngine;

public class AnimalAnimationController : MonoBehaviour
{
	[SerializeField] string _dieAnimation;
	[SerializeField] string _walkAnimation;
	[SerializeField] string _runAnimation;
	[SerializeField] string[] _idleAnimations;

	System.Action _onDie;

	AnimalAnimationState _animationState;
	Animation _animation;
	public float idleStart = 5.0f;
	public float idleNext = 15.0f;

	public float DieAnimationLength
	{
		get
		{
			if (string.IsNullOrEmpty(_dieAnimation))
				return 0.0f;
			return _animation.GetClip(_dieAnimation).length;
		}
	}

	public AnimalAnimationState AnimationState
	{
		get { return _animationState; }
	}

	public void SetOnDieAction(System.Action onDie)
	{
		_onDie = onDie;
	}

	public void Die()
	{
		StopCoroutine("playIdle");
		CancelInvoke("Idle");
		// Stopping the timer and the idle coroutine first keeps either from switching back to
		// walking over the death clip.
		_animationState = AnimalAnimationState.Died;
		_animation.Play(_dieAnimation);
		if (_onDie != null)
			_onDie();
	}

	public void Walk()
	{
		_animation.Play(_walkAnimation);
		_animationState = AnimalAnimationState.Walking;
	}

	public void Run()
	{
		// Stopping a pending idle keeps it from restoring Walk over the run.
		StopCoroutine("playIdle");
		_animation.Play(_runAnimation);
		_animationState = AnimalAnimationState.Running;
	}

	public void Idle()
	{
		if (_animationState == AnimalAnimationState.None || _animationState == AnimalAnimationState.Died)
			return;

		StartCoroutine("playIdle");
	}

	IEnumerator playIdle()
	{
		// The earlier state is kept so it can be resumed after the clip; an earlier Idle state
		// matches no case and stays idle.
		var currentState = _animationState;
		_animationState = AnimalAnimationState.Idle;

		var idleIndex = Random.Range(0, _idleAnimations.Length);
		_animation.Play(_idleAnimations[idleIndex]);

		// Waits for the whole clip plus 0.1 seconds.
		yield return new WaitForSeconds(_animation.GetClip(_idleAnimations[idleIndex]).length + 0.1f);

		switch (currentState)
		{
				case AnimalAnimationState.Running:
					Run();
					break;
				case AnimalAnimationState.Walking:
					Walk();
					break;
		}
	}

	private void Start()
	{
		_animation = GetComponent<Animation>();
		_animationState = AnimalAnimationState.Walking;

		if(_idleAnimations.Length > 0)
			InvokeRepeating("Idle", idleStart, Random.Range(idleNext - idleNext * 0.25f, idleNext + idleNext * 0.25f));
	}
}
