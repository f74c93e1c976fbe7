/// <summary>
/// Where the level being played was loaded from.
/// </summary>
public enum MapLoadType
{
    Local
}
