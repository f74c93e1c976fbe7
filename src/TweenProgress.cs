/*
 * Interpolates the fillAmount of the UISprite on the same object; without one, the tween does
 * nothing.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Progress")]
public class TweenProgress : UITweener
{
    public float from;
    public float to;

    private UISprite sprite;

    /// <summary>
    /// Tween's current value.
    /// </summary>
    public float offset
    {
        get
        {
            if (sprite != null)
                return sprite.fillAmount;

            return 0;
        }

        set
        {
            if (sprite != null)
                sprite.fillAmount = value;
        }
    }

    void Awake()
    {
        sprite = GetComponent<UISprite>();
    }

    protected override void OnUpdate(float factor, bool isFinished) { offset = from * (1f - factor) + to * factor; }
}
