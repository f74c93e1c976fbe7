namespace jalriNor.Unity.Scenes
{
    /// <summary>
    /// A value handed to a scene through SceneManager.SetSceneParam.
    /// </summary>
    public interface ISceneParam
    {
    }
}
