// The engine stand-in's Color.
namespace UnityEngine;

/// <summary>
/// Unlike Unity's Color, this stub has no clear, gray, operators or Lerp.
/// </summary>
public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color red => new(1, 0, 0);
	public static Color green => new(0, 1, 0);
	public static Color blue => new(0, 0, 1);
	public static Color white => new(1, 1, 1);
	public static Color black => new(0, 0, 0);
	public static Color yellow => new(1, 0.92156863f, 0.015686275f);
	public static Color cyan => new(0, 1, 1);
	public static Color magenta => new(1, 0, 1);
}
