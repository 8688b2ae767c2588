// The engine stand-in's Shader: Find gives a shader object with that name.
namespace UnityEngine;

public sealed class Shader : Object
{
	Shader() { }
	public static Shader Find(string name) { return new Shader { name = name }; }
}
