// Stands in for the Android native plug-in's singleton base: one component of type T on its own
// object, kept across level loads, created on first access.
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T _instance;

        /// <summary>The one T; made on a new object that survives level loads when none is alive.</summary>
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<T>();
                }
                return _instance;
            }
        }

        /// <summary>True while the instance is alive (a destroyed one counts as none).</summary>
        public static bool HasInstance { get { return _instance != null; } }
    }
}
