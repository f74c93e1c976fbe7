/*
 * Interpolates the relativeOffset of the UIAnchor on the same object; without one, the tween does
 * nothing.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Anchor")]
public class TweenAnchor : UITweener
{
    public Vector2 from;
    public Vector2 to;

    private UIAnchor anchor;

    public Vector2 offset
    {
        get
        {
            if (anchor != null)
                return anchor.relativeOffset;
            return Vector2.zero;
        }

        set
        {
            if (anchor != null)
                anchor.relativeOffset = value;
        }
    }

    void Awake()
    {
        anchor = GetComponent<UIAnchor>();
    }

    /// <summary>
    /// A factor of 0.5 between (0,0) and (0.2,-0.1) sets the offset to (0.1,-0.05).
    /// </summary>
    protected override void OnUpdate(float factor, bool isFinished) { offset = from * (1f - factor) + to * factor; }
}
