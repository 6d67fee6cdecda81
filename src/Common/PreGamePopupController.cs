using Adic;
using Framework.Interfaces;
using System;

namespace Common
{
   /// <summary>
   /// Pre-game popup state. A touch on the popup starts the level through PreGamePopupModel, and
   /// the popup closes at the end of the frame in which the model reports it closed.
   /// </summary>
   public class PreGamePopupController : IState, IDisposable, ITick, ITickLate
   {
      [Inject]
      private PreGamePopupView PreGamePopupView;

      [Inject]
      private PreGamePopupModel PreGamePopupModel;

      [Inject]
      private UpdateManager UpdateManager;

      public void Load()
      {
         UpdateManager.AddTo(this);
         PreGamePopupView.Load();
      }

      public void Unload()
      {
         UpdateManager.RemoveFrom(this);
         PreGamePopupView.Unload();
      }

      public void Tick()
      {
         if (PreGamePopupView.startGameBtnClicked)
         {
            PreGamePopupModel.OnStartGameBtnClicked();
         }
      }

      public void TickLate()
      {
         if (PreGamePopupModel.viewClosed)
         {
            Unload();
         }
         PreGamePopupView.MyLateUpdate();
         PreGamePopupModel.MyLateUpdate();
      }

      public void Dispose()
      {
         PreGamePopupView = null;
         PreGamePopupModel = null;
      }
   }
}
