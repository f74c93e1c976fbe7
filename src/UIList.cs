using UnityEngine;

/// <summary>
/// Vertical list: stacks its child rows downwards from y 0, each taking its UIWidthHeight height;
/// rows that are not visible are skipped.
/// </summary>
public class UIList : MonoBehaviour
{
	private bool _reposition;

	public void RepositionLater()
	{
		_reposition = true;
	}

	// After this frame's changes, and on the first frame the list is active again.
	void LateUpdate()
	{
		if (!_reposition)
			return;
		_reposition = false;
		float y = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform row = transform.GetChild(i);
			UIWidthHeight size = row.GetComponent<UIWidthHeight>();
			if (size && !size.isVisible)
				continue;
			row.localPosition = new Vector3(row.localPosition.x, y, row.localPosition.z);
			if (size)
				y -= size.height;
		}
	}
}
