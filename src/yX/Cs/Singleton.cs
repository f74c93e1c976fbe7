namespace yX.Cs
{
    /// <summary>
    /// The older name of jalriNor.Cs.Singleton; shares its Instance.
    /// </summary>
    public class Singleton<T> : jalriNor.Cs.Singleton<T> where T : class, new()
    {
    }
}
