using Adic;
using Framework.Interfaces;
using System;

namespace Common
{
   /// <summary>
   /// Pre-game popup state. A touch on the popup starts the level through PreGamePopupModel, and
   /// the popup closes once the model reports it closed.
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

         if (PreGamePopupModel.viewClosed)
         {
            Unload();
         }
      }

      public void TickLate()
      {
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
