/*
 * Lets any MonoBehaviour register for events or post them through the shared
 * EventDispatcher.Instance. The extended object is never passed on, so the identity of the
 * listener or sender plays no part in dispatch.
 */
using System;
using UnityEngine;

namespace ObserverPattern
{
    public static class EventDispatcherExtension
    {
        public static void RegisterListener(this MonoBehaviour listener, EventID eventID, Action<object> callback)
        {
            EventDispatcher.Instance.RegisterListener(eventID, callback);
        }
        public static void PostEvent(this MonoBehaviour listener, EventID eventID, object param)
        {
            EventDispatcher.Instance.PostEvent(eventID, param);
        }

        /// <summary>
        /// Posts with a null parameter, so callbacks for this event must accept null.
        /// </summary>
        public static void PostEvent(this MonoBehaviour sender, EventID eventID)
        {
            EventDispatcher.Instance.PostEvent(eventID, null);
        }
    }

}
