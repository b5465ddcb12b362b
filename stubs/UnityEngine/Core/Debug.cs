// Stand-in for UnityEngine.Debug (Unity engine): the log goes to standard output; warnings and errors are prefixed.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild => false;

        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => Write("", string.Format(format, args));

        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogWarningFormat(string format, params object[] args) => Write("Warning: ", string.Format(format, args));

        public static void LogError(object message) => Write("Error: ", message);
        public static void LogError(object message, Object context) => Write("Error: ", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));

        public static void LogException(Exception exception) => Write("Error: ", Describe(exception));
        public static void LogException(Exception exception, Object context) => Write("Error: ", Describe(exception));

        // The exception and its stack, without the engine's reflection frames.
        private static string Describe(Exception e)
        {
            if (e == null) return "Null";
            var lines = e.ToString().Split('\n');
            var kept = new System.Collections.Generic.List<string>();
            foreach (string line in lines)
                if (!line.TrimStart().StartsWith("at System.Reflection.") && !line.TrimStart().StartsWith("at StandIn.")) kept.Add(line.TrimEnd('\r'));
            return string.Join("\n", kept);
        }

        public static void Assert(bool condition) { if (!condition) Write("Error: ", "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write("Error: ", message); }
        public static void Assert(bool condition, string message) { if (!condition) Write("Error: ", message); }

        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }

        public static void Break() { }

        private static readonly object s_Lock = new object();

        private static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (s_Lock) Console.WriteLine(prefix + text);
        }
    }
}
