/*
 * Moves the animal forward every frame at a pace set by the animation controller's state, and in
 * the physics step turns it by a random yaw when a forward ray hits something not tagged Animal.
 */
using UnityEngine;

public class AnimalAi : MonoBehaviour
{
	public float speed;

	public float obstacleRange;

	public float rayRadius;

	public LayerMask groundLayer;

	private AnimalAnimationController _animationController;

	private void Start()
	{
		_animationController = GetComponent<AnimalAnimationController>();
		transform.position += Vector3.up * 1.0f;
	}

	private void Update()
	{
		if (_animationController.AnimationState == AnimalAnimationState.Walking)
		{
			transform.position += transform.forward * speed * Time.deltaTime;
		}
		else if (_animationController.AnimationState ==
		         AnimalAnimationState.Running)
		{
			// Running moves at twice the walking pace, so a speed of 3 gives 6 units per second.
			transform.position += transform.forward * speed * Time.deltaTime * 2.0f;
		}
	}

	private void FixedUpdate()
	{
		RaycastHit hit;
		if (Physics.Raycast(transform.position + transform.up * 0.5f, transform.forward, out hit, obstacleRange))
		{
			// Hits on a collider whose root is this animal are ignored, so its own colliders never
			// cause a turn.
			if (hit.transform.root == transform)
				return;

			if (hit.transform.tag != "Animal")
			{
				// This is the integer overload, so the turn is a whole number of degrees from -180
				// to 179.
				var randValue = Random.Range(-180, 180);
				transform.Rotate(0.0f, randValue, 0.0f);
			}
		}
	}
}
