// Stand-in for UnityEngine.Debug (Unity engine): the log goes to standard output; warnings and errors are prefixed.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// In this stub this is always false, while Unity returns true in development builds and in
        /// the Editor.
        /// </summary>
        public static bool isDebugBuild => false;

        public static void Log(object message) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));

        public static void LogWarning(object message) => Write("Warning: ", message);

        public static void LogError(object message) => Write("Error: ", message);

        public static void LogException(Exception exception) => Write("Error: ", Describe(exception));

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

        /// <summary>
        /// In this stub these draw nothing, while Unity draws the lines in the Scene view while the
        /// game runs.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        private static readonly object s_Lock = new object();

        private static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (s_Lock) Console.WriteLine(prefix + text);
        }
    }
}
