// The engine stand-in's Input: mouse buttons, mouse position and keys as the host sets them through Engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Input
    {
        internal static readonly HashSet<int> buttons = new HashSet<int>(), lastButtons = new HashSet<int>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();

        public static bool anyKey { get { return buttons.Count > 0 || keys.Count > 0; } }
        public static Vector3 mousePosition { get { return Engine.MousePosition; } }
        public static bool GetMouseButton(int button) { return buttons.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return buttons.Contains(button) && !lastButtons.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return !buttons.Contains(button) && lastButtons.Contains(button); }
        public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys.Contains(key); }

        internal static void EndFrame()
        {
            lastButtons.Clear(); lastButtons.UnionWith(buttons);
            lastKeys.Clear(); lastKeys.UnionWith(keys);
        }

        internal static void Clear() { buttons.Clear(); keys.Clear(); EndFrame(); }
    }
}
