/*
 * While loaded, the controller is ticked by UpdateManager. Tick calls GameControlModel.Restart
 * each frame the view's restart flag is set, and TickLate runs the view's MyLateUpdate afterwards.
 * Unload stops both.
 */
using Adic;
using Framework.Interfaces;
using System;

namespace Common
{
   /// <summary>
   /// Loose popup state. It forwards the restart click to GameControlModel.
   /// </summary>
   public class LooseGamePopupController : IState, IDisposable, ITick, ITickLate
   {
      [Inject]
      private LooseGamePopupView LooseGamePopupView;

      [Inject]
      private GameControlModel GameControlModel;

      [Inject]
      private UpdateManager UpdateManager;

      public void Load()
      {
         // AddTo ignores an item already registered, so loading twice does not tick twice.
         UpdateManager.AddTo(this);
         LooseGamePopupView.Load();
      }

      public void Unload()
      {
         UpdateManager.RemoveFrom(this);
         LooseGamePopupView.Unload();
      }

      public void Tick()
      {
         if (LooseGamePopupView.restartBtnClicked)
         {
            GameControlModel.Restart();
         }
      }

      public void TickLate()
      {
         LooseGamePopupView.MyLateUpdate();
      }

      public void Dispose()
      {
         LooseGamePopupView = null;
         GameControlModel = null;
      }
   }
}
