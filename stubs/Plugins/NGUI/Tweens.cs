// Stands in for NGUI's UITweener, TweenPosition and TweenScale: the factor advances in real time each Update and is handed to OnUpdate.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style;
	public float duration = 1f;
	public int tweenGroup;
	float factor, dir = 1f, last;

	void OnEnable() { last = Time.realtimeSinceStartup; }

	void Update()
	{
		float now = Time.realtimeSinceStartup, dt = now - last;
		last = now;
		// The factor here always moves linearly in real time, while NGUI's tweener can follow game
		// time through ignoreTimeScale and shapes the factor with an animation curve and a delay.
		factor += (duration > 0f ? dt / duration : 1f) * dir;
		bool done = false;
		if (style == Style.Loop) { if (factor > 1f) factor -= Mathf.Floor(factor); }
		else if (style == Style.PingPong)
		{
			if (factor > 1f) { factor = 2f - factor; dir = -1f; }
			else if (factor < 0f) { factor = -factor; dir = 1f; }
		}
		else if (factor > 1f || factor < 0f) { factor = Mathf.Clamp01(factor); done = true; }
		OnUpdate(factor, done);
		if (done) enabled = false;
	}

	public void ResetToBeginning()
	{
		factor = dir < 0f ? 1f : 0f;
		OnUpdate(factor, false);
	}

	public void PlayForward()
	{
		dir = 1f;
		enabled = true;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f, bool isFinished) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f, bool isFinished) { transform.localScale = from * (1f - f) + to * f; }
}
