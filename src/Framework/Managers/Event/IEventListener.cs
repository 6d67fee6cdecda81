/*
 * Receives an event's type, sender and optional parameter when posted.
 */
using UnityEngine;

namespace Framework.Managers.Event
{
    public interface IEventListener
    {
        void OnEvent(EVENT_TYPE Event_Type, Component Sender, Object Param = null);
    }
}
