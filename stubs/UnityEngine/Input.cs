// Stand-in for the Unity engine (Input, KeyCode), written to run the game headless. Keys and touches
// come from Engine.PressKey and Engine.TouchCount.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        // True during the one frame that follows Engine.PressKey(key).
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static int touchCount { get { return Engine.TouchCount; } }

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void Reset()
        {
            pressed.Clear();
            down.Clear();
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }
}
