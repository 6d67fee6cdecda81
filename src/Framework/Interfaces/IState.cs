/*
 * A state that is entered with Load and left with Unload.
 */
namespace Framework.Interfaces
{
    public interface IState
    {
        void Load();

        void Unload();
    }
}
