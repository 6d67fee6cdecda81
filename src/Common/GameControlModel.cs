/*
 * Tracks the current level number and the saved fragment count in PlayerPrefs, and asks the
 * injected StateManager to reload scene "1". OnLoad, marked [Inject], copies the saved level
 * (default 1) into GlobalVars.currentLevel, which the getters read. ResetGame, Restart and
 * NextLevelClicked all end in loadLevel. Once any of them has started a load, later calls on the
 * same instance do nothing.
 */
using Adic;
using Framework.Managers.States;
using System;
using System.Linq;
using UnityEngine;


namespace Common
{
   public  class GameControlModel:IDisposable
   {

      [Inject]
      StateManager stateManager;


      /// <summary>
      /// Set once a load is requested and never cleared in this class, so each instance triggers at
      /// most one scene load.
      /// </summary>
      private bool onLevelLoadStarted = false;

      public GameControlModel()
      {
      }

      [Inject]
      public void OnLoad()
      {
         GlobalVars.currentLevel = PlayerPrefs.GetInt("currentLevel", 1);
      }

      public int getCurrentLevelNumb()
      {
         return GlobalVars.currentLevel;
      }

      public void saveFragmentValue(int fragment)
      {
         // The stored value is never below 1; for example, 0 or -3 is saved as 1.
         PlayerPrefs.SetInt("fragments", Math.Max(fragment, 1));
      }

      public int loadFragmentValue()
      {
         return PlayerPrefs.GetInt("fragments", 1);
      }

      public int getNextLevelNumb()
      {
         return getCurrentLevelNumb() + 1;
      }

      public void ResetGame()
      {
         if (onLevelLoadStarted)
         {
            return;
         }
         // Only the saved key goes, so the next OnLoad reads the default 1;
         // GlobalVars.currentLevel keeps its value until then.
         PlayerPrefs.DeleteKey("currentLevel");
         loadLevel();
      }

      public void Restart()
      {
         if (onLevelLoadStarted)
         {
            return;
         }

         loadLevel();
      }

      public void NextLevelClicked()
      {
         if (onLevelLoadStarted)
         {
            return;
         }
         // The incremented level is saved before the reload, so OnLoad reads it back after the
         // scene loads.
         GlobalVars.currentLevel++;
         PlayerPrefs.SetInt("currentLevel", GlobalVars.currentLevel);

         loadLevel();
      }

      private void loadLevel() {
         if (!onLevelLoadStarted)
            {
               onLevelLoadStarted = true;
               stateManager.LoadScene("1");
            }
      }

      public void Dispose()
      {
         stateManager = null;
      }
   }
}
