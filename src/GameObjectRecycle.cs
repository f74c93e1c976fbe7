/*
 * Pool entries that each wrap a GameObject and track whether they are in use; releasing an entry
 * deactivates its object and frees the slot.
 */
using System;
using UnityEngine;

public class GameObjectRecycle : AbsRecycle<GameObjectRecycle.GoRecycleItem>
{
    public override GoRecycleItem NewRecycleItem(UnityEngine.Object newObj)
    {
        GoRecycleItem item = new GoRecycleItem();
        // The cast throws if the new object is not a GameObject.
        item.go = (GameObject)newObj;
        return item;
    }

    [Serializable]
    public class GoRecycleItem : AbsRecycleItem
    {
        public GameObject go;
        public bool isUsing;

        public override void Retain()
        {
            isUsing = true;
        }

        public override void Release()
        {
            if( go != null)
                go.SetActiveRecursively(false);
            isUsing = false;
        }

        public override bool IsUsing()
        {
            return isUsing;
        }
    }
}
