/*
 * Caches the transform on first use of CachedTransform and gives subclasses an empty virtual
 * Start.
 */
using UnityEngine;

namespace Framework.Common
{
    public class BaseBehavior : MonoBehaviour
    {
        private Transform cachedTransform;

        public Transform CachedTransform
        {
            get
            {
                return cachedTransform ?? (cachedTransform = transform);
            }
        }

        protected virtual void Start()
        {
        }
    }
}
