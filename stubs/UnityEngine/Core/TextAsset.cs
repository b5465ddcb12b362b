// Stand-in for UnityEngine.TextAsset (Unity engine): the text of a Resources file.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() : this("") { }

        public TextAsset(string text)
        {
            this.text = text ?? "";
        }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            text = Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        }

        public string text { get; }

        public override string ToString() => text;
    }
}
