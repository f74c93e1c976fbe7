/*
 * Routes clicks and presses from the NGUI listener on this object. Clicks pass a global switch and
 * a 0.3 second throttle, then run DoAction and raise onClick with obj. Presses go to the
 * UIActionHandler singleton.
 */
using UnityEngine;
using jalriNor.Unity;
using jalriNor.UI;

public class NGUIClick : UIEvent
{
    public object obj;
    public delegate void OnClick(GameObject go, object obj);
    public event OnClick onClick;

    private void Awake()
    {
        UIEventListener listener = UIEventListener.Get(gameObject);
        listener.onClick += ButtonClick;
        listener.onPress += ButtonPressed;
    }
    /// <summary>
    /// Static, so an accepted click on any instance starts the quiet period for every instance.
    /// </summary>
    public static float sLastTime = 0;
    public static bool sIsEnable = true;

    private void ButtonClick(GameObject button)
    {
        if (!sIsEnable)
            return;
        // Clicks at 10.0 and 10.2 seconds are 0.2 apart, so the second is dropped; a click at
        // 10.35 runs.
        if (Time.realtimeSinceStartup - sLastTime > 0.3f)
        {
            sLastTime = Time.realtimeSinceStartup;
            DoAction();
            if (onClick != null)
                onClick(gameObject, obj);
        }
    }

    private void ButtonPressed(GameObject button, bool state)
    {
        if (!sIsEnable)
            return;
        SingletonScript<UIActionHandler>.Instance.HandlePressed(button, state);
    }

    public void ClearListener()
    {
        onClick = null;
    }
}
