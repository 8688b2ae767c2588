// The engine stand-in's Random: seeded by Engine.Reset(seed).
namespace UnityEngine;

public sealed class Random
{
	internal static System.Random rng = new System.Random(0);

	public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
}
