/*
 * Connects SnakeView, SnakeModel and the game-state UI every frame. Init registers for updates and
 * four events, hands the view's transforms to the model and sets speeds from GameConfig. Tick runs
 * the model, moves the view according to the model's switches, and forwards the view's contacts to
 * the model. It then reacts to the model's one-frame flags with sound, vibration, view changes and
 * GAME_WIN or GAME_LOOSE notifications. TickLate clears both sets of flags; the fragment count is
 * loaded at level start and saved on a win or a loss.
 */
using Adic;
using Common;
using Framework.Common;
using Framework.Interfaces;
using Framework.Managers.Event;
using Framework.Views;
using System;
using UnityEngine;



   public class SnakeController : IDisposable, ITick, ITickLate, IEventListener
   {
      [Inject]
      private SnakeView SnakeView;

      [Inject]
      private HeroRageEffectView HeroRageEffectView;

      [Inject]
      private SnakeModel SnakeModel;

      [Inject]
      private GameStateController GameStateController;

      [Inject]
      private UpdateManager UpdateManager;

      [Inject]
      private IEventManager eventManager;

      [Inject]
      private IAudioSystem audioSystem;

      [Inject]
      private IVibrationSystem vibrationSystem;

      [Inject]
      private GameConfig gameConfig;



      public SnakeController() {

      }

      /// <summary>
      /// Must run before LEVEL_STARTED reaches OnEvent, because GameStarted measures the distance
      /// between the transforms set here.
      /// </summary>
      public void Init()
      {
         UpdateManager.AddTo(this);

         eventManager.AddListener(EVENT_TYPE.LEVEL_STARTED, this);
         eventManager.AddListener(EVENT_TYPE.GAME_LOOSE, this);
         eventManager.AddListener(EVENT_TYPE.GAME_WIN, this);
         eventManager.AddListener(EVENT_TYPE.REWARDED_VIDEO_FINISHED_SUCCES, this);

         SnakeModel.finishTransform = SnakeView.finishTransform;

         SnakeModel.SetTransform(SnakeView.GetTransform());

         SnakeView.SetVerticalSpeed(gameConfig.defSnakeVerticalSpeed, gameConfig.maxVerticalSnakeSpeed);
         SnakeView.SetHorizontalSpeed(gameConfig.defSnakeHorizontalSpeed, gameConfig.maxHorizontalSnakeSpeed);

      }

      public void OnEvent(EVENT_TYPE Event_Type, Component Sender, UnityEngine.Object Param = null)
      {

         switch (Event_Type)
         {

            case EVENT_TYPE.LEVEL_STARTED:

               SnakeModel.GameStarted();
               LoadSnakeFragments();
               break;

            case EVENT_TYPE.GAME_WIN:
            case EVENT_TYPE.GAME_LOOSE:
               // Win and loss both save the current count, and the next LEVEL_STARTED loads it
               // back.
               GameStateController.SaveFragmentValue(GetNumberOfSnakeFragment());
               SnakeModel.GameFinished();
               break;

            case EVENT_TYPE.REWARDED_VIDEO_FINISHED_SUCCES:

               Revive();
               break;
         }
      }

      private void Revive()
      {
         GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Revive");
         SnakeModel.Revive();
      }

      private void LoadSnakeFragments()
      {

         int fragments = GameStateController.LoadFragmentValue();

         // Zero skips spawning; a negative value passes this check, is stored in Fragments, and
         // makes AddFragment's loop run zero times.
         if (fragments == 0)
         {
            return;
         }

         // All loaded fragments share one random opaque color.
         Color myColor = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, 1);

         // Replaces the model's count rather than adding to it, so its starting value of 1 is
         // overwritten.
         SnakeModel.Fragments = fragments;

         SnakeView.AddFragment(fragments, myColor);
      }

      public void Tick()
      {
         // The model updates before the contacts below are passed in, so a new wall contact stops
         // forward motion only from the next Tick.
         SnakeModel.MyUpdate();

         if (SnakeModel.horizontalMoveIsOn)
         {
            SnakeView.HorizontalMove();
         }
         if (SnakeModel.verticalMoveIsOn)
         {
            SnakeView.VerticalMove();
         }

         if (SnakeModel.distanceChanged)
         {
            GameStateController.UpdateDistanceValue(SnakeModel.heroDistance);
         }

         // These contacts come from physics callbacks since the last TickLate, and each is handled
         // once.
         if (SnakeView.wallCellEnter != null)
         {
            SnakeModel.CollisionWithWallBegin(SnakeView.wallCellEnter);
         }
         if (SnakeView.wallCellExit != null)
         {
            SnakeModel.CollisionWithWallExit(SnakeView.wallCellExit);
         }

         if (SnakeView.Obstacle != null)
         {
            SnakeModel.CollisionWithObstacle(SnakeView.Obstacle);
         }

         if (SnakeView.Bonus != null)
         {
            SnakeModel.GetBonus(SnakeView.Bonus);
         }

         if (SnakeView.SnakeFragment != null)
         {
            SnakeModel.PickUpSnakeFragmet(SnakeView.SnakeFragment);
         }

         if (SnakeModel.rageEffectIsOn)
         {
            HeroRageEffectView.Active();
         }
         if (SnakeModel.rageEffectIsEnd)
         {
            HeroRageEffectView.DeActive();
         }

         // Example: a pickup worth 3 adds three view fragments tinted with the pickup's color and
         // refreshes the counter with the new total.
         if (SnakeModel.fragmentAdded)
         {
            audioSystem.PlayOnce(SoundEnum.PICK_BALL_SOUND);

            // Vibration needs both the global setting at 1 and a device vibrator; the duration
            // grows with the event's weight, up to 100 for death.
            if (GlobalVars.Vibration == 1 && vibrationSystem.HasVibrator())
            {
               vibrationSystem.Vibrate(25);
            }
            SnakeView.AddFragment(SnakeModel.numberOfNewFragments, SnakeModel.GetBonusFramgentColor());
            GameStateController.UpdateFragmentValue(SnakeModel.Fragments);

         }

         if (SnakeModel.fragmentRemoved)
         {
            audioSystem.PlayOnce(SoundEnum.LOST_FRAGMET_SOUND);

            if (GlobalVars.Vibration == 1 && vibrationSystem.HasVibrator())
            {
               vibrationSystem.Vibrate(30);
            }
            SnakeView.RemoveFragment();
            GameStateController.UpdateFragmentValue(SnakeModel.Fragments);

         }

         if (SnakeModel.onFinish)
         {

            audioSystem.PlayOnce(SoundEnum.LEVEL_COMP_SOUND);

            if (GlobalVars.Vibration == 1 && vibrationSystem.HasVibrator())
            {
               vibrationSystem.Vibrate(50);
            }

            // OnEvent handles GAME_WIN by saving the fragment count and stopping movement through
            // GameFinished.
            eventManager.PostNotification(EVENT_TYPE.GAME_WIN, null);
         }

         if (SnakeModel.onDied)
         {
            if (GlobalVars.Vibration == 1 && vibrationSystem.HasVibrator())
            {
               vibrationSystem.Vibrate(100);
            }

            audioSystem.PlayOnce(SoundEnum.LEVEL_LOOSE_SOUND);
            // OnEvent handles GAME_LOOSE the same way as a win: it saves the count and stops
            // movement.
            eventManager.PostNotification(EVENT_TYPE.GAME_LOOSE, null);
            SnakeView.Die();
         }

      }

      public int GetNumberOfSnakeFragment()
      {
         return SnakeModel.Fragments;
      }

      /// <summary>
      /// Runs after Tick, so every flag and contact is seen by one Tick before it is reset.
      /// </summary>
      public void TickLate()
      {
         SnakeModel.MyLateUpdate();
         SnakeView.MyLateUpdate();
      }

      public void Dispose()
      {
         // Removed from the update loop before nulling the references that Tick uses.
         UpdateManager.RemoveFrom(this);

         SnakeView = null;
         SnakeModel = null;
         GameStateController = null;
         HeroRageEffectView = null;

         audioSystem = null;
         vibrationSystem = null;
      }
   }
