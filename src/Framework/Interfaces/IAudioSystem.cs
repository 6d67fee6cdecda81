/*
 * Plays one sound once; GameContext binds it to AudioSystem.
 */
namespace Framework.Interfaces
{
    public interface IAudioSystem
    {
        void PlayOnce(SoundEnum sound);
    }
}
