/*
 * Reports whether a vibrator exists and vibrates for given milliseconds.
 */
namespace Framework.Interfaces
{
    public interface IVibrationSystem
    {
        bool HasVibrator();

        void Vibrate(long milliseconds);
    }
}
