using UnityEngine;

/// <summary>
/// A ripple on a wall where the ball hits it, as MyWaveTexture makes on its quad.
/// </summary>
public class CubeHitEffect : MonoBehaviour
{
	public float maxTime = 0.12f;

	private float waveStartTime = -100;

	void Update()
	{
		float curTime = Time.time - waveStartTime;
		renderer.material.SetFloat("_MoveTime", curTime > maxTime ? 1000 : curTime);
	}

	/// <summary>
	/// The ripple starts at the hit point in the unit cube's own space, 0..1 on each axis.
	/// </summary>
	public void HitTxture(Vector3 point)
	{
		Vector3 pos = transform.worldToLocalMatrix.MultiplyPoint(point);
		renderer.material.SetVector("_StartPos", pos + new Vector3(0.5f, 0.5f, 0.5f));
		waveStartTime = Time.time;
	}
}
