// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode: a device with no touches or mouse pressed; a key is down for one frame when the host's player types it (PressKey).
namespace UnityEngine
{
    public static class Input
    {
        static KeyCode s_Key;
        static int s_KeyFrame = -1;

        // The host's player presses the key: it is down during the next frame and up the frame after.
        public static void PressKey(KeyCode key)
        {
            s_Key = key;
            s_KeyFrame = Time.frameCount + 1;
        }

        // A new run (EngineLoop.Reset: its frames count from 0 again) starts with no key down.
        internal static void ResetKey()
        {
            s_KeyFrame = -1;
        }

        public static int touchCount
        {
            get { return 0; }
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static Touch GetTouch(int index)
        {
            throw new UnityException("Index out of bounds.");
        }

        public static bool GetKey(KeyCode key)
        {
            return key == s_Key && Time.frameCount == s_KeyFrame;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == s_Key && Time.frameCount == s_KeyFrame;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return key == s_Key && Time.frameCount == s_KeyFrame + 1;
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }

        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        public static float GetAxisRaw(string axisName)
        {
            return 0f;
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Alpha0 = 48,
        B = 98,
        E = 101,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        O = 111,
        P = 112,
        Y = 121,
        Delete = 127,
        Keypad0 = 256,
        Keypad1 = 257,
        Keypad2 = 258,
        Keypad3 = 259,
        Keypad4 = 260,
        Keypad5 = 261,
        Keypad6 = 262,
        Keypad7 = 263,
        Keypad8 = 264,
        Keypad9 = 265,
        KeypadPeriod = 266,
        Insert = 277,
        F1 = 282,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        F6 = 287,
        F7 = 288,
        F8 = 289,
        F9 = 290,
        F10 = 291,
        F12 = 293,
        LeftShift = 304,
        LeftControl = 306,
        LeftAlt = 308
    }
}
