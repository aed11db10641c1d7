// Stand-in for the Unity engine (UnityEngine.Input, Touch, TouchPhase, KeyCode). Nothing is pressed
// and there are no touches unless the host sets them (SetMouseButton, SetTouches, SetKey, Tap); the
// mouse is present. A button set down reads as "down" in the next frame only, likewise a release as
// "up".
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }

        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
    }

    public static class Input
    {
        static readonly bool[] sButtons = new bool[3];
        static readonly int[] sButtonChangedFrame = { -1, -1, -1 };
        static readonly int[] sTapFrame = { -1, -1, -1 };
        static readonly Dictionary<KeyCode, int> sKeyDownFrame = new Dictionary<KeyCode, int>();
        static Touch[] sTouches = new Touch[0];

        public static Vector3 mousePosition { get; set; }

        public static bool mousePresent { get; set; } = true;

        public static int touchCount { get { return sTouches.Length; } }

        public static Touch[] touches { get { return (Touch[])sTouches.Clone(); } }

        public static Touch GetTouch(int index) { return sTouches[index]; }

        public static bool GetMouseButton(int button)
        {
            return button >= 0 && button < 3 && (sButtons[button] || sTapFrame[button] == Time.frameCount);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button >= 0 && button < 3 && (sButtons[button] && sButtonChangedFrame[button] == Time.frameCount || sTapFrame[button] == Time.frameCount);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button >= 0 && button < 3 && (!sButtons[button] && sButtonChangedFrame[button] == Time.frameCount
                || sTapFrame[button] >= 0 && sTapFrame[button] + 1 == Time.frameCount);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return sKeyDownFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        // ---- for the host ----

        public static void SetMouseButton(int button, bool down)
        {
            if (sButtons[button] == down) return;
            sButtons[button] = down;
            sButtonChangedFrame[button] = Time.frameCount + 1;
        }

        // The key reads as pressed down during the next frame.
        public static void SetKeyDown(KeyCode key) { sKeyDownFrame[key] = Time.frameCount + 1; }

        public static void SetTouches(params Touch[] touches) { sTouches = touches ?? new Touch[0]; }

        // A tap of the button, as a click on the UI is: down in the next frame, up in the one after.
        public static void Tap(int button) { sTapFrame[button] = Time.frameCount + 1; }
    }
}
