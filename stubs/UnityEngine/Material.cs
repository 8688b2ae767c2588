// The engine stand-in's Material: shader and colour held as set.
namespace UnityEngine;

public class Material : Object
{
	public Shader shader { get; set; }
	public Color color { get; set; } = Color.white;
}
