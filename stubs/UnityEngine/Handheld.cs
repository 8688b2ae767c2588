// The engine stand-in's Handheld: the activity indicator's state, read back as Engine.ActivityIndicator.
namespace UnityEngine;

public sealed class Handheld
{
	public static void StartActivityIndicator() { Engine.ActivityIndicator = true; }
	public static void StopActivityIndicator() { Engine.ActivityIndicator = false; }
}
