// Stand-in for Unity's Collider, SphereCollider, BoxCollider, MeshCollider and Rigidbody.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>
		/// This box is computed even when the collider is disabled or its object is inactive, where
		/// Unity gives an empty box.
		/// </summary>
		public Bounds bounds { get { Physics.Shape s = GetShape(); return new Bounds(s.c, s.Extents() * 2f); } }

		internal Rigidbody Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal bool Live { get { return this && enabled && gameObject.activeInHierarchy; } }

		internal virtual Physics.Shape GetShape() { return Box(Vector3.zero, Vector3.zero); }

		internal Physics.Shape Box(Vector3 center, Vector3 size)
		{
			Transform t = transform;
			Vector3 ls = t.lossyScale, s = Vector3.Scale(size, ls) * 0.5f;
			Quaternion r = t.rotation;
			return new Physics.Shape { c = t.position + r * Vector3.Scale(center, ls), r = r, h = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) };
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;

		internal override Physics.Shape GetShape()
		{
			Vector3 s = transform.lossyScale;
			Physics.Shape b = Box(center, Vector3.zero);
			b.sphere = true;
			b.rad = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			return b;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		internal override Physics.Shape GetShape() { return Box(center, size); }
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		/// <summary>
		/// The mesh is treated as its bounding box here, not as its triangles as in Unity.
		/// </summary>
		internal override Physics.Shape GetShape() { return sharedMesh == null ? base.GetShape() : Box(sharedMesh.bounds.center, sharedMesh.bounds.size); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	}
}
