/*
 * Cross-fades two sprite lists: alpha1 follows the tweened value and alpha2 follows its
 * complement, so their alphas always sum to 1.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tween the object's alpha.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Alphas")]
public class TweenAlphas : UITweener
{
    public List<UISprite> alpha1;

    public List<UISprite> alpha2;

    public float to;

    public float alpha;

    public float from = 1f;

    /// <summary>
    /// A value of 0.25 sets every alpha1 sprite to 0.25 and every alpha2 sprite to 0.75. Both lists
    /// must be non-null.
    /// </summary>
    public float offset
	{
        get
		{
			return alpha;
		}

		set
		{
            alpha = value;
            for( int i = 0; i < alpha1.Count; i++)
            {
                alpha1[i].alpha = alpha;
            }
            for (int j = 0; j < alpha2.Count; j++)
            {
                alpha2[j].alpha = 1 - alpha;
            }
		}
	}

    /// <summary>
    /// 播放时长
    /// </summary>
    public float dur = 0.9f;

    /// <summary>
    /// Forces ping-pong playback and copies dur into the base duration, so the duration set on the
    /// base class is overwritten.
    /// </summary>
    void Awake()
    {
        style = Style.PingPong;
        duration = dur;
    }

    protected override void OnUpdate(float factor, bool isFinished) { offset = from * (1f - factor) + to * factor; }
}
