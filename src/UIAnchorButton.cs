/*
 * Shifts a UIAnchor's relative offset by a fixed amount while a target object is pressed and
 * restores it on release, giving a pushed-in look. Both positions are computed once in Start.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Anchor Button")]
public class UIAnchorButton : MonoBehaviour
{
    public GameObject targetGo;
    public UIAnchor targetAnchor;
    public Vector2 offset = new Vector2(0.02f, -0.010f);
    public Vector2 normalAnchor;
    public Vector2 pressedAnchor;

    void Start()
    {
        if (targetGo == null)
        {
            targetGo = gameObject;
        }

        // Both targets default to this object, and an anchor is required because its offset is
        // read next.
        if (targetAnchor == null)
        {
            targetAnchor = GetComponent<UIAnchor>();
        }
        // Captured once, so later changes to the anchor's offset are undone on the next press.
        normalAnchor = targetAnchor.relativeOffset;
        // With a normal offset of (0.1, 0.2), the default shift gives (0.12, 0.19).
        pressedAnchor = normalAnchor + offset;

        UIEventListener.Get(targetGo).onPress += OnGoPress;
    }

    void OnDestroy()
    {
        if (targetGo)
        {
            // Removes the handler so the target's listener no longer calls into a destroyed
            // component.
            UIEventListener.Get(targetGo).onPress -= OnGoPress;
        }
    }

    public void OnGoPress(GameObject go, bool pressed)
    {
        if (pressed)
        {
            targetAnchor.relativeOffset = pressedAnchor;
        }
        else
        {
            targetAnchor.relativeOffset = normalAnchor;
        }
    }
}
