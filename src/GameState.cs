/// <summary>
/// States of a level: setup, playing, paused, won, defeated or exited.
/// </summary>
public enum GameState
{
    INIT, PLAYING, PAUSE, WIN, DEFEATED, EXIT
}
