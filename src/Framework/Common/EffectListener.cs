using System;

namespace Framework.Common
{
    /// <summary>Told by its effects when they start and when they finish.</summary>
    public abstract class EffectListener
    {
        public event Action<EffectTypes> OnEffectStarted;

        public event Action<EffectTypes> OnEffectFinished;

        public void EffectStarted(EffectTypes effect)
        {
            OnEffectStarted?.Invoke(effect);
        }

        public void EffectFinished(EffectTypes effect)
        {
            OnEffectFinished?.Invoke(effect);
        }

        public virtual void Dispose()
        {
        }
    }
}
