// The engine stand-in's Time: game time that moves only when the Engine steps frames.
namespace UnityEngine;

public sealed class Time
{
	public static float deltaTime => Engine.DeltaTime;
	public static float time => (float)Engine.time;
	public static float realtimeSinceStartup => (float)Engine.time;
}
