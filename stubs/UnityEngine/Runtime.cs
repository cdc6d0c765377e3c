// Stand-in for the Unity engine (UnityEngine): not Unity's code; plain behaviour for running the game outside Unity.
using System;
using System.Collections;
using System.IO;

namespace UnityEngine
{
    /// <summary>Frame time: every frame lasts 1 / Application.targetFrameRate seconds (60 frames a second when it is not set).</summary>
    public static class Time
    {
        internal static double now, levelStart;
        static float frameDelta = -1;
        static int frames;

        static float Nominal => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
        public static float deltaTime => frameDelta > 0 ? frameDelta : Nominal;
        public static float time => (float)now;
        public static float timeSinceLevelLoad => (float)(now - levelStart);
        public static int frameCount => frames;

        internal static void BeginFrame()
        {
            frameDelta = Nominal;
            frames++;
            now += frameDelta;
        }
        internal static void Reset() { now = levelStart = 0; frames = 0; frameDelta = -1; }
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
        Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
        Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
        Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }

    public static class Application
    {
        static string dataPath;
        public static int targetFrameRate = -1;
        /// <summary>Set by the host; English unless set.</summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        /// <summary>
        /// A plain settable field fixed at "1.0" here; Unity's Application.version is read-only and
        /// comes from the project settings.
        /// </summary>
        public static string version = "1.0";

        /// <summary>Settable by the host; by default a folder under the system temp directory (created on first use).</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.Combine(Path.GetTempPath(), "RushFight", "persistent");
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
            // Unity makes sure the folder exists
            set
            {
                dataPath = value;
                Directory.CreateDirectory(dataPath);
            }
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
    }

    /// <summary>Every line goes to EngineHost.Output (and the console when EngineHost.Echo).</summary>
    public static class Debug
    {
        static string Text(object message) => message == null ? "Null" : message.ToString();
        public static void Log(object message) => EngineHost.Print(Text(message));
        public static void Log(object message, Object context) => Log(message);
        /// <summary>
        /// Warnings and errors print exactly like Log here, with no level mark, and the context
        /// object is dropped; Unity keeps the log type and links the entry to that object.
        /// </summary>
        public static void LogWarning(object message) => EngineHost.Print(Text(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => EngineHost.Print(Text(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => EngineHost.Print(exception.ToString());
    }

    public static class Resources
    {
        /// <summary>
        /// Frees nothing here and returns an operation that is already done; Unity unloads the
        /// assets nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    /// <summary>Scene-view drawing: only counts the shapes (EngineHost.GizmoShapeCount).</summary>
    public static class Gizmos
    {
        internal static int shapes;
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) => shapes++;
        public static void DrawWireCube(Vector3 center, Vector3 size) => shapes++;
        public static void DrawCube(Vector3 center, Vector3 size) => shapes++;
        public static void DrawWireSphere(Vector3 center, float radius) => shapes++;
        public static void DrawSphere(Vector3 center, float radius) => shapes++;
    }

    public class YieldInstruction { }

    /// <summary>Waits while keepWaiting is true (checked once a frame).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    /// <summary>A running coroutine (returned by StartCoroutine; can be yielded to wait for its end).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool finished;
        internal object wait;
        internal Coroutine child;
        internal double resumeAt;
        internal int lastFrame;
    }

    /// <summary>Already finished: nothing loads asynchronously here.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone => true;
        public float progress => 1f;
    }
}
