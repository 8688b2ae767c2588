// The engine stand-in's Texture2D: a blank placeholder (see Resources).
namespace UnityEngine;

public sealed class Texture2D : Texture
{
	internal Texture2D() { }
}
