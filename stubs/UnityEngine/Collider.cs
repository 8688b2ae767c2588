// The engine stand-in's Collider: only its enabled switch.
namespace UnityEngine;

public class Collider : Component
{
	public bool enabled { get; set; } = true;
}
