/*
 * Shows or hides the rage effect by toggling its own game object.
 */
using UnityEngine;

namespace Common
{
   public class HeroRageEffectView : MonoBehaviour
   {
      public void Active()
      {
         gameObject.SetActive(true);
      }

      public void DeActive()
      {
         gameObject.SetActive(false);
      }
   }
}
