// Publisher SDK stand-in: typed reads from the dictionaries of a native message.
using System;
using System.Collections;

namespace DraveLio.Internal
{
    public static class DictionaryExtensions
    {
        /// <summary>Null when the key is missing or holds null.</summary>
        public static string GetString(this IDictionary dic, string key)
        {
            object v = dic == null ? null : dic[key];
            return v == null ? null : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>0 when the key is missing.</summary>
        public static int GetInt(this IDictionary dic, string key)
        {
            object v = dic == null ? null : dic[key];
            return v == null ? 0 : Convert.ToInt32(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>false when the key is missing; "true"/"false" text is read too.</summary>
        public static bool GetBool(this IDictionary dic, string key)
        {
            object v = dic == null ? null : dic[key];
            return v != null && Convert.ToBoolean(v, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
