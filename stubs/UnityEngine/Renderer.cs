// The engine stand-in's Renderer: the enabled switch and its own material.

namespace UnityEngine;

public class Renderer : Component
{
	[NonSerialized] Material _material;
	public bool enabled { get; set; } = true;
	public Material material { get { return _material ?? (_material = new Material { name = "Material" }); } }
}
