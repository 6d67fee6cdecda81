/*
 * Popup state that sets startGameBtnClicked when OnPointerDown is called and keeps it true until
 * the next MyLateUpdate call, while Load and Unload only show or hide the object.
 */
using UnityEngine;
using UnityEngine.UI;
using Framework.Interfaces;

namespace Common
{
   public class PreGamePopupView : MonoBehaviour,IState
   {
      [SerializeField]
      private Button startGameBtn;


      public bool startGameBtnClicked = false;

      public void Load()
      {
         gameObject.SetActive(true);
      }

      public void Unload()
      {
         gameObject.SetActive(false);
      }
      
      private void Start()
      {
      }

      public void MyLateUpdate()
      {
         startGameBtnClicked = false;
      }

      private void OnDestroy()
      {
      }

      /// <summary>
      /// The flag is set here rather than by a Button listener, so whatever wires this method
      /// decides which input counts as a start.
      /// </summary>
      public void OnPointerDown()
      {
         startGameBtnClicked = true;
      }
   }
}
