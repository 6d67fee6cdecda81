/// <summary>
/// Values shared across the game. currentLevel starts at 1; Vibration is 1 when vibration is on.
/// </summary>
public static class GlobalVars
{
    public static int currentLevel = 1;

    public static int Vibration = 1;

    public static float gameSpeed;
}
