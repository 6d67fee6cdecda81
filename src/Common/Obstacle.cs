/*
 * Tags an object with one of three obstacle kinds; Use hides it by deactivating its game object.
 */
using UnityEngine;

namespace Common
{
   public class Obstacle : MonoBehaviour
   {
      public enum ObstacleType
      {
         REMOVE_FRAGMENT,
         KILL_SNAKE,
         FALL
      }

      [SerializeField]
      private ObstacleType obstacleType;

      public ObstacleType GetObstacleType()
      {
         return obstacleType;
      }

      public void Use()
      {
         gameObject.SetActive(false);
      }
   }
}
