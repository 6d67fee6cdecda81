/*
 * UI state object that is shown or hidden by Load and Unload and writes the level numbers, the
 * fragment count and a normalized distance into serialized UI fields.
 */
using Adic;
using Framework.Interfaces;
using Framework.Views;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;

namespace Common
{
   public class GameStateView : MonoBehaviour, IState
   {
      [SerializeField]
      private BaseFloatValueView heroDistanceValue;

      [SerializeField]
      private Text currentLevelTextField;

      [SerializeField]
      private Text nextLevelTextField;

      [SerializeField]
      private Text fragmentsTextField;

      /// <summary>
      /// Load and Unload only switch the GameObject's active state, so whoever calls them controls
      /// when this UI is visible.
      /// </summary>
      public void Load()
      {
         gameObject.SetActive(true);
      }

      public void Unload()
      {
         gameObject.SetActive(false);
      }

      /// <summary>
      /// Values are written as plain integers with no formatting, for example 12 becomes "12".
      /// </summary>
      public void SetFragmentsValue(int fragments)
      {
         fragmentsTextField.text = fragments.ToString();
      }

      public void SetCurrentLevelValue(int currentLevel)
      {
         currentLevelTextField.text = currentLevel.ToString();
      }

      public void SetNextLevelValue(int nextLevel)
      {
         nextLevelTextField.text = nextLevel.ToString();
      }

      private void Start()
      {
        
      }

      public void UpdateDistanceValue(float distance)
      {
         // The value is passed on unchanged, so the caller must already have scaled it.
         heroDistanceValue.SetNormalizedValue(distance);
      }

      private void OnDestroy()
      {
      }
   }
}
