/*
 * Popup state whose restart button sets restartBtnClicked; a caller polls the flag and clears it
 * with MyLateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;
using Framework.Interfaces;

namespace Common
{
   public class LooseGamePopupView : MonoBehaviour,IState
   {
      [SerializeField]
      private Button restartBtn;


      public bool restartBtnClicked = false;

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
         // The listener exists only from Start until OnDestroy, so a click is recorded only while
         // the popup object has started.
         restartBtn.onClick.AddListener(() => {
            restartBtnClicked = true;
         });
      }

      public void MyLateUpdate() {
         restartBtnClicked = false;
      }

      private void OnDestroy()
      {
         restartBtn.onClick.RemoveAllListeners();
      }
   }
}
