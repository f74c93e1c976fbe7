/// <summary>
/// An entry of an AbsRecycle pool.
/// </summary>
public abstract class AbsRecycleItem
{
    public abstract void Retain();

    public virtual void Release()
    {
    }

    public abstract bool IsUsing();
}
