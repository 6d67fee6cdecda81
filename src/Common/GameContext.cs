/*
 * BaseMainContext's Awake binds everything before any Start runs, so by Start every controller,
 * manager, model and view can be resolved from containers[0]. Start subscribes to events before
 * loading any state, and leaves the HUD and pre-game popup loaded with win and loose unloaded.
 * OnEvent then swaps popups as win, loose and rewarded-video events arrive.
 */
using Framework.Common;
using Framework.Interfaces;
using Framework.Managers.Event;
using Framework.Managers.States;
using UnityEngine;

namespace Common
{
   /// <summary>
   /// The start of the level scene: binds its views, models, controllers and managers, starts the
   /// snake and the HUD, and opens the popups that the game's events call for.
   /// </summary>
   public class GameContext : BaseMainContext, IEventListener
   {
      #region SerializeField

      /// <summary>
      /// Set on the scene object. BindView hands these exact instances to the container, so each
      /// must be assigned before Awake.
      /// </summary>
      [SerializeField] private SnakeView snakeView;
      [SerializeField] private HeroRageEffectView heroRageEffectView;
      [SerializeField] private GameStateView gameStateView;
      [SerializeField] private PreGamePopupView preGamePopupView;
      [SerializeField] private WinGamePopupView winGamePopupView;
      [SerializeField] private LooseGamePopupView looseGamePopupView;
      #endregion

      #region Override methods

      /// <summary>
      /// Nothing to bind here; the override only meets the abstract base.
      /// </summary>
      protected override void BindComponents()
      {
      }

      protected override void BindConfigs()
      {
         containers[0].Bind<GameConfig>().ToSingleton();
      }

      protected override void BindControllers()
      {
         containers[0].Bind<SnakeController>().ToSingleton()
            .Bind<GameStateController>().ToSingleton()
            .Bind<PreGamePopupController>().ToSingleton()
            .Bind<WinGamePopupController>().ToSingleton()
            .Bind<LooseGamePopupController>().ToSingleton();
      }

      protected override void BindManagers()
      {
         // UpdateManager lives as a component on its own game object, so the engine's Update and
         // LateUpdate reach it and, through it, each ticking controller.
         containers[0].Bind<UpdateManager>().ToGameObject<UpdateManager>()
            .Bind<StateManager>().ToSingleton()
            .Bind<IEventManager>().ToSingleton<EventManager>()
            .Bind<IAudioSystem>().ToSingleton<AudioSystem>()
            .Bind<IVibrationSystem>().ToSingleton<VibrationSystem>();
      }

      protected override void BindModels()
      {
         containers[0].Bind<SnakeModel>().ToSingleton()
            .Bind<GameControlModel>().ToSingleton()
            .Bind<PreGamePopupModel>().ToSingleton();
      }

      protected override void BindView()
      {
         // Binds the instances assigned in the scene rather than creating them.
         containers[0].Bind<SnakeView>().To<SnakeView>(snakeView)
            .Bind<HeroRageEffectView>().To<HeroRageEffectView>(heroRageEffectView)
            .Bind<GameStateView>().To<GameStateView>(gameStateView)
            .Bind<PreGamePopupView>().To<PreGamePopupView>(preGamePopupView)
            .Bind<WinGamePopupView>().To<WinGamePopupView>(winGamePopupView)
            .Bind<LooseGamePopupView>().To<LooseGamePopupView>(looseGamePopupView);
      }
      #endregion

      private void Start()
      {
         containers[0].Resolve<SnakeController>().Init();

         IEventManager eventManager = containers[0].Resolve<IEventManager>();
         // Subscribing before any controller loads means events posted from then on reach OnEvent.
         eventManager.AddListener(EVENT_TYPE.GAME_WIN, this);
         eventManager.AddListener(EVENT_TYPE.GAME_LOOSE, this);
         eventManager.AddListener(EVENT_TYPE.REWARDED_VIDEO_FINISHED_SUCCES, this);

         containers[0].Resolve<GameStateController>().Load();
         containers[0].Resolve<PreGamePopupController>().Load();
         // Unloading the loose controller also removes it from UpdateManager, so its restart check
         // does not tick until it is loaded.
         containers[0].Resolve<WinGamePopupController>().Unload();
         containers[0].Resolve<LooseGamePopupController>().Unload();
      }

      public void OnEvent(EVENT_TYPE Event_Type, Component Sender, Object Param = null)
      {
         // Sender and Param are not used; other event types fall through.
         switch (Event_Type)
         {
            case EVENT_TYPE.GAME_WIN:
               containers[0].Resolve<WinGamePopupController>().Load();
               break;

            case EVENT_TYPE.GAME_LOOSE:
               containers[0].Resolve<LooseGamePopupController>().Load();
               break;

            case EVENT_TYPE.REWARDED_VIDEO_FINISHED_SUCCES:
               // A watched rewarded video closes the loose popup and stops its ticking; nothing
               // here restarts the level.
               containers[0].Resolve<LooseGamePopupController>().Unload();
               break;
         }
      }
   }
}
