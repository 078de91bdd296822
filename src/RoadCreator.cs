using UnityEngine;
/// <summary>
/// Lets this component's Unity callbacks run in the editor as well as in play mode.
/// </summary>
[ExecuteInEditMode]
public class RoadCreator : MonoBehaviour {
   
	public void UnwrapMesh (Mesh inMesh){
	}
}
