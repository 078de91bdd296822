/*
 * Gives a mesh top-down planar UVs, and also runs in edit mode.
 */
using UnityEngine;
[ExecuteInEditMode]
public class RoadCreator : MonoBehaviour {
   
	public void UnwrapMesh (Mesh inMesh){
		Vector3[] vertices = inMesh.vertices;
		Vector2[] uvs = new Vector2[vertices.Length];
		for (int i = 0; i < vertices.Length; i++) {
			// Uses local x and z as u and v, dropping height.
			uvs[i] = new Vector2(vertices[i].x, vertices[i].z);
		}
		inMesh.uv = uvs;
	}
}
