/*
 * Load shows the view, then fills in the current level, the next level and the fragment count read
 * back from the model, in that order. Later, gameplay pushes distance and fragment changes through
 * the Update methods, which touch only the view.
 */
using Adic;
using Framework.Interfaces;

namespace Common
{
   /// <summary>
   /// Gameplay HUD state: shows GameControlModel's values on GameStateView and saves the fragment
   /// count through the model.
   /// </summary>
   public class GameStateController : IState
   {
      [Inject]
      private GameStateView GameStateView;

      [Inject]
      private GameControlModel GameControlModel;

      public void Load()
      {
         GameStateView.Load();
         GameStateView.SetCurrentLevelValue(GameControlModel.getCurrentLevelNumb());
         GameStateView.SetNextLevelValue(GameControlModel.getNextLevelNumb());
         GameStateView.SetFragmentsValue(GameControlModel.loadFragmentValue());
      }

      public void Unload()
      {
         GameStateView.Unload();
      }

      public void SaveFragmentValue(int fragments)
      {
         GameControlModel.saveFragmentValue(fragments);
      }

      public int LoadFragmentValue()
      {
         return GameControlModel.loadFragmentValue();
      }

      public void UpdateDistanceValue(float distance)
      {
         GameStateView.UpdateDistanceValue(distance);
      }

      /// <summary>
      /// Changes the shown count only; SaveFragmentValue is what stores it in the model.
      /// </summary>
      public void UpdateFragmentValue(int fragments)
      {
         GameStateView.SetFragmentsValue(fragments);
      }
   }
}
