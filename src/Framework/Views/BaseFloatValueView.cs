using UnityEngine;
using UnityEngine.UI;

namespace Framework.Views
{
    /// <summary>Shows a value from 0 to 1 as the fill of an image.</summary>
    public class BaseFloatValueView : MonoBehaviour
    {
        [SerializeField] private Image valueImage;

        public void SetNormalizedValue(float value)
        {
            valueImage.fillAmount = value;
        }
    }
}
