// Stands in for NGUI's panels and layout (UIPanel, UIDrawCall, UITable, UIScrollView, UIDragScrollView, SpringPanel, UIAnchor, UIStretch, UIDragCamera, UIDraggableCamera).
using System.Collections.Generic;
using UnityEngine;

public class UIDrawCall
{
	public enum Clipping { None, SoftClip }
}

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping;
	public void SetDirty() { }
}

// Lays the active children out in name order, in rows of `columns` (0: one column), one cellSize apart.
public class UITable : MonoBehaviour
{
	public bool repositionNow;
	public int columns;
	public Vector2 cellSize = new Vector2(100f, 100f);

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
			if (transform.GetChild(i).gameObject.active) list.Add(transform.GetChild(i));
		list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int cols = columns > 0 ? columns : 1;
		for (int i = 0; i < list.Count; i++)
			list[i].localPosition = new Vector3(i % cols * cellSize.x, -(i / cols) * cellSize.y, list[i].localPosition.z);
	}
}

// Scrolls vertically: a drag moves the panel's transform; ResetPosition puts it back where it started.
public class UIScrollView : MonoBehaviour
{
	Vector3 start;
	void Awake() { start = transform.localPosition; }
	public void ResetPosition() { transform.localPosition = start; }
	internal void Drag(Vector2 delta) { if (enabled) transform.localPosition += new Vector3(0f, delta.y, 0f); }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
	void OnDrag(Vector2 delta) { if (scrollView != null) scrollView.Drag(delta); }
}

// While enabled, eases the panel's local position to target, then disables itself.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;

	void Update()
	{
		Vector3 p = Vector3.Lerp(transform.localPosition, target, 10f * Time.deltaTime);
		if (Vector3.Distance(p, target) < 0.5f) { p = target; enabled = false; }
		transform.localPosition = p;
	}
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
	public GameObject container;
}

public class UIStretch : MonoBehaviour
{
	public enum Style { None, Both }
	public Style style;
	public Vector2 relativeSize = Vector2.one;
	public GameObject container;
	public Camera uiCamera;
	public bool runOnlyOnce;
}

public class UIDraggableCamera : MonoBehaviour { }

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}
