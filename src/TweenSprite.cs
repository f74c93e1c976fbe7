/*
 * Swaps target's sprite name from from to to at the tween's halfway point.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Sprite")]
public class TweenSprite : UITweener
{

    public UISprite target;
    public string from;
    public string to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (isFinished)
        {
            target.spriteName = to;
        }else
        {
            // A factor of 0.49 shows from and 0.5 shows to; a finished tween always shows to.
            // target must be assigned.
            if (factor < 0.5f)
            {
                target.spriteName = from;
            }
            else
            {
                target.spriteName = to;
            }
        }
    }
}
