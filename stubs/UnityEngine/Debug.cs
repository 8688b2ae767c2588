// The engine stand-in's Debug: log lines written to the console (errors to standard error).

namespace UnityEngine;

public sealed class Debug
{
	public static bool isDebugBuild => true;
	public static void Log(object message) { Console.WriteLine(message); }
	public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
}
