/*
 * Connects an animal's hit zones and scare trigger to outside callbacks, and on the first lethal
 * hit turns the animal into a limp body that can no longer be targeted. It also snaps the animal
 * onto ground below it at start and whenever physics moves it upward.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class AnimalController : MonoBehaviour {
	[SerializeField]
	private AnimalAnimationController _animationController;
	[SerializeField]
	private AnimalAi _aiController;
	[SerializeField]
	private Hit_Body[] _hits;
	[SerializeField]
	private ScareTrigger _scareTrigger;

	private bool _died = false;

	private Rigidbody _rigidBody;
	private Action<Hit_Body> onDie;

	public void Initialise( Action<Hit_Body> OnDie, Action onScare ) {
		// Hit zones are collected again from the children, replacing any serialized list, and each
		// one sends its death to OnAnimalDie.
		_hits = GetComponentsInChildren<Hit_Body>();

		onDie = OnDie;
		foreach( var hit in _hits ) {
			hit.AddDieEvent(OnAnimalDie);
		}

		if( onScare != null ) {
			_scareTrigger.onScare.AddListener(
				delegate {
					onScare();
					_animationController.Run();
				});
		}
	}

	private void OnAnimalDie(Hit_Body hitBody) {
		// Several hit zones can report a death, but only the first one counts.
		if( _died ) {
			return;
		}

		_died = true;
		// A dead animal is no longer a target for the arrow.
		gameObject.tag = "Untagged";
		onDie( hitBody );
		_animationController.Die();

		// This uses _rigidBody, which is set in Start, so a death can only be handled after Start
		// has run.
		_rigidBody.useGravity = false;

		var colliders = GetComponentsInChildren<Collider>();
		foreach( var collider in colliders ) {
			collider.enabled = false;
		}

		this.enabled = false;
	}

	private void PlaceOnGround() {
		RaycastHit groundHit;
		if( Physics.Raycast(transform.position, -Vector3.up, out groundHit) ) {
			if( groundHit.collider.CompareTag("Ground") ) {
				transform.position = groundHit.point;
			}
		}
	}

	private void Start() {
		_rigidBody = GetComponent<Rigidbody>();
		PlaceOnGround();
	}

	private void FixedUpdate() {
		// Any upward motion puts the animal back on the ground point below it.
		if( _rigidBody.velocity.y > 0f ) {
			PlaceOnGround();
		}
	}
}
