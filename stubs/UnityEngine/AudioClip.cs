// The engine stand-in's AudioClip: a silent placeholder of 10 seconds at 44100 Hz (see Resources).
namespace UnityEngine;

public sealed class AudioClip : Object
{
	internal AudioClip() { }
	public int frequency => 44100;
	public float length => 10f;
}
