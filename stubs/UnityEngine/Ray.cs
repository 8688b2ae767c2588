// The engine stand-in's Ray.
namespace UnityEngine;

public struct Ray
{
	public Ray(Vector3 origin) { this.origin = origin; }
	public Vector3 origin { get; }
}
