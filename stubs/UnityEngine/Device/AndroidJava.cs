// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass (Unity engine): the Java side of an Android
// device. Each call is logged; the answer is the device fact the stand-in knows (Build.VERSION.SDK_INT), a
// fresh Java object for an object result, or the type's default (strings null).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class AndroidJavaObject : IDisposable
    {
        // Static fields a phone on Android 9 reports.
        static readonly Dictionary<string, object> s_KnownStatics = new Dictionary<string, object>
        {
            { "android.os.Build$VERSION.SDK_INT", 28 },
        };

        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) => Log("Call", methodName);

        public T Call<T>(string methodName, params object[] args)
        {
            Log("Call", methodName);
            return Answer<T>(methodName);
        }

        public void CallStatic(string methodName, params object[] args) => Log("CallStatic", methodName);

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Log("CallStatic", methodName);
            object device = null;
            Device(className + "." + methodName, args, ref device);
            if (device is T answer) return answer;
            return Answer<T>(methodName);
        }

        // The answer of a device that another stand-in file beside this one plays (the camera roll).
        static partial void Device(string member, object[] args, ref object answer);

        public T GetStatic<T>(string fieldName)
        {
            Log("GetStatic", fieldName);
            if (s_KnownStatics.TryGetValue(className + "." + fieldName, out object known) && known is T value) return value;
            return Answer<T>(fieldName);
        }

        public void Dispose() { }

        static T Answer<T>(string memberName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(memberName);
            return default(T);
        }

        void Log(string kind, string member) => Console.WriteLine("[AndroidJava] " + kind + " " + className + "." + member);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
