/*
 * Interpolates the relativeSize of the UIStretch on the same object; without one, the tween does
 * nothing.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Stretch")]
public class TweenStretch : UITweener
{
    public Vector2 from;
    public Vector2 to;

    private UIStretch stretch;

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

    void Awake()
    {
        stretch = GetComponent<UIStretch>();
    }

    /// <summary>
    /// A factor of 0.25 from (1,1) to (0,0) sets the size to (0.75,0.75).
    /// </summary>
    protected override void OnUpdate(float factor, bool isFinished) { offset = from * (1f - factor) + to * factor; }
}
