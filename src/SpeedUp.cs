/*
 * Speed-up notice that stays hidden until a SpeedUp string event arrives. It then moves its anchor
 * from startPos to endPos over duration seconds and hides; other strings are ignored.
 */
using UnityEngine;
using jalriNor.Unity;

public class SpeedUp : MonoBehaviour
{
    void Awake()
    {
        uiAnchor = GetComponent<UIAnchor>();
        // Registration happens before the object is hidden and lasts until it is destroyed.
        EventManager.Instance.Register<string>(ShowSpeedUp);
        gameObject.SetActiveRecursively(false);
    }

    void OnDestroy()
    {
        EventManager.Instance.Unregister<string>(ShowSpeedUp);
    }

    private bool show = false;
    private UIAnchor uiAnchor;
    private float time = 0;

    public float startPos = 0.45f;
    public float endPos = 0.55f;
    public float duration = 1f;

    private void ShowSpeedUp(string str)
    {
        if (!str.Equals("SpeedUp"))
            return;
        show = true;
        time = 0;
        gameObject.SetActiveRecursively(true);
        uiAnchor.relativeOffset.y = startPos;
    }

    void Update()
    {
        if (show)
        {
            time = time + Time.deltaTime;
            if( time > duration )
            {
                show = false;
                gameObject.SetActiveRecursively(false);
            }
            else
            {
                // With the defaults, half a second in gives 0.45 + 0.1 × 0.5 = 0.5.
                float value = (endPos - startPos) * time / duration;
                uiAnchor.relativeOffset.y = startPos + value;
            }
        }
    }
}
