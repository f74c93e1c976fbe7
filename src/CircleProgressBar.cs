using UnityEngine;

/// <summary>
/// Round gauge: a radially filled sprite.
/// </summary>
public class CircleProgressBar : MonoBehaviour
{
	public UISprite sprite;

	public void SetPercent(float percent)
	{
		sprite.fillAmount = Mathf.Clamp(percent, 0, 1);
	}
}
