/*
 * Registers listeners per event type and posts notifications to those listeners.
 */
using UnityEngine;

namespace Framework.Managers.Event
{
    public interface IEventManager
    {
        void AddListener(EVENT_TYPE Event_Type, IEventListener Listener);

        void PostNotification(EVENT_TYPE Event_Type, Component Sender, Object Param = null);
    }
}
