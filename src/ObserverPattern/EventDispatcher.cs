using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObserverPattern
{
    /// <summary>
    /// Hands each posted event to its listeners. Made on first use in the current scene and not
    /// kept across loads, so listeners end with their scene.
    /// </summary>
    public class EventDispatcher : MonoBehaviour
    {
        private static EventDispatcher instance;
        private readonly Dictionary<EventID, Action<object>> listeners = new Dictionary<EventID, Action<object>>();

        public static EventDispatcher Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("EventDispatcher").AddComponent<EventDispatcher>();
                }
                return instance;
            }
        }

        public void RegisterListener(EventID eventID, Action<object> callback)
        {
            listeners.TryGetValue(eventID, out var callbacks);
            listeners[eventID] = callbacks + callback;
        }

        public void PostEvent(EventID eventID, object param)
        {
            if (listeners.TryGetValue(eventID, out var callbacks))
            {
                callbacks(param);
            }
        }
    }
}
