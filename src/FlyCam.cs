/*
 * Flies this object through the static WaypointCam.waypoints in order, turning toward the current
 * one and moving forward each frame, then looping back to the first.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour {
	
	public float rotateSpeed = 1;
	public float moveSpeed = 10;
	public float magnitudeMax = 10;   
	private int currentWaypoint = 0;     
	
	void Update ()
	{
		if(WaypointCam.waypoints.Length >0)
		{
			Vector3 displacement = transform.InverseTransformPoint(WaypointCam.waypoints[currentWaypoint].position);   
			Vector3 target = WaypointCam.waypoints[currentWaypoint].position;
			Quaternion targetRotation = Quaternion.LookRotation(target - transform.position); 
			// The Slerp fraction is deltaTime times rotateSpeed, so 0.02 × 1 turns 2% of the
			// remaining angle each frame.
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotateSpeed);
			
			Vector3 forwardDirection = transform.TransformDirection(Vector3.forward);
			transform.position += forwardDirection * moveSpeed * Time.deltaTime;
			
			// Moves to the next waypoint once the current one is within magnitudeMax units,
			// measured in local space before this frame's turn and move.
			if(displacement.magnitude < magnitudeMax) {    
				currentWaypoint++;                                      
				if(currentWaypoint >= WaypointCam.waypoints.Length) {   
				  currentWaypoint = 0;                                  
				}                                                          
      		}
		}
	}
}
