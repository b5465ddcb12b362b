// Stand-in for the Unity engine's internals: blank placeholders for scene content the host did not set by hand.
// Each serialized field (public or [SerializeField], not [HideInInspector]: those only get empty values) left null gets:
//   GameObject        -> a new child object named after the field;
//   a Component type  -> a new child object named after the field holding that component (its own fields filled
//                        the same way, up to 3 levels), or, for a project type of which the scene holds exactly
//                        one instance, that instance (what the scene's author would have linked);
//   a ScriptableObject or other asset type -> a blank instance named after the field;
//   an array or List of those, null or empty -> one blank element.
// Fields whose name contains "prefab" get templates (objects in no scene, as prefab assets are).
// As Unity's serializer does, null strings become "", null arrays/lists empty ones and null [Serializable] class
// fields new instances. Abstract types are skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Placeholders
    {
        public const int MaxDepth = 3;

        // Link a component field to the single instance of its (project) type in the scene instead of a blank.
        public static bool LinkSingles { get; set; } = true;

        // What the scene holds, for linking fields to the single instance of a project type.
        internal sealed class Context
        {
            internal readonly List<Component> components = new List<Component>();
        }

        // Fills the null fields of every component of the object and its children.
        public static void Fill(GameObject root)
        {
            if (root == null) return;
            var ctx = new Context();
            foreach (GameObject go in World.Walk(root)) ctx.components.AddRange(go.m_Components);
            FillAll(ctx);
        }

        internal static void FillScene(SceneData scene, List<GameObject> keepers)
        {
            var ctx = new Context();
            var roots = new List<GameObject>(scene.roots);
            roots.AddRange(keepers);
            foreach (GameObject root in roots)
                foreach (GameObject go in World.Walk(root)) ctx.components.AddRange(go.m_Components);
            FillAll(ctx);
        }

        private static void FillAll(Context ctx)
        {
            foreach (Component c in ctx.components.ToArray())
                if (!c.m_Destroyed && !(c is Transform)) FillFields(c, 1, ctx);
        }

        internal static void FillFields(object target, int depth, Context ctx) => FillFields(target, depth, ctx, 0);

        private static void FillFields(object target, int depth, Context ctx, int nesting)
        {
            if (target == null || nesting > 5) return;
            GameObject owner = (target as Component)?.gameObject;
            foreach (FieldInfo f in UnityFields.Serialized(target.GetType()))
            {
                if (f.IsDefined(typeof(HideInInspector), true))
                {
                    SerializerDefault(target, f);
                    continue;
                }
                try
                {
                    FillField(target, f, owner, depth, ctx, nesting);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("Placeholder for " + target.GetType().Name + "." + f.Name + " failed: " + e.Message);
                }
            }
        }

        // A hidden field is still serialized: Unity gives it an empty value, never a placeholder.
        private static void SerializerDefault(object target, FieldInfo f)
        {
            Type ft = f.FieldType;
            if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(ft)) return;
            Type element = UnityFields.ElementType(ft);
            if (ft == typeof(string)) f.SetValue(target, "");
            else if (element != null) f.SetValue(target, NewList(ft, element, null));
            else if (IsDataClass(ft)) f.SetValue(target, Activator.CreateInstance(ft, true));
        }

        private static void FillField(object target, FieldInfo f, GameObject owner, int depth, Context ctx, int nesting)
        {
            Type ft = f.FieldType;
            object value = f.GetValue(target);
            bool prefab = f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;

            if (typeof(Object).IsAssignableFrom(ft))
            {
                if (value is Object o && o) return;
                if (depth > MaxDepth) return;
                Object blank = Make(ft, f.Name, owner, depth, ctx, prefab);
                if (blank != null) f.SetValue(target, blank);
                return;
            }
            if (ft == typeof(string))
            {
                if (value == null) f.SetValue(target, "");
                return;
            }
            Type element = UnityFields.ElementType(ft);
            if (element != null)
            {
                IList list = value as IList;
                if (list == null || list.Count == 0)
                {
                    object one = typeof(Object).IsAssignableFrom(element) && depth <= MaxDepth
                        ? Make(element, f.Name, owner, depth, ctx, prefab) : null;
                    if (list == null || one != null) f.SetValue(target, NewList(ft, element, one));
                    return;
                }
                if (IsDataClass(element))
                    foreach (object item in list) FillFields(item, depth, ctx, nesting + 1);
                return;
            }
            if (IsDataClass(ft))
            {
                if (value == null)
                {
                    value = Activator.CreateInstance(ft, true);
                    f.SetValue(target, value);
                }
                FillFields(value, depth, ctx, nesting + 1);
            }
        }

        // A [Serializable] class (not an engine object) that Unity would create and serialize in place.
        private static bool IsDataClass(Type t) =>
            t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>));

        private static object NewList(Type listType, Type element, object one)
        {
            if (listType.IsArray)
            {
                Array a = Array.CreateInstance(element, one != null ? 1 : 0);
                if (one != null) a.SetValue(one, 0);
                return a;
            }
            var list = (IList)Activator.CreateInstance(listType);
            if (one != null) list.Add(one);
            return list;
        }

        private static bool Skipped(Type t) =>
            t.IsAbstract || t.IsInterface || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);

        private static Object Make(Type t, string name, GameObject owner, int depth, Context ctx, bool prefab)
        {
            if (Skipped(t)) return null;
            if (t == typeof(GameObject)) return Attach(new GameObject(name, (SceneData)null), owner, prefab);
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (!prefab && LinkSingles && ctx != null && Single(t, ctx) is Component linked) return linked;
                var go = new GameObject(name, (SceneData)null);
                Component c = go.AddComponent(t);
                if (c == null) return null;
                foreach (Component each in go.m_Components.ToArray())
                    if (!(each is Transform)) FillFields(each, depth + 1, ctx);
                Attach(go, owner, prefab);
                return c;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(t))
            {
                ScriptableObject so = ScriptableObject.CreateRaw(t);
                so.name = name;
                FillFields(so, depth + 1, ctx);
                Lifecycle.CallPlain(so, "OnEnable");
                return so;
            }
            return Resources.Blank(t, name);
        }

        // Placeholders go under the component's object (scene unload cleans them); prefab ones stay templates.
        private static GameObject Attach(GameObject go, GameObject owner, bool prefab)
        {
            if (!prefab && owner != null) go.transform.SetParent(owner.transform, false);
            return go;
        }

        private static Component Single(Type t, Context ctx)
        {
            if (t.Assembly == typeof(Object).Assembly) return null;
            Component found = null;
            foreach (Component c in ctx.components)
            {
                if (c.m_Destroyed || !t.IsInstanceOfType(c)) continue;
                if (found != null) return null;
                found = c;
            }
            return found;
        }
    }
}
