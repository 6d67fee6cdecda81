/*
 * Keeps listeners per event type, making a type's list on its first AddListener. Duplicates are
 * kept, so a listener added twice hears each post twice, and posting a type nobody listens for
 * does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework.Managers.Event
{
    /// <summary>
    /// Delivers each notification to the listeners of its event type, in the order they were added.
    /// </summary>
    public class EventManager : IEventManager
    {
        private readonly Dictionary<EVENT_TYPE, List<IEventListener>> listeners = new Dictionary<EVENT_TYPE, List<IEventListener>>();

        public void AddListener(EVENT_TYPE Event_Type, IEventListener Listener)
        {
            if (!listeners.ContainsKey(Event_Type))
            {
                listeners.Add(Event_Type, new List<IEventListener>());
            }
            listeners[Event_Type].Add(Listener);
        }

        public void PostNotification(EVENT_TYPE Event_Type, Component Sender, Object Param = null)
        {
            List<IEventListener> eventListeners;
            if (!listeners.TryGetValue(Event_Type, out eventListeners))
            {
                return;
            }
            // Iterating a copy lets a listener add listeners while being called; those first hear
            // the next post.
            foreach (var listener in eventListeners.ToArray())
            {
                listener.OnEvent(Event_Type, Sender, Param);
            }
        }
    }
}
