// Stands in for the Unity engine: Debug, printing to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object s_Lock = new object();

        /// <summary>Lowest type printed (UNITY_LOG_LEVEL=error|warning|log; default log).</summary>
        static readonly int s_MinLevel = ParseLevel(Environment.GetEnvironmentVariable("UNITY_LOG_LEVEL"));
        /// <summary>
        /// Unity reads no such variable. Here the console filter is fixed once, when the type
        /// loads, and "none" maps to 9, above every level, so nothing is printed while
        /// Application.RaiseLog still fires.
        /// </summary>
        static int ParseLevel(string s) => s == null ? 0 : s.ToLowerInvariant() switch { "none" => 9, "error" => 2, "warning" => 1, _ => 0 };

        /// <summary>
        /// Always false in this stub; Unity gives true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => false;
        public static bool developerConsoleVisible { get; set; }

        static void Write(LogType type, object message, Object context)
        {
            int level = type == LogType.Log ? 0 : type == LogType.Warning ? 1 : 2;
            string text = message == null ? "Null" : message.ToString();
            if (level >= s_MinLevel)
            {
                string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "[Warning] " : type == LogType.Exception ? "[Exception] " : "[Error] ";
                lock (s_Lock) Console.WriteLine(prefix + text);
            }
            // Exceptions get Environment.StackTrace, the stack of this logging call rather than
            // the exception's own trace that Unity reports; every other type gets an empty trace.
            Application.RaiseLog(text, type == LogType.Exception ? Environment.StackTrace : "", type);
        }

        public static void Log(object message) => Write(LogType.Log, message, null);
        public static void Log(object message, Object context) => Write(LogType.Log, message, context);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, Format(format, args), null);
        public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, Format(format, args), context);
        public static void LogWarning(object message) => Write(LogType.Warning, message, null);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message, context);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, Format(format, args), null);
        public static void LogWarningFormat(Object context, string format, params object[] args) => Write(LogType.Warning, Format(format, args), context);
        public static void LogError(object message) => Write(LogType.Error, message, null);
        public static void LogError(object message, Object context) => Write(LogType.Error, message, context);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, Format(format, args), null);
        public static void LogErrorFormat(Object context, string format, params object[] args) => Write(LogType.Error, Format(format, args), context);
        public static void LogException(Exception exception) => Write(LogType.Exception, exception, null);
        public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception, context);
        public static void LogAssertion(object message) => Write(LogType.Assert, message, null);

        static string Format(string format, object[] args)
        {
            if (format == null) return "Null";
            try { return args == null || args.Length == 0 ? format : string.Format(format, args); }
            catch (FormatException) { return format; }
        }

        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message, null); }
        public static void Assert(bool condition, string message) { if (!condition) Write(LogType.Assert, message, null); }
        public static void Assert(bool condition, object message, Object context) { if (!condition) Write(LogType.Assert, message, context); }
        public static void AssertFormat(bool condition, string format, params object[] args) { if (!condition) Write(LogType.Assert, Format(format, args), null); }

        /// <summary>Pauses the editor; a player does nothing.</summary>
        public static void Break() { }
        public static void DebugBreak() { }
        public static void ClearDeveloperConsole() { }
        /// <summary>
        /// Draws nothing; Unity draws these lines in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
    }
}
