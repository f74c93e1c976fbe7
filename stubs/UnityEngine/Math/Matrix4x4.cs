// Stand-in for Unity's Matrix4x4 (column vectors: M * v).
namespace UnityEngine
{
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;
		float[] A() { return new[] { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 }; }
		static Matrix4x4 M(float[] a)
		{
			return new Matrix4x4 { m00 = a[0], m01 = a[1], m02 = a[2], m03 = a[3], m10 = a[4], m11 = a[5], m12 = a[6], m13 = a[7],
				m20 = a[8], m21 = a[9], m22 = a[10], m23 = a[11], m30 = a[12], m31 = a[13], m32 = a[14], m33 = a[15] };
		}
		public static Matrix4x4 TRS(Vector3 t, Quaternion q, Vector3 s)
		{
			Vector3 r = q * new Vector3(s.x, 0f, 0f), u = q * new Vector3(0f, s.y, 0f), f = q * new Vector3(0f, 0f, s.z);
			return new Matrix4x4 { m00 = r.x, m10 = r.y, m20 = r.z, m01 = u.x, m11 = u.y, m21 = u.z, m02 = f.x, m12 = f.y, m22 = f.z, m03 = t.x, m13 = t.y, m23 = t.z, m33 = 1f };
		}
		public Matrix4x4 inverse
		{
			get
			{
				float[] a = A(), b = new float[16];
				for (int i = 0; i < 4; i++) b[i * 5] = 1f;
				for (int c = 0; c < 4; c++)
				{
					int p = c;
					for (int r = c + 1; r < 4; r++) if (Mathf.Abs(a[r * 4 + c]) > Mathf.Abs(a[p * 4 + c])) p = r;
					if (a[p * 4 + c] == 0f) return new Matrix4x4();
					for (int k = 0; k < 4; k++) { (a[c * 4 + k], a[p * 4 + k]) = (a[p * 4 + k], a[c * 4 + k]); (b[c * 4 + k], b[p * 4 + k]) = (b[p * 4 + k], b[c * 4 + k]); }
					float d = a[c * 4 + c];
					for (int k = 0; k < 4; k++) { a[c * 4 + k] /= d; b[c * 4 + k] /= d; }
					for (int r = 0; r < 4; r++)
					{
						float f = a[r * 4 + c];
						if (r != c) for (int k = 0; k < 4; k++) { a[r * 4 + k] -= f * a[c * 4 + k]; b[r * 4 + k] -= f * b[c * 4 + k]; }
					}
				}
				return M(b);
			}
		}
		public Vector3 MultiplyPoint(Vector3 v) { return MultiplyPoint3x4(v) / (m30 * v.x + m31 * v.y + m32 * v.z + m33); }
		public Vector3 MultiplyPoint3x4(Vector3 v) { return MultiplyVector(v) + new Vector3(m03, m13, m23); }
		public Vector3 MultiplyVector(Vector3 v) { return new Vector3(m00 * v.x + m01 * v.y + m02 * v.z, m10 * v.x + m11 * v.y + m12 * v.z, m20 * v.x + m21 * v.y + m22 * v.z); }
		public static Matrix4x4 operator *(Matrix4x4 x, Matrix4x4 y)
		{
			float[] a = x.A(), b = y.A(), c = new float[16];
			for (int i = 0; i < 16; i++) for (int k = 0; k < 4; k++) c[i] += a[i / 4 * 4 + k] * b[k * 4 + i % 4];
			return M(c);
		}
	}
}
