// Stand-in for the Unity engine's input (UnityEngine): keys, mouse and joystick buttons held
// each frame and axes, as the host feeds them; Event.current for OnGUI; cursor and screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        Mouse0, Mouse1, Mouse2,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();
        static List<KeyCode> pressing = new List<KeyCode>();
        static bool released;
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);

        /// <summary>The host names the keys and buttons held during the next frame.</summary>
        public static void Hold(IEnumerable<KeyCode> keys) { pressing = keys.ToList(); }

        /// <summary>The host sets an axis such as "Mouse X" for the next frame; unset axes read 0.</summary>
        public static void SetAxis(string axis, float value) { axes[axis] = value; }

        internal static void Reset() { held.Clear(); previous.Clear(); pressing.Clear(); axes.Clear(); released = false; }

        /// <summary>A UI click's mouse-up reaches OnGUI in the next frame.</summary>
        internal static void Release() { released = true; }

        internal static void BeginFrame() { held = new HashSet<KeyCode>(pressing); }
        internal static void EndFrame() { previous = held; axes.Clear(); }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !previous.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && previous.Contains(key); }

        /// <summary>Horizontal and Vertical follow A/D, S/W and the arrows, as the default input settings.</summary>
        public static float GetAxis(string axisName)
        {
            float value;
            axes.TryGetValue(axisName, out value);
            if (axisName == "Horizontal") return Mathf.Clamp(value + Pair(KeyCode.D, KeyCode.RightArrow) - Pair(KeyCode.A, KeyCode.LeftArrow), -1f, 1f);
            if (axisName == "Vertical") return Mathf.Clamp(value + Pair(KeyCode.W, KeyCode.UpArrow) - Pair(KeyCode.S, KeyCode.DownArrow), -1f, 1f);
            return value;
        }

        static float Pair(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }

        /// <summary>The frame's events for OnGUI, one call each: a click's mouse-up first, then the press.</summary>
        internal static IEnumerable<Event> FrameEvents()
        {
            if (released) yield return new Event { type = EventType.MouseUp, isMouse = true };
            released = false;
            KeyCode pressed = pressing.FirstOrDefault(GetKeyDown);
            if (pressed >= KeyCode.Mouse0 && pressed <= KeyCode.Mouse2) yield return new Event { type = EventType.MouseDown, isMouse = true, button = pressed - KeyCode.Mouse0 };
            else yield return new Event { type = pressed != KeyCode.None ? EventType.KeyDown : EventType.Repaint, isKey = pressed != KeyCode.None, keyCode = pressed };
        }
    }

    public enum EventType { MouseDown, MouseUp, KeyDown, Repaint }

    /// <summary>The frame's key or mouse-button press, or a click's mouse-up, for OnGUI.</summary>
    public class Event
    {
        public static Event current;
        public EventType type;
        public bool isKey, isMouse;
        public KeyCode keyCode;
        public int button;

        public override string ToString()
        {
            return "Event:" + type + (isKey ? " " + keyCode : isMouse ? " button " + button : "");
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }
}
