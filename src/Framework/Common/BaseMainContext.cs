using System.Collections.Generic;
using Adic;
using UnityEngine;

namespace Framework.Common
{
    /// <summary>
    /// A scene's start: Awake makes one container and fills it through the Bind methods; the
    /// container goes with the scene in OnDestroy.
    /// </summary>
    public abstract class BaseMainContext : MonoBehaviour
    {
        protected readonly List<InjectionContainer> containers = new List<InjectionContainer>();

        protected virtual void Awake()
        {
            containers.Add(new InjectionContainer());
            BindConfigs();
            BindManagers();
            BindModels();
            BindView();
            BindControllers();
            BindComponents();
        }

        protected abstract void BindComponents();

        protected abstract void BindConfigs();

        protected abstract void BindControllers();

        protected abstract void BindManagers();

        protected abstract void BindModels();

        protected abstract void BindView();

        protected virtual void OnDestroy()
        {
            containers.ForEach(container => container.Dispose());
        }
    }
}
