// Stand-in for the Unity engine (UnityEngine): not Unity's code; plain behaviour for running the game outside Unity.
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    /// <summary>
    /// What runs the game in place of Unity's player (stand-in only; used by the console player and the tests).
    /// Input is queued: PressKey, Tap and Swipe add steps, and each Frame() makes the next step the current input
    /// (one step per frame); RunPendingInput() runs frames until every queued step has been played.
    /// </summary>
    public static class EngineHost
    {
        static readonly object printLock = new object();

        /// <summary>Every line printed (Debug.Log, texts shown) since the scene was loaded.</summary>
        public static readonly List<string> Output = new List<string>();
        /// <summary>Also write every printed line to the console.</summary>
        public static bool Echo = true;
        /// <summary>Gizmo shapes drawn (by DrawGizmos) since the scene was loaded.</summary>
        public static int GizmoShapeCount => Gizmos.shapes;

        internal static void Print(string line)
        {
            lock (printLock)
            {
                Output.Add(line);
                if (Echo) Console.WriteLine(line);
            }
        }

        /// <summary>Resets the world, builds the scene (no Awake while building), then Awake + OnEnable of every
        /// active component in creation order. Start runs in the first Frame().</summary>
        public static void LoadScene(Action build)
        {
            Engine.Reset();
            Input.Reset();
            Time.Reset();
            Gizmos.shapes = 0;
            Advertisement.Reset();
            Analytics.Analytics.Reset();
            lock (printLock) Output.Clear();
            Engine.loading = true;
            try { build?.Invoke(); }
            finally { Engine.loading = false; }
            Engine.WakeAll();
            clock.Restart();
        }

        /// <summary>One frame: time advances, next input step, Start, Update, coroutines, animations and audio, destroys.</summary>
        public static void Frame()
        {
            Engine.RunFrame();
            double ahead = Time.now - clock.Elapsed.TotalSeconds;
            if (RealTime && ahead > 0) System.Threading.Thread.Sleep((int)(ahead * 1000));
        }

        /// <summary>Pace the frames to real time, as Unity's player does at its frame rate (the console player
        /// sets it; the game measures some times with DateTime.Now). Tests run frames as fast as they can.</summary>
        public static bool RealTime;
        static readonly System.Diagnostics.Stopwatch clock = new System.Diagnostics.Stopwatch();

        /// <summary>Frames until s seconds of game time have passed (at least one frame).</summary>
        public static void RunSeconds(float s)
        {
            double end = Time.now + s - 1e-6;
            do Frame(); while (Time.now < end);
        }

        public static void PressKey(KeyCode k) => Input.QueueKey(k);
        /// <summary>Pointer down (touch Began) in the next frame, up (touch Ended) in the one after.</summary>
        public static void Tap(Vector2 screenPoint) => Input.QueuePointer(screenPoint, screenPoint, 0);
        /// <summary>Down at from, moving for `frames` frames, released at to.</summary>
        public static void Swipe(Vector2 from, Vector2 to, int frames) => Input.QueuePointer(from, to, Math.Max(1, frames));
        public static bool HasPendingInput => Input.Pending;
        /// <summary>Runs frames until no queued input step is left.</summary>
        public static void RunPendingInput() { while (Input.Pending) Frame(); }

        public static List<GameObject> AllObjects() => new List<GameObject>(Engine.Objects());
        public static IEnumerable<T> FindAll<T>()
        {
            List<T> r = new List<T>();
            foreach (Component c in Engine.Components()) if (c is T x) r.Add(x);
            return r;
        }
        public static GameObject FindAnyByName(string name)
        {
            foreach (GameObject g in Engine.Objects()) if (g.name == name) return g;
            return null;
        }

        /// <summary>Calls OnDrawGizmos of the active and enabled components.</summary>
        public static void DrawGizmos()
        {
            foreach (Component c in Engine.Components())
                if (c is MonoBehaviour mb && mb.enabled && mb.go.activeInHierarchy)
                    Messages.Call(mb, Messages.For(mb).OnDrawGizmos);
        }

        /// <summary>Among enabled cameras active in hierarchy, the one of highest depth (first created on a tie).</summary>
        public static Camera ActiveCameraOfHighestDepth()
        {
            Camera best = null;
            foreach (Camera c in Camera.allCameras) if (best == null || c.depth > best.depth) best = c;
            return best;
        }

        /// <summary>Screen point of the object's world position seen by ActiveCameraOfHighestDepth().</summary>
        public static Vector2 ScreenPointOf(GameObject go)
        {
            Camera cam = ActiveCameraOfHighestDepth();
            if (cam == null) throw new InvalidOperationException("No active camera.");
            return cam.WorldToScreenPoint(go.transform.position);
        }
    }
}
