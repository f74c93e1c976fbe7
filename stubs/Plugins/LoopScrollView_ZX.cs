// Stands in for the LoopScrollView_ZX list plug-in: shows item objects for the first indexes and calls back for each shown item and each click.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoopScrollView_ZX : MonoBehaviour
{
	public int visibleCount = 10;
	public float itemSize = 100f;
	bool vertical;
	int count;
	Action<GameObject, int> onUpdate, onClick;
	readonly List<GameObject> items = new List<GameObject>();

	public void Init(bool vertical) { this.vertical = vertical; }

	public void UpdateListItem(int count) { this.count = count; Refresh(); }

	public void SetDelegate(Action<GameObject, int> onUpdate, Action<GameObject, int> onClick)
	{
		this.onUpdate = onUpdate;
		this.onClick = onClick;
		Refresh();
	}

	void Refresh()
	{
		int n = Mathf.Min(count, visibleCount);
		while (items.Count < n)
		{
			int i = items.Count;
			GameObject go = new GameObject("item_" + i);
			go.transform.parent = transform;
			go.transform.localPosition = vertical ? new Vector3(0f, -i * itemSize, 0f) : new Vector3(i * itemSize, 0f, 0f);
			UIEventListener.Get(go).onClick = g => { if (onClick != null) onClick(g, i); };
			items.Add(go);
		}
		for (int i = 0; i < items.Count; i++)
		{
			items[i].SetActiveRecursively(i < n);
			if (i < n && onUpdate != null) onUpdate(items[i], i);
		}
	}
}
