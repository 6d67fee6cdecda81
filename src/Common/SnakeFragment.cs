using UnityEngine;

namespace Common
{
   /// <summary>A pickup of segments; its Renderer's colour paints them.</summary>
   public class SnakeFragment : MonoBehaviour
   {
      [SerializeField]
      private int numberOfFragments;

      public int PickUp()
      {
         return numberOfFragments;
      }

      public void Kill()
      {
         Destroy(gameObject);
      }
   }
}
