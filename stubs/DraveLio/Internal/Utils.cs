// Publisher SDK stand-in: JSON text of the dictionaries handed to the native side.
using System;
using System.Collections;
using System.Text;
using LitJson;

namespace DraveLio.Internal
{
    public class Utils
    {
        /// <summary>Writes dictionaries, lists, strings, numbers, booleans and enums (as numbers).</summary>
        public static string ToJson(object value)
        {
            StringBuilder sb = new StringBuilder();
            Write(new JsonWriter(sb), value);
            return sb.ToString();
        }

        private static void Write(JsonWriter w, object v)
        {
            if (v == null) w.Write(null);
            else if (v is string) w.Write((string)v);
            else if (v is bool) w.Write((bool)v);
            else if (v is Enum) w.Write(Convert.ToInt64(v));
            else if (v is int || v is short || v is byte || v is sbyte || v is ushort) w.Write(Convert.ToInt32(v));
            else if (v is long || v is uint) w.Write(Convert.ToInt64(v));
            else if (v is ulong) w.Write((ulong)v);
            else if (v is float || v is double || v is decimal) w.Write(Convert.ToDouble(v));
            else if (v is IDictionary)
            {
                w.WriteObjectStart();
                foreach (DictionaryEntry e in (IDictionary)v)
                {
                    w.WritePropertyName(Convert.ToString(e.Key));
                    Write(w, e.Value);
                }
                w.WriteObjectEnd();
            }
            else if (v is IEnumerable)
            {
                w.WriteArrayStart();
                foreach (object item in (IEnumerable)v)
                    Write(w, item);
                w.WriteArrayEnd();
            }
            else w.Write(v.ToString());
        }
    }
}
