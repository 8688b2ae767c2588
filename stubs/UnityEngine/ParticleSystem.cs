// The engine stand-in's ParticleSystem: draws nothing; keeps the start colour.
namespace UnityEngine;

public sealed class ParticleSystem : Component
{
	public Color startColor { get; set; }
}
