// Stand-in for the Unity engine's internals: reads ScriptableObjects and prefab templates from JSON in Resources (Newtonsoft),
// with Unity's field rules. A string where an engine object is expected is a Resources path.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class AssetJson
    {
        private sealed class Fields : DefaultContractResolver
        {
            // An asset is read as an object of fields, even when it is also a list of rows.
            protected override JsonContract CreateContract(Type objectType)
            {
                if (typeof(Object).IsAssignableFrom(objectType))
                    return CreateObjectContract(objectType);
                return base.CreateContract(objectType);
            }

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                if (typeof(Object).IsAssignableFrom(objectType) || objectType.IsDefined(typeof(SerializableAttribute), false))
                    return new List<MemberInfo>(UnityFields.Serialized(objectType));
                return base.GetSerializableMembers(objectType);
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }
        }

        private sealed class ObjectRef : JsonConverter
        {
            public override bool CanWrite => false;
            public override bool CanConvert(Type t) => typeof(Object).IsAssignableFrom(t);
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();

            public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                if (reader.TokenType == JsonToken.String) return Resources.Load((string)reader.Value, t);
                JObject o = JObject.Load(reader);
                if (typeof(ScriptableObject).IsAssignableFrom(t)) return ReadScriptable(o, t, null);
                if (t == typeof(GameObject)) return ReadPrefab(o, null, "GameObject");
                return Resources.Blank(t, (string)o["name"] ?? t.Name);
            }
        }

        private static readonly JsonSerializer s_Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new Fields(),
            Converters = { new ObjectRef() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
        });

        // The type a JSON asset says it is ("$type": short or full name), or null.
        internal static Type DeclaredType(JObject o) => o["$type"] is JValue v ? TypeNames.Find((string)v) : null;

        internal static ScriptableObject ReadScriptable(JObject o, Type asked, string name)
        {
            Type t = DeclaredType(o);
            if (t == null || !asked.IsAssignableFrom(t)) t = asked;
            if (t.IsAbstract) return null;
            o.Remove("$type");
            ScriptableObject so = ScriptableObject.CreateRaw(t);
            so.name = name ?? (string)o["name"] ?? t.Name;
            using (JsonReader r = o.CreateReader()) s_Serializer.Populate(r, so);
            Placeholders.FillFields(so, 1, null);
            Lifecycle.CallPlain(so, "OnEnable");
            return so;
        }

        internal static void Populate(JObject fields, object target)
        {
            using (JsonReader r = fields.CreateReader()) s_Serializer.Populate(r, target);
        }

        // { "name", "active", "tag", "layer", "position": [x,y,z], "scale": [x,y,z],
        //   "components": [ { "type": "Name", "enabled": true, "fields": { ... } } ], "children": [ ... ] }
        internal static GameObject ReadPrefab(JObject o, Transform parent, string defaultName)
        {
            var go = new GameObject((string)o["name"] ?? defaultName, (SceneData)null);
            if (parent != null) go.transform.SetParent(parent, false);
            if (o["tag"] != null) go.tag = (string)o["tag"];
            if (o["layer"] != null) go.layer = (int)o["layer"];
            if (o["position"] is JArray p) go.transform.localPosition = new Vector3((float)p[0], (float)p[1], (float)p[2]);
            if (o["scale"] is JArray s) go.transform.localScale = new Vector3((float)s[0], (float)s[1], (float)s[2]);
            var pending = new List<(Component, JObject)>();
            if (o["components"] is JArray comps)
            {
                foreach (JObject c in comps)
                {
                    Type t = TypeNames.Find((string)c["type"]);
                    if (t == null) { Debug.LogError("Prefab " + go.name + ": unknown component type " + c["type"]); continue; }
                    Component comp = go.GetComponent(t) is Component existing && t == existing.GetType() ? existing : go.AddComponent(t);
                    if (comp is Behaviour b && c["enabled"] != null) b.m_Enabled = (bool)c["enabled"];
                    if (comp != null && c["fields"] is JObject f) pending.Add((comp, f));
                }
            }
            if (o["children"] is JArray kids)
                foreach (JObject k in kids) ReadPrefab(k, go.transform, "GameObject");
            foreach ((Component comp, JObject f) in pending) Populate(f, comp);
            if (o["active"] != null) go.m_ActiveSelf = (bool)o["active"];
            return go;
        }
    }
}
