// The engine stand-in's Quaternion: identity, Euler (Unity's z, x, y order), LookRotation, Lerp and the product.

namespace UnityEngine;

public struct Quaternion
{
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new(0, 0, 0, 1);

	public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

	static Quaternion Axis(float ax, float ay, float az, float degrees)
	{
		double h = degrees * Math.PI / 360.0;
		float s = (float)Math.Sin(h);
		return new(ax * s, ay * s, az * s, (float)Math.Cos(h));
	}

	/// <summary>The rotation whose forward (z) points along the direction, with world up kept up.</summary>
	public static Quaternion LookRotation(Vector3 forward)
	{
		// Gives identity like Unity, but without Unity's logged warning.
		if (forward == Vector3.zero) return identity;
		double yaw = Math.Atan2(forward.x, forward.z), pitch = -Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z));
		return Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
	}

	public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
	{
		t = Math.Clamp(t, 0f, 1f);
		if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
		var q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
		float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		return n < 1e-6f ? identity : new(q.x / n, q.y / n, q.z / n, q.w / n);
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x, a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	internal static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);
}
