// The engine stand-in's AudioSettings: the audio clock is the game time in seconds.
namespace UnityEngine;

public sealed class AudioSettings
{
	public static double dspTime => Engine.time;
}
