// Stand-in for UnityEngine.Resources (Unity engine): files from Resources/ next to the running program.
// Text files give TextAssets, <path>.json a ScriptableObject, <path>.prefab.json a prefab; anything else a blank
// object of the asked type named after the path (prefabs: a blank GameObject template, in no scene).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] s_TextExtensions = { ".txt", ".xml", ".json", ".csv", ".bytes", ".html", ".htm", ".yaml", ".tsv" };
        private static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();

        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            path = path.Replace('\\', '/').Trim('/');
            Type type = systemTypeInstance ?? typeof(Object);
            if (s_Cache.TryGetValue((path, type), out Object cached) && cached) return cached;
            Object loaded = LoadUncached(path, type);
            if (loaded != null) s_Cache[(path, type)] = loaded;
            return loaded;
        }

        private static Object LoadUncached(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            string name = Path.GetFileName(path);

            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string text = FindText(file);
                if (text != null) return new TextAsset(name, File.ReadAllBytes(text));
                if (type == typeof(TextAsset)) return null;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (!File.Exists(file + ".json")) return null;
                return AssetJson.ReadScriptable(JObject.Parse(File.ReadAllText(file + ".json")), type, name);
            }
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                // With no <path>.prefab.json, a blank GameObject named after the path is made, so
                // a missing path never gives null here. Unity's Resources.Load returns null when
                // no asset is at the path.
                GameObject go = File.Exists(file + ".prefab.json")
                    ? AssetJson.ReadPrefab(JObject.Parse(File.ReadAllText(file + ".prefab.json")), null, name)
                    : new GameObject(name, (SceneData)null);
                go.name = name;
                if (!typeof(Component).IsAssignableFrom(type)) return go;
                return go.GetComponent(type) ?? (type.IsAbstract ? null : go.AddComponent(type));
            }
            // Any other type gets a blank object of that type even when no file exists. Unity
            // returns null for a path that has no asset.
            return Blank(type, name);
        }

        private static string FindText(string file)
        {
            foreach (string ext in s_TextExtensions)
                if (File.Exists(file + ext) && !(file + ext).EndsWith(".prefab.json")) return file + ext;
            return null;
        }

        // A blank asset of that type (Sprite, Texture2D, AudioClip, Material...).
        internal static Object Blank(Type type, string name)
        {
            if (type.IsAbstract)
            {
                if (type == typeof(Object) || type.IsAssignableFrom(typeof(GameObject))) return new GameObject(name, (SceneData)null);
                return null;
            }
            try
            {
                var o = (Object)Activator.CreateInstance(type, true);
                o.name = name;
                return o;
            }
            catch (MissingMethodException)
            {
                return null;
            }
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] all = LoadAll(path, typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }

        // The files of that folder (and below) that give the asked type: text files, prefabs, or ScriptableObject
        // JSON files whose "$type" names the asked type (or a subclass).
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var result = new List<Object>();
            string folder = Path.Combine(Root, (path ?? "").Replace('\\', '/').Trim('/'));
            if (!Directory.Exists(folder)) return result.ToArray();
            var files = new List<string>(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            Type type = systemTypeInstance ?? typeof(Object);
            foreach (string f in files)
            {
                string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
                if (f.EndsWith(".prefab.json"))
                {
                    if (type == typeof(GameObject) || type == typeof(Object)) result.Add(Load(rel.Substring(0, rel.Length - 12), typeof(GameObject)));
                    continue;
                }
                string noExt = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                if (typeof(ScriptableObject).IsAssignableFrom(type) && f.EndsWith(".json"))
                {
                    Type declared = AssetJson.DeclaredType(JObject.Parse(File.ReadAllText(f)));
                    if (declared != null && type.IsAssignableFrom(declared)) result.Add(Load(noExt, type));
                }
                else if ((type == typeof(TextAsset) || type == typeof(Object)) && Array.IndexOf(s_TextExtensions, Path.GetExtension(f)) >= 0)
                {
                    result.Add(Load(noExt, typeof(TextAsset)));
                }
            }
            result.RemoveAll(o => o == null);
            return result.ToArray();
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // The asset is loaded at once and the request is finished before it is returned. In
            // Unity, a ResourceRequest completes over later frames.
            var request = new ResourceRequest { asset = Load(path, type) };
            request.Finish();
            return request;
        }

        /// <summary>
        /// The body is empty in this stub, so the asset is neither freed nor dropped from the
        /// cache. Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // This stub frees nothing and returns an operation that is already finished. Unity
            // unloads the assets that are no longer referenced.
            var op = new AsyncOperation();
            op.Finish();
            return op;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> result = World.FindObjects(type, true);
            foreach (Object o in s_Cache.Values)
            {
                if (!(o is GameObject go) || !o) continue;
                foreach (GameObject each in World.Walk(go))
                {
                    if (type.IsInstanceOfType(each)) result.Add(each);
                    foreach (Component c in each.m_Components)
                        if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
                }
            }
            return result.ToArray();
        }

        internal static void ClearCache() => s_Cache.Clear();
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
