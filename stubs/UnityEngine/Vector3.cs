// The engine stand-in's Vector3.
namespace UnityEngine;

public struct Vector3
{
	public float x;
	public float y;
	public float z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public Vector3(float x, float y) : this(x, y, 0f) { }
	public static Vector3 zero => new(0, 0, 0);
	public static Vector3 one => new(1, 1, 1);
	public static Vector3 up => new(0, 1, 0);
	public static Vector3 left => new(-1, 0, 0);
	public static Vector3 right => new(1, 0, 0);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public static bool operator ==(Vector3 a, Vector3 b) { var d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	/// <summary>
	/// Approximate here, like ==, while Unity's Equals compares components exactly.
	/// </summary>
	public override bool Equals(object other) => other is Vector3 v && this == v;
	public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2;
	/// <summary>
	/// Uses default float formatting; Unity rounds each component to fixed decimals.
	/// </summary>
	public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
}
