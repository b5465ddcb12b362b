// Stand-in for UnityEngine.TextAsset (Unity engine): the text (and bytes) of a Resources file.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset() : this("") { }

        public TextAsset(string text)
        {
            this.text = text ?? "";
            m_Bytes = Encoding.UTF8.GetBytes(this.text);
        }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_Bytes = bytes;
            text = Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        }

        public string text { get; }
        public byte[] bytes => m_Bytes;
        public long dataSize => m_Bytes.Length;

        public override string ToString() => text;
    }
}
