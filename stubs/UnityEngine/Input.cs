// The engine stand-in's Input: mouse buttons, mouse position and keys as the host sets them through Engine.

namespace UnityEngine;

public sealed class Input
{
	internal static readonly HashSet<int> buttons = new(), lastButtons = new();
	internal static readonly HashSet<KeyCode> keys = new(), lastKeys = new();

	public static bool anyKey => buttons.Count > 0 || keys.Count > 0;
	public static Vector3 mousePosition => Engine.MousePosition;
	public static bool GetMouseButtonDown(int button) => buttons.Contains(button) && !lastButtons.Contains(button);
	public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && lastKeys.Contains(key);

	internal static void EndFrame()
	{
		lastButtons.Clear(); lastButtons.UnionWith(buttons);
		lastKeys.Clear(); lastKeys.UnionWith(keys);
	}

	internal static void Clear() { buttons.Clear(); keys.Clear(); EndFrame(); }
}
