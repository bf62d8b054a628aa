// Stand-in for the Unity engine: the keyboard, whose keys the host holds and releases.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { A, D, W, S, LeftArrow, RightArrow, UpArrow, DownArrow, Space, Escape }

    public static class Input
    {
        static readonly Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode>
        {
            ["a"] = KeyCode.A, ["d"] = KeyCode.D, ["w"] = KeyCode.W, ["s"] = KeyCode.S,
            ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow,
            ["space"] = KeyCode.Space, ["escape"] = KeyCode.Escape,
        };
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), wentDown = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        // true only in the frame in which the key went down
        public static bool GetKeyDown(string name) => wentDown.Contains(names[name]);

        /// <summary>
        /// Unlike Unity, the axis jumps straight to -1, 0 or 1, and any name other than Horizontal
        /// reads the vertical keys.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);

        static float Axis(KeyCode plus, KeyCode plusArrow, KeyCode minus, KeyCode minusArrow) =>
            (GetKey(plus) || GetKey(plusArrow) ? 1 : 0) - (GetKey(minus) || GetKey(minusArrow) ? 1 : 0);

        // for the host: false for a key name it does not know
        public static bool Hold(string name)
        {
            if (!names.TryGetValue(name, out KeyCode key)) return false;
            if (held.Add(key)) wentDown.Add(key);
            return true;
        }

        public static void Release(string name) => held.Remove(names[name]);

        internal static void EndFrame() => wentDown.Clear();

        internal static void Clear()
        {
            held.Clear();
            wentDown.Clear();
        }
    }
}
