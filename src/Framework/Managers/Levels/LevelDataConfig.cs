/*
 * Declares a class with no fields or methods.
 */
namespace Framework.Managers.Levels
{
    public class LevelDataConfig
    {
    }
}
