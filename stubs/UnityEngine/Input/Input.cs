// Stands in for the Unity engine: Input. There is no screen to touch: the player's typed tap is
// the one touch (and left click) in its frame (a typed click a touch only), the mouse at zero; a
// typed key (the device's back key is Escape) is down in its frame and up in the next. (The
// player's typed commands act on components directly.)
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public sealed class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool anyKey => Time.frameCount == s_KeyFrame;
        public static bool anyKeyDown => Time.frameCount == s_KeyFrame;
        // A typed tap, or a typed click on a button, is one finger on the screen in its frame: it
        // begins and ends there.
        public static int touchCount => Time.frameCount == s_TapFrame || Time.frameCount == s_TouchFrame ? 1 : 0;
        public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[] { TapTouch() };
        public static bool touchSupported => false;
        public static Vector3 mousePosition => Vector3.zero;
        public static Vector2 mouseScrollDelta => Vector2.zero;
        public static bool mousePresent => false;
        public static string inputString => "";
        public static Vector3 acceleration => Vector3.zero;
        public static DeviceOrientation deviceOrientation => DeviceOrientation.Unknown;

        public static Touch GetTouch(int index) => index == 0 && touchCount == 1 ? TapTouch() : throw new System.ArgumentException("Index out of bounds.");
        static Touch TapTouch() => new Touch { fingerId = 0, position = Vector2.zero, tapCount = 1, phase = TouchPhase.Began };
        public static bool GetKey(KeyCode key) => key == s_Key && Time.frameCount == s_KeyFrame;
        public static bool GetKey(string name) => false;
        public static bool GetKeyDown(KeyCode key) => key == s_Key && Time.frameCount == s_KeyFrame;
        public static bool GetKeyDown(string name) => false;
        public static bool GetKeyUp(KeyCode key) => key == s_Key && Time.frameCount == s_KeyFrame + 1;
        public static bool GetKeyUp(string name) => false;
        // A key pressed (the player's typed "key"): down in the frame it is handled, up in the next.
        static KeyCode s_Key;
        static int s_KeyFrame = -2;
        public static void PressKey(KeyCode key) { s_Key = key; s_KeyFrame = Time.frameCount; }
        // A tap on the screen away from the widgets (the player's typed "tap"): the left button goes
        // down in the frame the tap is handled and up in the next.
        static int s_TapFrame = -2;
        public static void Tap() => s_TapFrame = Time.frameCount;
        // A button pressed (the player's typed click): a touch in its frame, taken by the button.
        static int s_TouchFrame = -2;
        public static void Touch() => s_TouchFrame = Time.frameCount;
        public static bool GetMouseButton(int button) => button == 0 && Time.frameCount == s_TapFrame;
        public static bool GetMouseButtonDown(int button) => button == 0 && Time.frameCount == s_TapFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && Time.frameCount == s_TapFrame + 1;
        public static bool GetButton(string buttonName) => false;
        public static bool GetButtonDown(string buttonName) => false;
        public static bool GetButtonUp(string buttonName) => false;
        public static float GetAxis(string axisName) => 0f;
        public static float GetAxisRaw(string axisName) => 0f;
        public static void ResetInputAxes() { }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }
}
