// Stand-ins for the devices, which can't be had here: the speaker and the vibrator print what they
// would play.
using System;
using Framework.Interfaces;

public class AudioSystem : IAudioSystem
{
    public void PlayOnce(SoundEnum sound)
    {
        Console.WriteLine("sound: " + sound);
    }
}

public class VibrationSystem : IVibrationSystem
{
    public bool HasVibrator()
    {
        return true;
    }

    public void Vibrate(long milliseconds)
    {
        Console.WriteLine("vibrate: " + milliseconds + " ms");
    }
}
