/*
 * Builds, at Start, a flat 1-by-1 mesh in the XZ plane with one corner at the object's origin,
 * upward normals and full 0..1 UVs. It then adds a MeshFilter and a MeshRenderer with a new green
 * Diffuse material.
 */
using UnityEngine;

public class Quad : MonoBehaviour 
{
	public static float QuadSize = 1;
	private float m_width = QuadSize;
	private float m_length = QuadSize;
	// Use this for initialization
	void Start () 
	{
		CreateQuad();
	}
	
	public void CreateQuad()
	{
		Vector3[] vertics = new Vector3[4];
		Vector3[] normals = new Vector3[4];
		Vector2[] uvs = new Vector2[4];
		
		vertics[0] = new Vector3(0, 0, 0);
		uvs[0] = new Vector2(0, 0);
		normals[0] = Vector3.up;
		
		vertics[1] = new Vector3(0, 0, m_length);
		uvs[1] = new Vector2(0, 1);
		normals[1] = Vector3.up;
		
		vertics[2] = new Vector3(m_width, 0, m_length);
		uvs[2] = new Vector2(1, 1);
		normals[2] = Vector3.up;
		
		vertics[3] = new Vector3(m_width, 0, 0);
		uvs[3] = new Vector2(1, 0);
		normals[3] = Vector3.up;
		
		int[] triangles = new int[6];
		// Both triangles wind clockwise seen from above, which Unity treats as front faces, so the
		// quad is visible from +Y.
		triangles[0] = 0;
		triangles[1] = 1;
		triangles[2] = 2;
		
		triangles[3] = 0;
		triangles[4] = 2;
		triangles[5] = 3;
		
		Mesh mesh = new Mesh();
		mesh.vertices = vertics;
		mesh.normals = normals;
		mesh.uv = uvs;
		mesh.triangles = triangles;
		mesh.RecalculateBounds();
		
		// Each call adds new components; Start calls it once.
		MeshFilter filter = gameObject.AddComponent<MeshFilter>();
		if(filter != null)
		{
			filter.sharedMesh = mesh;
		}
		MeshRenderer meshRenderer= gameObject.AddComponent<MeshRenderer>();
		
		Shader shader = Shader.Find("Diffuse");
		meshRenderer.sharedMaterial = new Material(shader);
		meshRenderer.sharedMaterial.color = Color.green;
	}
}
