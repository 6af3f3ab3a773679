// Stands in for the Unity engine: TextAsset (text and bytes of a file under Resources/).
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] m_Bytes;

        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(string name, byte[] bytes) { m_Name = name; m_Bytes = bytes ?? new byte[0]; }

        public byte[] bytes => m_Bytes;
        public string text
        {
            get
            {
                // Unity drops a UTF-8 byte order mark.
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }
        public long dataSize => m_Bytes.Length;
        public override string ToString() => text;
    }
}
