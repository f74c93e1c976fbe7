// Stand-in for Unity's Camera: holds its settings and projects between screen and world; renders nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public RenderTexture targetTexture;

		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }

		// The enabled camera tagged MainCamera, else the first enabled one.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (!c.enabled) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		public static Camera mainCamera { get { return main; } }

		public void Render() { }

		float W { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		float H { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		// Half the view's width and height: at unit distance for a perspective camera, in world units for an orthographic one.
		Vector2 Half
		{
			get
			{
				float y = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				return new Vector2(y * W / H, y);
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Transform t = transform;
			Quaternion r = t.rotation;
			Vector2 h = Half;
			Vector3 off = r * new Vector3((position.x / W * 2f - 1f) * h.x, (position.y / H * 2f - 1f) * h.y, 0f);
			Vector3 fwd = r * Vector3.forward;
			return orthographic ? new Ray(t.position + off, fwd) : new Ray(t.position, fwd + off);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 h = Half;
			float d = orthographic ? 1f : l.z;
			return new Vector3((l.x / (d * h.x) + 1f) * 0.5f * W, (l.y / (d * h.y) + 1f) * 0.5f * H, l.z);
		}
	}
}
