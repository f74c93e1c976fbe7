using System;
using System.Collections.Generic;

/// <summary>
/// A pool of reusable items, each wrapping an object made by create.
/// </summary>
public abstract class AbsRecycle<T> where T : AbsRecycleItem
{
    /// <summary>Makes the object of a new item; null means the pool cannot grow.</summary>
    public Func<UnityEngine.Object> create;

    private List<T> items = new List<T>();

    public abstract T NewRecycleItem(UnityEngine.Object newObj);

    /// <summary>
    /// A free item, or a new one, marked in use; null when none is free and none can be made.
    /// </summary>
    public T Retain()
    {
        T item = items.Find(i => !i.IsUsing());
        if (item == null)
        {
            if (create == null)
                return null;
            item = NewRecycleItem(create());
            items.Add(item);
        }
        item.Retain();
        return item;
    }

    public void ReleaseAll()
    {
        foreach (T item in items)
            item.Release();
    }
}
