/*
 * Shows a text notice that starts hidden. After ShowFloatNotify is called, it moves its anchor
 * offset from startPos to endPos over duration seconds and then hides again.
 */
using UnityEngine;

public class FloatNotify: MonoBehaviour
{
    public UILabel lbContent;

    void Awake()
    {
        uiAnchor = GetComponent<UIAnchor>();
        gameObject.SetActiveRecursively(false);
    }

    private bool show = false;
    private UIAnchor uiAnchor;
    private float time = 0;

    public float startPos = 0.45f;
    public float endPos = 0.55f;
    public float duration = 3f;

    public void ShowFloatNotify( string str )
    {
        lbContent.text = str;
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
            if (time > duration)
            {
                show = false;
                gameObject.SetActiveRecursively(false);
            }
            else
            {
                // The move is linear: with the defaults, 1.5 of 3 seconds in gives 0.45 + 0.1 ×
                // 0.5 = 0.5.
                float value = (endPos - startPos) * time / duration;
                uiAnchor.relativeOffset.y = startPos + value;
            }
        }
    }
}
