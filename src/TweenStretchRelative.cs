/*
 * Treats from and to as per-axis multipliers of the UIStretch relative size captured in Start,
 * instead of absolute sizes.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Stretch Relative")]
public class TweenStretchRelative : UITweener
{
    public Vector2 from;
    public Vector2 to;

    public UIStretch stretch;
    public Vector2 origRelativeSize;
    Vector2 result;
    Vector2 temp;
    public Vector2 offset
    {
        get
        {
            if (stretch != null)
                return stretch.relativeSize;
            return Vector2.zero;
        }

        set
        {
            if (stretch != null)
                stretch.relativeSize = value;
        }
    }
    /// <summary>
    /// Replaces any assigned stretch with the one on this object. The object needs a UIStretch, or
    /// reading its size throws.
    /// </summary>
    void Start()
    {
        stretch = GetComponent<UIStretch>();
        origRelativeSize = stretch.relativeSize;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        result = from * (1f - factor) + to * factor;
        // With an original size of (0.5, 0.4) and an interpolated (2, 1), the stretch becomes
        // (1.0, 0.4).
        temp.x = result.x * origRelativeSize.x;
        temp.y = result.y * origRelativeSize.y;
        offset = temp;
    }
}
