// Stand-in for Unity's Renderer, MeshRenderer, TrailRenderer, LineRenderer, MeshFilter, Mesh, Material and Shader: they hold their values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		Material own;

		// As in Unity, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (own == null || own != sharedMaterial) sharedMaterial = own = sharedMaterial != null ? new Material(sharedMaterial) : new Material(Shader.Find("Diffuse"));
				return own;
			}
			set { sharedMaterial = own = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		/// <summary>
		/// Hands back the shared mesh itself. Unity gives the filter its own copy on the first
		/// read.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		int[] tris = new int[0];
		public Vector2[] uv;
		public Vector3[] normals;
		internal Bounds bounds;

		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }

		// Assigning triangles recalculates the bounds, as in Unity.
		public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); RecalculateBounds(); } }

		public void RecalculateBounds()
		{
			bounds = new Bounds();
			if (verts.Length > 0) bounds = new Bounds(verts[0], Vector3.zero);
			foreach (Vector3 v in verts) bounds.Encapsulate(v);
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }

		internal Material(Material m) : this(m.shader)
		{
			name = m.name;
			color = m.color;
			mainTexture = m.mainTexture;
			values = new Dictionary<string, object>(m.values);
		}

		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetVector(string name, Vector4 value) { values[name] = value; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
}
