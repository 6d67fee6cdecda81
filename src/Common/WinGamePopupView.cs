/*
 * Win popup that shows the level number and has a next-level button; a click sets
 * nextLevelBtnClicked until the next MyLateUpdate call.
 */
using Framework.Interfaces;
using UnityEngine;
using UnityEngine.UI;

namespace Common
{
   public class WinGamePopupView : MonoBehaviour,IState
   {
      [SerializeField]
      private Button nextLevelBtn;


      [SerializeField]
      private Text currentLevelTxt;

      public bool nextLevelBtnClicked = false;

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
         // The listener lives from Start until OnDestroy; WinGamePopupController reads the flag in
         // Tick and clears it through TickLate.
         nextLevelBtn.onClick.AddListener(() => {
            nextLevelBtnClicked = true;
         });
      }

      public void SetCurrentLevelTxt(int numberOfLvl) {
         // Written once per Load by the controller, so the text does not follow later level
         // changes.
         currentLevelTxt.text = numberOfLvl.ToString();
      }

      public void MyLateUpdate()
      {
         nextLevelBtnClicked = false;
      }

      private void OnDestroy()
      {
         nextLevelBtn.onClick.RemoveAllListeners();
      }
   }
}
