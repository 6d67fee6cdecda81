/*
 * Tags a pickup as finish or rage; Use hides it by deactivating its game object.
 */
using UnityEngine;

namespace Common
{
   public class Bonus : MonoBehaviour
   {
      public enum BonusType
      {
         FINISH,
         RAGE
      }

      [SerializeField]
      private BonusType bonusType;

      public BonusType GetBonusType()
      {
         return bonusType;
      }

      public void Use()
      {
         gameObject.SetActive(false);
      }
   }
}
