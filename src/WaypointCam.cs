/*
 * Collects this object's own Transform and all its children's into a static array that FlyCam
 * follows, and draws each one as a sphere gizmo.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour {
    
	public bool draw = true;
	public static Transform[] waypoints;
	public Color WaypointsColor = new Color(1, 0, 0, 1);
    
	void Awake(){
	    waypoints = gameObject.GetComponentsInChildren<Transform> ();
	}
	
	void OnDrawGizmos ()
	{
		if(draw)
		{
			// Read again on every gizmo pass so changes to the hierarchy show in the editor.
			waypoints = gameObject.GetComponentsInChildren<Transform> ();    
		   	foreach (Transform waypoint in waypoints) {  
				Gizmos.color = WaypointsColor;                                      
				Gizmos.DrawSphere(waypoint.position, 1f);
				Gizmos.color = WaypointsColor;
				Gizmos.DrawWireSphere(waypoint.position, 6);
			}
		}
	}
}
