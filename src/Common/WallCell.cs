using UnityEngine;

namespace Common
{
   /// <summary>Takes one hit for each segment the snake loses against it, and breaks when they are used up.</summary>
   public class WallCell : MonoBehaviour
   {
      [SerializeField]
      private int hits;

      public bool isDie = false;

      public void OnCollision()
      {
         hits--;
         if (hits <= 0)
         {
            Die();
         }
      }

      public void Die()
      {
         isDie = true;
         gameObject.SetActive(false);
      }
   }
}
