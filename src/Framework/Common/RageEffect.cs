/*
 * Counts rage down in game time. Activate starts the full duration, each MyUpdate subtracts
 * Time.deltaTime, and the update that reaches zero clears the flag and announces the finish once.
 */
using UnityEngine;

namespace Framework.Common
{
    /// <summary>Makes its owner unbreakable for a number of seconds of MyUpdate calls.</summary>
    public class RageEffect
    {
        private readonly EffectListener owner;
        private readonly float seconds;
        private float timeLeft;

        public RageEffect(EffectListener owner, float seconds)
        {
            this.owner = owner;
            this.seconds = seconds;
        }

        /// <summary>
        /// The owner must also implement IUnbreakable or the cast throws; calling again while
        /// active restarts the full time.
        /// </summary>
        public void Activate()
        {
            timeLeft = seconds;
            ((IUnbreakable)owner).Unbreakable = true;
            owner.EffectStarted(EffectTypes.RAGE);
        }

        public void MyUpdate()
        {
            if (timeLeft <= 0)
            {
                return;
            }
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                ((IUnbreakable)owner).Unbreakable = false;
                owner.EffectFinished(EffectTypes.RAGE);
            }
        }
    }
}
