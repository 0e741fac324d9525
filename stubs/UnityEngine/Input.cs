// Stand-in for Unity's Input, Time and Cursor. The host presses and releases keys and declares the axes.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, A, D, E, I, J, K, L, Q, S, W, LeftControl, UpArrow, DownArrow, LeftArrow, RightArrow,
        Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, (KeyCode negative, KeyCode positive)> axes = new Dictionary<string, (KeyCode, KeyCode)>();

        public static void Press(KeyCode key) { held.Add(key); pressed.Add(key); }
        public static void Release(KeyCode key) { held.Remove(key); released.Add(key); }
        public static void SetAxis(string axis, KeyCode negative, KeyCode positive) => axes[axis] = (negative, positive);

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Key(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Key(name));

        public static float GetAxisRaw(string axis)
        {
            // An axis that was never declared throws KeyNotFoundException here, whereas Unity
            // throws ArgumentException for an axis that is not set up.
            var (negative, positive) = axes[axis];
            return (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
        }

        // Unity's names for the keypad: "[4]" is Keypad4.
        static KeyCode Key(string name) => (KeyCode)System.Enum.Parse(typeof(KeyCode), "Keypad" + name.Trim('[', ']'));

        // A press or release counts in the first frame after it.
        internal static void NextFrame()
        {
            down = new HashSet<KeyCode>(pressed);
            up = new HashSet<KeyCode>(released);
            pressed.Clear();
            released.Clear();
        }

        internal static void Reset()
        {
            held.Clear(); pressed.Clear(); released.Clear(); down.Clear(); up.Clear(); axes.Clear();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A fixed 0.02 s per frame scaled by timeScale, whereas Unity's deltaTime is the measured
        /// time of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }
}
