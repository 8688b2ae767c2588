// The engine stand-in's Texture: art is a blank placeholder.
namespace UnityEngine;

public class Texture : Object
{
	internal Texture() { }
}
