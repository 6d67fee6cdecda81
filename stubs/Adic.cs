// Stand-in for the Adic injection container, which no package registry serves: the members this
// project calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Adic
{
    /// <summary>Marks a field to fill, or a method to run once the fields are filled.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)]
    public class InjectAttribute : Attribute
    {
    }

    /// <summary>
    /// Bindings of types to instances. A container is live from its creation until it is disposed;
    /// Inject() fills objects from the live ones, the newest first.
    /// </summary>
    public class InjectionContainer : IDisposable
    {
        private static readonly List<InjectionContainer> live = new List<InjectionContainer>();

        private readonly Dictionary<Type, Func<object>> bindings = new Dictionary<Type, Func<object>>();
        private readonly List<IDisposable> made = new List<IDisposable>();
        private Type bound;

        public InjectionContainer()
        {
            live.Add(this);
        }

        public InjectionContainer Bind<T>()
        {
            bound = typeof(T);
            return this;
        }

        public InjectionContainer To<T>(T instance)
        {
            bindings[bound] = () => instance;
            return this;
        }

        public InjectionContainer ToSingleton()
        {
            Type type = bound;
            return Once(() => Activator.CreateInstance(type));
        }

        public InjectionContainer ToSingleton<T>() where T : new()
        {
            return Once(() => new T());
        }

        /// <summary>A new game object with a T, made once.</summary>
        public InjectionContainer ToGameObject<T>() where T : Component, new()
        {
            return Once(() => new GameObject().AddComponent<T>());
        }

        public T Resolve<T>()
        {
            Func<object> make;
            return (T)(bindings.TryGetValue(typeof(T), out make) ? make() : Find(typeof(T)));
        }

        public void Dispose()
        {
            live.Remove(this);
            made.ForEach(instance => instance.Dispose());
        }

        internal static object Find(Type type)
        {
            Func<object> make = null;
            if (live.FindLast(container => container.bindings.TryGetValue(type, out make)) == null)
            {
                throw new InvalidOperationException("Nothing is bound to " + type);
            }
            return make();
        }

        private InjectionContainer Once(Func<object> create)
        {
            object instance = null;
            bindings[bound] = () =>
            {
                if (instance == null)
                {
                    instance = create();
                    if (instance is IDisposable) made.Add((IDisposable)instance);
                    instance.Inject();
                }
                return instance;
            };
            return this;
        }
    }

    public static class InjectExtension
    {
        public static void Inject(this object target)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            Type type = target.GetType();
            foreach (var field in type.GetFields(flags).Where(f => f.IsDefined(typeof(InjectAttribute))))
            {
                field.SetValue(target, InjectionContainer.Find(field.FieldType));
            }
            foreach (var method in type.GetMethods(flags).Where(m => m.IsDefined(typeof(InjectAttribute))))
            {
                method.Invoke(target, null);
            }
        }
    }
}
