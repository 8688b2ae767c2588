// The engine stand-in's PlayerPrefs: kept in memory until Engine.Reset.

namespace UnityEngine;

public sealed class PlayerPrefs
{
	internal static readonly Dictionary<string, object> prefs = new();

	public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
	public static void SetInt(string key, int value) { prefs[key] = value; }
	public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
	public static void SetString(string key, string value) { prefs[key] = value; }
	/// <summary>
	/// Writes nothing here, unlike Unity's Save, which writes the prefs to disk.
	/// </summary>
	public static void Save() { }
}
