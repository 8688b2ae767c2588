// The engine stand-in's Time: game time that moves only when the Engine steps frames.
namespace UnityEngine
{
    public sealed class Time
    {
        public static float deltaTime { get { return Engine.DeltaTime; } }
        public static float time { get { return (float)Engine.time; } }
        /// <summary>Game time too: nothing here runs in real time.</summary>
        public static float realtimeSinceStartup { get { return (float)Engine.time; } }
    }
}
