namespace jalriNor.UI
{
    /// <summary>
    /// What a UIEvent does; the handlers tell buttons apart by object name.
    /// </summary>
    public enum UIAction
    {
        Click
    }
}
