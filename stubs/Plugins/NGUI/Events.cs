// Stands in for NGUI's event side (UICamera, UIEventListener, NGUITools): the host delivers OnPress/OnClick/OnDrag through UICamera.Notify.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch { public Vector2 pos, delta; }

	public static Camera currentCamera;
	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -1;
	static readonly Dictionary<int, MouseOrTouch> touches = new Dictionary<int, MouseOrTouch>();

	public static MouseOrTouch GetTouch(int id)
	{
		MouseOrTouch t;
		if (!touches.TryGetValue(id, out t)) touches[id] = t = new MouseOrTouch();
		return t;
	}

	// The camera that draws go and takes its events: the UICamera above go, else any UICamera, else the main camera.
	public static Camera CameraFor(GameObject go)
	{
		UICamera uc = null;
		for (Transform p = go.transform; p != null && uc == null; p = p.parent) uc = p.GetComponent<UICamera>();
		if (uc == null) uc = Object.FindObjectOfType(typeof(UICamera)) as UICamera;
		return uc != null ? uc.GetComponent<Camera>() : Camera.main;
	}

	// Host-facing: sends funcName(arg) to go as the mouse touch (id -1) of its event camera (CameraFor);
	// OnPress(true) puts the touch on go's screen point, OnDrag(delta) moves it.
	public static void Notify(GameObject go, string funcName, object arg)
	{
		currentCamera = CameraFor(go);
		currentTouchID = -1;
		currentTouch = GetTouch(-1);
		currentTouch.delta = arg is Vector2 ? (Vector2)arg : Vector2.zero;
		if (funcName == "OnPress" && (bool)arg && currentCamera != null)
			currentTouch.pos = currentCamera.WorldToScreenPoint(go.transform.position);
		currentTouch.pos += currentTouch.delta;
		go.SendMessage(funcName, arg, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool pressed) { if (onPress != null) onPress(gameObject, pressed); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}

public static class NGUITools
{
	public static void DestroyImmediate(Object obj) { Object.DestroyImmediate(obj); }
}
