// Stand-in for UnityEngine.Object (Unity engine): names, instance ids, Unity null semantics, Destroy, Instantiate, Find.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextId;

        internal int m_InstanceID;
        internal bool m_Destroyed;
        private string m_Name = "";

        public Object()
        {
            m_InstanceID = NewInstanceId();
            if (!(this is GameObject) && !(this is Component))
                World.RegisterAsset(this);
        }

        internal static int NewInstanceId() => ++s_NextId;

        // Components share their GameObject's name.
        public string name
        {
            get => this is Component c ? (c.gameObject != null ? c.gameObject.name : m_Name) : m_Name;
            set
            {
                if (this is Component c && c.gameObject != null) c.gameObject.name = value;
                else m_Name = value ?? "";
            }
        }

        public override int GetHashCode() => m_InstanceID;

        public override bool Equals(object other)
        {
            if (other == null) return IsNull(this);
            if (!(other is Object o)) return false;
            return this == o;
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => !IsNull(exists);

        // --- Destroy -------------------------------------------------------

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            World.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) => World.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target) => World.DontDestroyOnLoad(target);

        // --- Instantiate ---------------------------------------------------

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, false, null, null);

        public static Object Instantiate(Object original, Transform parent) => Cloner.Instantiate(original, parent, false, null, null);

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) =>
            Cloner.Instantiate(original, parent, instantiateInWorldSpace, null, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Cloner.Instantiate(original, null, true, position, rotation);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) =>
            Cloner.Instantiate(original, parent, true, position, rotation);

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Instantiate((Object)original, parent, worldPositionStays);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Instantiate((Object)original, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Instantiate((Object)original, position, rotation, parent);

        internal Object CloneMembers() => (Object)MemberwiseClone();

        // --- Find ----------------------------------------------------------

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] found = FindObjectsOfType(typeof(T));
            T[] result = new T[found.Length];
            for (int i = 0; i < found.Length; i++) result[i] = (T)found[i];
            return result;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type) => World.FindObjects(type, false).ToArray();
    }
}
