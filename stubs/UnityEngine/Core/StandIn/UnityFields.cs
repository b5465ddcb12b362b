// Stand-in for the Unity engine's internals: which fields Unity serializes (public or [SerializeField], not static/readonly/[NonSerialized]).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class UnityFields
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, FieldInfo[]> s_All = new Dictionary<Type, FieldInfo[]>();

        // Engine classes whose own fields are engine state, never data.
        internal static bool IsEngineBase(Type t) =>
            t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) ||
            t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(RectTransform);

        // Every instance field below the engine classes, base classes first.
        internal static FieldInfo[] AllFields(Type type)
        {
            if (s_All.TryGetValue(type, out FieldInfo[] cached)) return cached;
            var chain = new List<Type>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType) chain.Insert(0, t);
            var list = new List<FieldInfo>();
            foreach (Type t in chain) list.AddRange(t.GetFields(Declared));
            cached = list.ToArray();
            s_All[type] = cached;
            return cached;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            Type t = f.FieldType;
            // Any field type passes except delegates and pointers. Unity's serializer also leaves
            // out fields whose type it cannot serialize, such as a Dictionary or a class without
            // [Serializable].
            return !typeof(Delegate).IsAssignableFrom(t) && !t.IsPointer;
        }

        internal static IEnumerable<FieldInfo> Serialized(Type type)
        {
            foreach (FieldInfo f in AllFields(type))
                if (IsSerialized(f)) yield return f;
        }

        internal static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }
    }
}
