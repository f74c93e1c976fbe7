/*
 * A brick variant that marks itself BaseTower. When its effect is added, it borrows a pooled
 * effect object that follows 1.3 units above it each frame. On destroy, the effect is released to
 * the pool and moved far away.
 */
using UnityEngine;
using jalriNor.Unity;

public class BaseTower : Brick
{
    /// <summary>
    /// Null until AddEffect gets an item, so Update and OnDestroy skip the effect when the pool had
    /// none.
    /// </summary>
    private GameObjectRecycle.GoRecycleItem goRecycleItem = null;

    public override void Init()
    {
        brickType = BrickType.BaseTower;
    }

    public override void AddEffect()
    {
        base.AddEffect();
        GameObjectRecycle effectRecycle = jalriNor.Unity.SingletonScript<EffectManager>.Instance.GetEffectRecycle("jidi-texiao");
        if(effectRecycle != null)
        {
            goRecycleItem = effectRecycle.Retain();
            if (goRecycleItem != null)
            {
                goRecycleItem.go.transform.eulerAngles = new Vector3(-90f, 0f, 0f);
                goRecycleItem.go.SetActiveRecursively(true);
            }
        }
    }

    public override void Update()
    {
        base.Update();
        if(goRecycleItem != null)
        {
            goRecycleItem.go.transform.position = this.transform.position + new Vector3(0f, 1.3f, 0f);
        }
    }

    /// <summary>
    /// Releases the item, then parks its object at (1000, 1000, 1000).
    /// </summary>
    void OnDestroy()
    {
        if (goRecycleItem != null)
        {
            goRecycleItem.Release();
            goRecycleItem.go.transform.position = new Vector3(1000f, 1000f, 1000f);
        }
    }
}
