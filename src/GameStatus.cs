/// <summary>
/// The statuses LevelControl moves a level through. The scene sets the one to begin in.
/// </summary>
public enum GameStatus
{
    defaultStatus,
    Playing,
    Pause,
    Resume,
    Restart,
    Clear,
    Failed
}
