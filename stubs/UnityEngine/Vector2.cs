// The engine stand-in's Vector2.
namespace UnityEngine;

public struct Vector2
{
	public float x;
	public float y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0f);
}
