/*
 * Sets up dependency bindings for the preloader scene by overriding BaseMainContext's bind hooks;
 * only managers and the view receive bindings.
 */
using Framework.Controllers.Loader;
using Framework.Managers.States;
using Framework.Views;
using UnityEngine;

namespace Framework.Common
{
    public class PreLoaderContext : BaseMainContext
    {
        #region SerializeField

        [SerializeField] private LoaderView loaderView;
        #endregion

        #region Override methods

        protected override void BindComponents()
        {
        }

        protected override void BindConfigs()
        {
        }

        protected override void BindControllers()
        {
        }

        protected override void BindManagers()
        {
            // Chains two bindings on the first container: ControllerLoader taken from a game
            // object component, StateManager as one shared instance.
            containers[0].Bind<ControllerLoader>().ToGameObject<ControllerLoader>().Bind<StateManager>().ToSingleton();
        }

        protected override void BindModels()
        {
        }

        protected override void BindView()
        {
            // Binds LoaderView to the inspector-assigned scene object.
            containers[0].Bind<LoaderView>().To<LoaderView>(loaderView);
        }
        #endregion
    }
}
