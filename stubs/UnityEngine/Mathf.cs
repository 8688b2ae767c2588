// The engine stand-in's Mathf: the few helpers the game uses.

namespace UnityEngine;

public struct Mathf
{
	public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
	public static int Max(int a, int b) => Math.Max(a, b);
	public static bool Approximately(float a, float b) => Math.Abs(a - b) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), 1e-37f);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
}
