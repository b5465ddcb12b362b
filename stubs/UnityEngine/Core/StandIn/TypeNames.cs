// Stand-in for the Unity engine's internals: finds a type by its full or short name in the loaded assemblies.
using System;
using System.Collections.Generic;

namespace StandIn
{
    internal static class TypeNames
    {
        private static readonly Dictionary<string, Type> s_Cache = new Dictionary<string, Type>();

        internal static Type Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (s_Cache.TryGetValue(name, out Type found)) return found;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                found = asm.GetType(name, false);
                if (found != null) break;
            }
            if (found == null)
            {
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = asm.GetTypes(); }
                    catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                        if (t != null && t.Name == name) { found = t; break; }
                    if (found != null) break;
                }
            }
            s_Cache[name] = found;
            return found;
        }
    }
}
