// Stand-in for UnityEngine.Material and Shader (Unity engine): a bag of named properties; nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        private readonly HashSet<string> keywords = new HashSet<string>();
        private Shader shader;
        private int queue = -1;

        // For blank placeholders made by the engine.
        private Material() { }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            queue = source.queue;
            foreach (var p in source.colors) colors[p.Key] = p.Value;
            foreach (var p in source.floats) floats[p.Key] = p.Value;
            foreach (var p in source.textures) textures[p.Key] = p.Value;
            foreach (var p in source.offsets) offsets[p.Key] = p.Value;
            foreach (string k in source.keywords) keywords.Add(k);
        }

        // Unity's queue for an opaque shader (2000) until set.
        public int renderQueue
        {
            get => queue >= 0 ? queue : 2000;
            set => queue = value;
        }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public Texture mainTexture
        {
            get => textures.TryGetValue("_MainTex", out Texture t) ? t : null;
            set => SetTexture("_MainTex", value);
        }

        public Vector2 mainTextureOffset
        {
            get => offsets.TryGetValue("_MainTex", out Vector2 v) ? v : Vector2.zero;
            set => SetTextureOffset("_MainTex", value);
        }

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
        public Color GetColor(int nameID) => GetColor(Shader.NameOf(nameID));

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float f) ? f : 0f;
        public float GetFloat(int nameID) => GetFloat(Shader.NameOf(nameID));

        public void SetTexture(string name, Texture value) => textures[name] = value;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;

        /// <summary>
        /// Nothing here adds a keyword, and a copy takes only its source's empty set, so every
        /// keyword reads as off, unlike Unity.
        /// </summary>
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    public class Shader : Object
    {
        private static readonly Dictionary<int, string> idNames = new Dictionary<int, string>();

        public static int PropertyToID(string name)
        {
            int id = Animator.StringToHash(name);
            idNames[id] = name;
            return id;
        }

        /// <summary>
        /// An ID gives back its name only once PropertyToID has handed it out. Any other ID becomes
        /// "#" plus the number, matches no stored property and yields the getter's default.
        /// </summary>
        internal static string NameOf(int id) => idNames.TryGetValue(id, out string n) ? n : "#" + id;
    }
}
