using UnityEngine;

namespace Framework.Common.Camera
{
    /// <summary>Keeps the offset to its target that it had when the target was set.</summary>
    public class Camera3DFollow : MonoBehaviour
    {
        private Transform target;
        private Vector3 offset;

        public void SetTarget(Transform _target)
        {
            target = _target;
            offset = transform.position - target.position;
        }

        private void LateUpdate()
        {
            if (target != null)
            {
                transform.position = target.position + offset;
            }
        }
    }
}
