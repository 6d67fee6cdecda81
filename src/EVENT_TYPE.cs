/// <summary>
/// Seven game and rewarded-video events, valued 0 to 6 in declared order.
/// </summary>
public enum EVENT_TYPE
{
    LEVEL_STARTED,
    GAME_WIN,
    GAME_END,
    GAME_LOOSE,
    REWARDED_VIDEO_STARTED,
    REWARDED_VIDEO_FINISHED_SUCCES,
    REWARDED_VIDEO_FINISHED_FAILLED
}
