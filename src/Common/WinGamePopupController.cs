/*
 * Controller for the win popup. Load registers it for updates, shows the view and writes the
 * current level, and Unload undoes both. Tick turns a next-level click into
 * GameControlModel.NextLevelClicked, and TickLate clears the click flag afterwards.
 */
using Adic;
using Framework.Interfaces;
using System;

namespace Common
{
   public class WinGamePopupController : IState,IDisposable, ITick, ITickLate
   {


      [Inject]
      private WinGamePopupView GameWinPopupView;

      [Inject]
      private GameControlModel GameControlModel;

      public WinGamePopupController() {
         
      }

      [Inject]
      private UpdateManager UpdateManager;

    
      public void Load()
      {
         // Registering before showing the view means a click is polled from the first update after
         // Load.
         UpdateManager.AddTo(this);
         GameWinPopupView.Load();
         GameWinPopupView.SetCurrentLevelTxt(GameControlModel.getCurrentLevelNumb());
      }

      public void Unload()
      {
         UpdateManager.RemoveFrom(this);
         GameWinPopupView.Unload();
      }

      public void Tick()
      {
         if (GameWinPopupView.nextLevelBtnClicked)
         {
            // Runs on every Tick while the flag is set, but GameControlModel ignores calls after
            // its first scene load.
            GameControlModel.NextLevelClicked();
         }
      }

      public void TickLate()
      {
         // Runs after Tick, so each click is handled in exactly one Tick.
         GameWinPopupView.MyLateUpdate();
      }

      public void Dispose()
      {
         GameWinPopupView = null;
         GameControlModel = null;

      }
   }
}
