/*
 * Writes messages to the Unity console, prefixed with the name of the class that called the
 * logger, and keeps each prefixed message in an in-memory list. Outside the editor, a formatted
 * call stack is appended before printing. The three logging methods share one sequence: build the
 * text, record it, extend it, then print it if allowed.
 */
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;


namespace TorvaRa
{
    public static class MKLog {

        /// <summary>
        /// When false, messages reach the console only in the editor or a development build, but
        /// they are still added to logs.
        /// </summary>
        public static bool enableOnRelease = true;
        /// <summary>
        /// Holds every prefixed message without its stack trace, whether or not it was printed.
        /// </summary>
        static List<string> logs = new List<string>();

        public static void Log (string message, string color = null)
        {
            // Color markup is added only in the editor, so player logs carry plain text.
            if (Application.isEditor && !string.IsNullOrEmpty(color))
                message = " <color=" + color + ">" + message + "</color> ";

            string debug = string.Format("{0} {1}", CallingClass, message);
            logs.Add(debug);
            if (!Application.isEditor)
                debug = debug + "\n" + StackTrace;
            if (enableOnRelease || Application.isEditor || Debug.isDebugBuild )
                Debug.Log (debug);
            
        }

        /// <summary>
        /// Unlike Log, this takes no color, and the placeholders are filled before the class prefix
        /// is added.
        /// </summary>
        public static void LogFormat (string message, params object[] args)
        {
            string debug = string.Format(message, args);
            debug = string.Format("{0} {1}", CallingClass, debug);
            logs.Add(debug);
            if (!Application.isEditor)
                debug = debug + "\n" + StackTrace;
            if (enableOnRelease || Application.isEditor || Debug.isDebugBuild)
                Debug.Log (debug);
        }
        /// <summary>
        /// Follows the same steps as Log but prints through Debug.LogError.
        /// </summary>
        public static void LogError (string message, string color = null)
        {
            if (Application.isEditor && !string.IsNullOrEmpty(color))
                message = " <color=" + color + ">" + message + "</color> ";

            string debug = string.Format("{0} {1}", CallingClass, message);
            logs.Add(debug);
            if (!Application.isEditor)
                debug = debug + "\n" + StackTrace;
            if (enableOnRelease || Application.isEditor || Debug.isDebugBuild)
                Debug.LogError (debug);
        }

        public static string StackTrace
        {
            get
            {
                StackTrace stackTrace= new StackTrace(true);

                // Frame 0 is this getter and frame 1 the logging method, so output starts at its
                // caller. With five frames, min(4, 2) gives 2. An empty trace gives -1 and returns
                // an empty string.
                int skipFrames = Mathf.Min(stackTrace.FrameCount - 1, 2);
                if (skipFrames < 0)
                    return "";

                string finalStack = "";
                for (int i = skipFrames; i < stackTrace.FrameCount; i++)
                {
                    StackFrame stackFrame = stackTrace.GetFrame(i); 
                    string className = stackFrame.GetMethod().DeclaringType.Name;
                    string methodName = stackFrame.GetMethod().Name;
                    string filename = stackFrame.GetFileName();
                    string lineNumber = stackFrame.GetFileLineNumber().ToString();

                    finalStack += string.Format("-   [{0}] {1}() ({2}) Ln:{3} " + "\n", className, methodName, filename, lineNumber);
                }

                return finalStack;
            }
        }
        public static string CallingClass
        {
            get
            {
                StackTrace stackTrace= new StackTrace();           // get call stack
                // Counting from this getter, frame 2 is the code that called Log, LogFormat or
                // LogError. A one-frame trace gives 0 and names this class.
                int skipFrames = Mathf.Min(stackTrace.FrameCount - 1, 2);
                if (skipFrames < 0)
                    return "[NoClass]";
                StackFrame stackFrame = stackTrace.GetFrame(skipFrames);   
                string className = stackFrame.GetMethod().DeclaringType.Name;
                return "[" + className + "]";
            }
        }


    }

}
