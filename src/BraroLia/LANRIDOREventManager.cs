/*
 * Provides a global publish-subscribe bus keyed by event name. LANRIDOREvent lists the names in
 * use, and the manager, created lazily on first access, maps each name to a UnityEvent. Adding a
 * listener creates the event on first use. Removing a listener from, or triggering, a name that
 * was never added does nothing. Triggering calls every listener registered under that name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace BraroLia {
    public class LANRIDOREvent {
        public static string NO_MONEY = "no_money";
        public static string CLOUD_LOAD_START = "cloud_load_start";
        public static string CLOUD_LOADED = "cloud_loaded";
        public static string BUY = "buy";
        public static string UPDATE_GUI = "update_gui";
    }

    public class LANRIDOREventManager
    {
        private readonly Dictionary<string, UnityEvent> eventDictionary;

        /// <summary>
        /// This is a public field, so code can read or replace the shared manager directly; the
        /// Instance getter creates a manager only when this is null.
        /// </summary>
        public static LANRIDOREventManager instance = null;

        private LANRIDOREventManager() {
            eventDictionary = new Dictionary<string, UnityEvent>();
        }

        public static LANRIDOREventManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LANRIDOREventManager();
                }
                return instance;
            }
        }

        public static void AddEventListener(string eventName, UnityAction listener)
        {
            UnityEvent thisEvent = null;
            if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
            {
                thisEvent.AddListener(listener);
            }
            else {
                thisEvent = new UnityEvent();
                thisEvent.AddListener(listener);
                Instance.eventDictionary.Add(eventName, thisEvent);
            }
        }

        public static void RemoveEventListener(string eventName, UnityAction listener)
        {
            UnityEvent thisEvent = null;
            if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
            {
                thisEvent.RemoveListener(listener);
            }
        }

        public static void TriggerEvent(string eventName)
        {
            UnityEvent thisEvent = null;
            if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
            {
                // Invoke calls the listeners synchronously, so they all run before TriggerEvent
                // returns.
                thisEvent.Invoke();
            }
        }
    }
}
