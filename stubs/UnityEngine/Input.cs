// Stand-in for the Unity engine (UnityEngine): not Unity's code; plain behaviour for running the game outside Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Input of the current frame. The host queues input steps (EngineHost.PressKey, Tap, Swipe); each Frame()
    /// makes the next queued step current, and the per-frame flags (down / up / touches) end with the frame.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), downNow = new HashSet<KeyCode>(), upNow = new HashSet<KeyCode>();
        static readonly Queue<Action> steps = new Queue<Action>();
        static Vector3 pointer, pointerDelta;
        static Touch[] current = new Touch[0];

        public static Vector3 mousePosition => pointer;
        public static Touch[] touches => (Touch[])current.Clone();
        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => downNow.Contains(key);
        public static bool GetKeyUp(KeyCode key) => upNow.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => downNow.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => upNow.Contains(KeyCode.Mouse0 + button);

        static KeyCode[] ButtonKeys(string name)
        {
            switch (name)
            {
                case "Fire1": return new[] { KeyCode.LeftControl, KeyCode.Mouse0 };
                case "Fire2": return new[] { KeyCode.LeftAlt, KeyCode.Mouse1 };
                case "Fire3": return new[] { KeyCode.LeftShift, KeyCode.Mouse2 };
                case "Jump": return new[] { KeyCode.Space };
                case "Submit": return new[] { KeyCode.Return };
                case "Cancel": return new[] { KeyCode.Escape };
                case "Horizontal": return new[] { KeyCode.A, KeyCode.D, KeyCode.LeftArrow, KeyCode.RightArrow };
                case "Vertical": return new[] { KeyCode.S, KeyCode.W, KeyCode.DownArrow, KeyCode.UpArrow };
                default: throw new ArgumentException($"Input Button {name} is not setup.");
            }
        }
        public static bool GetButton(string name) => Array.Exists(ButtonKeys(name), held.Contains);
        public static bool GetButtonDown(string name) => Array.Exists(ButtonKeys(name), downNow.Contains);
        public static bool GetButtonUp(string name) => Array.Exists(ButtonKeys(name), upNow.Contains);

        /// <summary>Unsmoothed: -1, 0 or 1 for keys, the pointer's movement this frame for "Mouse X"/"Mouse Y".</summary>
        public static float GetAxis(string name) => GetAxisRaw(name);
        public static float GetAxisRaw(string name)
        {
            float Pair(KeyCode neg1, KeyCode neg2, KeyCode pos1, KeyCode pos2) =>
                (held.Contains(pos1) || held.Contains(pos2) ? 1 : 0) - (held.Contains(neg1) || held.Contains(neg2) ? 1 : 0);
            switch (name)
            {
                case "Horizontal": return Pair(KeyCode.A, KeyCode.LeftArrow, KeyCode.D, KeyCode.RightArrow);
                case "Vertical": return Pair(KeyCode.S, KeyCode.DownArrow, KeyCode.W, KeyCode.UpArrow);
                case "Mouse X": return pointerDelta.x;
                case "Mouse Y": return pointerDelta.y;
                // Always 0 in this stub, since nothing here stores wheel movement; Unity reports
                // how far the wheel turned this frame.
                case "Mouse ScrollWheel": return 0;
                default:
                    try { return GetButton(name) ? 1 : 0; }
                    catch (ArgumentException) { throw new ArgumentException($"Input Axis {name} is not setup."); }
            }
        }

        // ---- host side ----
        internal static bool Pending => steps.Count > 0;

        internal static void BeginFrame()
        {
            if (steps.Count > 0) steps.Dequeue()();
        }
        internal static void EndFrame()
        {
            downNow.Clear(); upNow.Clear();
            current = new Touch[0];
            pointerDelta = Vector3.zero;
        }
        internal static void Reset()
        {
            steps.Clear(); held.Clear();
            EndFrame();
            pointer = Vector3.zero;
        }

        internal static void QueueKey(KeyCode k)
        {
            steps.Enqueue(() => { held.Add(k); downNow.Add(k); });
            steps.Enqueue(() => { held.Remove(k); upNow.Add(k); });
        }

        static void MoveTo(Vector2 p) { pointerDelta = (Vector3)p - pointer; pointer = p; }
        /// <summary>
        /// The touch's tapCount is fixed at 1 in this stub, whereas Unity counts quick repeated
        /// taps at the same spot.
        /// </summary>
        static void SetTouch(TouchPhase phase) =>
            current = new[] { new Touch { fingerId = 0, position = pointer, deltaPosition = pointerDelta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase } };

        internal static void QueuePointer(Vector2 from, Vector2 to, int moveFrames)
        {
            steps.Enqueue(() => { MoveTo(from); held.Add(KeyCode.Mouse0); downNow.Add(KeyCode.Mouse0); SetTouch(TouchPhase.Began); });
            for (int i = 1; i <= moveFrames; i++)
            {
                // the release frame takes the last step, as a finger still moving when it lifts
                Vector2 p = Vector2.Lerp(from, to, (float)i / (moveFrames + 1));
                steps.Enqueue(() => { MoveTo(p); SetTouch(pointerDelta == Vector3.zero ? TouchPhase.Stationary : TouchPhase.Moved); });
            }
            steps.Enqueue(() => { MoveTo(to); held.Remove(KeyCode.Mouse0); upNow.Add(KeyCode.Mouse0); SetTouch(TouchPhase.Ended); });
        }
    }
}
