/*
 * Start-button logic for the pre-game popup: it sets viewClosed and posts LEVEL_STARTED through
 * the injected event manager, and MyLateUpdate clears the flag for the next frame.
 */
using System;
using Framework.Managers.Event;
using Adic;



namespace Common
{
   public class PreGamePopupModel : IDisposable
   {

      [Inject]
      private IEventManager eventManager;

      
      public bool viewClosed = false;

      public PreGamePopupModel() {
      }


      public void Dispose()
      {
         eventManager = null;
      }

      public void MyLateUpdate()
      {
         viewClosed = false;
      }

      public void OnStartGameBtnClicked()
      {
         viewClosed = true;
         eventManager.PostNotification(EVENT_TYPE.LEVEL_STARTED, null, null);
      }
   }
}
