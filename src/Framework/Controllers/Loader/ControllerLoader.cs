/*
 * A MonoBehaviour with no members, adding nothing to its base.
 */
using UnityEngine;

namespace Framework.Controllers.Loader
{
    public class ControllerLoader : MonoBehaviour
    {
    }
}
