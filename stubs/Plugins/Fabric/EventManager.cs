// Stands in for the Fabric audio middleware's EventManager: PostEvent plays nothing, it records the posted
// event names in PostedEvents, none while Muted. Instance is the manager in the scene; without one, one is made
// on first use and kept across loads.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric
{
    public class EventManager : MonoBehaviour
    {
        private static EventManager _instance;

        public readonly List<string> PostedEvents = new List<string>();
        public bool Muted;

        public static EventManager Instance
        {
            get
            {
                if (_instance == null) DontDestroyOnLoad(_instance = new GameObject("Fabric EventManager").AddComponent<EventManager>());
                return _instance;
            }
        }

        public void Awake() { _instance = this; }

        public bool PostEvent(string eventName)
        {
            if (!Muted) PostedEvents.Add(eventName);
            return true;
        }
    }
}
