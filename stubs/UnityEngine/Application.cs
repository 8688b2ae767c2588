// The engine stand-in's Application: level loads through the Engine's builders; Quit and OpenURL are recorded.
namespace UnityEngine;

public sealed class Application
{
	/// <summary>Inside a frame the level loads at the end of it; outside a frame at once.</summary>
	public static void LoadLevel(int index) { Engine.Load(index); }
	public static void LoadLevel(string name) { Engine.Load(name); }
	public static void OpenURL(string url) { Engine.OpenedURLs.Add(url); }
	public static void Quit() { Engine.QuitCalled = true; }
}
