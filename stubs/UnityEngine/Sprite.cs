// The engine stand-in's Sprite: a blank placeholder (see Resources).
namespace UnityEngine;

public sealed class Sprite : Object
{
	internal Sprite() { }
}
