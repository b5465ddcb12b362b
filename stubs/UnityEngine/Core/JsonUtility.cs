// Stand-in for UnityEngine.JsonUtility (Unity engine): reads JSON into an object's serialized fields (Unity's field rules), via Newtonsoft.
using System;
using Newtonsoft.Json.Linq;
using StandIn;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            object target = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateRaw(type) : Activator.CreateInstance(type, true);
            AssetJson.Populate(JObject.Parse(json), target);
            return target;
        }
    }
}
