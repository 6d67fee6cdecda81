/*
 * Declares a MonoBehaviour with no members of its own.
 */
using UnityEngine;

namespace Framework.Views
{
    public class LoaderView : MonoBehaviour
    {
    }
}
