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
		GameObject currentGameObject = gameObject;
		MeshFilter meshFilter = currentGameObject.GetComponent<MeshFilter>();
		GUI_Implementation currentScript = currentGameObject.GetComponent<GUI_Implementation>();
		// Vertices go first because Unity rejects triangle indices beyond the current vertex
		// count.
		meshFilter.mesh.vertices = currentScript.points;
		meshFilter.mesh.triangles = currentScript.triangles;
		meshFilter.mesh.uv = currentScript.uvs;
		meshFilter.mesh.normals = currentScript.normals;
	}
	
}
