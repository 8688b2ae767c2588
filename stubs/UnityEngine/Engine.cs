using System;

namespace UnityEngine
{
    /// <summary>The stand-in's own frame driver (not a Unity API): the host steps frames, loads levels and sets input.</summary>
    public static class Engine
    {
        /// <summary>Seconds of game time one frame advances.</summary>
        public static float DeltaTime = 0.02f;
        /// <summary>Clears every object, level builder, PlayerPrefs, Input, Time and recorded Application calls; seeds Random.</summary>
        public static void Reset(int seed = 0) { throw new NotImplementedException(); }
        /// <summary>Registers the builder that creates a level's objects when it is loaded by name or index.</summary>
        public static void RegisterLevel(int index, string name, Action build) { throw new NotImplementedException(); }
        /// <summary>Loads a level as Application.LoadLevel does.</summary>
        public static void LoadLevel(int index) { throw new NotImplementedException(); }
        /// <summary>Runs one frame: Awake/Start of new objects, Update, coroutines, delayed destroys, level loads.</summary>
        public static void Step() { throw new NotImplementedException(); }
        /// <summary>Runs frames for the given game seconds.</summary>
        public static void Run(float seconds) { throw new NotImplementedException(); }
        /// <summary>Runs frames until the condition holds or the seconds pass; true when it held.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds) { throw new NotImplementedException(); }
        /// <summary>The name of the level loaded last ("" before any).</summary>
        public static string LoadedLevelName { get { throw new NotImplementedException(); } }
        public static bool QuitCalled { get { throw new NotImplementedException(); } }
        public static System.Collections.Generic.List<string> OpenedURLs { get { throw new NotImplementedException(); } }
        /// <summary>Host input: held mouse buttons, mouse position and held keys.</summary>
        public static void SetMouseButton(int button, bool down) { throw new NotImplementedException(); }
        public static void SetKey(KeyCode key, bool down) { throw new NotImplementedException(); }
        public static Vector3 MousePosition;
    }
}
