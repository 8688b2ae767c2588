// The engine stand-in's Random: seeded by Engine.Reset(seed).
namespace UnityEngine;

public sealed class Random
{
	internal static System.Random rng = new System.Random(0);

	/// <summary>An int from min (inclusive) to max (exclusive); min when max is not above it.</summary>
	public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
}
