/*
 * Copies the serialized vertex, triangle, UV and normal arrays into this object's MeshFilter mesh
 * when it wakes.
 */
using UnityEngine;

public class GUI_Implementation : MonoBehaviour {

	public Vector3[] points;
	public int[] triangles;
	public Vector2[] uvs;
	public Vector3[] normals;
	
	
	////called before start
	void Awake(){
		MeshFilter meshFilter = GetComponent<MeshFilter>();
		// Vertices go first because Unity rejects triangle indices beyond the current vertex
		// count.
		meshFilter.mesh.vertices = points;
		meshFilter.mesh.triangles = triangles;
		meshFilter.mesh.uv = uvs;
		meshFilter.mesh.normals = normals;
	}
	
}
