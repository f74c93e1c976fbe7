/// <summary>
/// What a magic item does to the paddle or the balls.
/// </summary>
public enum ItemType
{
    None, PaddleResize, DamageModify, PaddleSlowDown
}
