/*
 * Raises onScare whenever a collider tagged "Vehicle" enters this sphere trigger.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(SphereCollider))]
public class ScareTrigger : MonoBehaviour {
	public UnityEvent onScare;

	private void OnTriggerEnter(Collider col) {
		if( col.CompareTag("Vehicle") ) {
			onScare.Invoke();
		}
	}
}
