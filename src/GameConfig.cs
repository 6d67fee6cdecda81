/// <summary>
/// Snake speeds. The vertical speed grows with the level from its default up to its max.
/// </summary>
public class GameConfig
{
    public float defSnakeVerticalSpeed = 10f;

    public float maxVerticalSnakeSpeed = 14f;

    public float defSnakeHorizontalSpeed = 500f;

    public float maxHorizontalSnakeSpeed = 500f;
}
