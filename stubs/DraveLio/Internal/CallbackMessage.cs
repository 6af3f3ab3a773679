// Publisher SDK stand-in: a JSON message from the native side, read into plain dictionaries,
// lists, strings, numbers and booleans.
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace DraveLio.Internal
{
    public class CallbackMessage
    {
        private readonly string json;
        private readonly IDictionary data;

        public CallbackMessage(string json)
        {
            this.json = json;
            try
            {
                data = Plain(JsonMapper.ToObject(json)) as IDictionary;
            }
            catch (Exception)
            {
                data = null;
            }
            if (data == null)
                data = new Dictionary<string, object>();
        }

        /// <summary>Turns LitJson data into Dictionary&lt;string, object&gt;, List&lt;object&gt; and primitives.</summary>
        public static object Plain(JsonData d)
        {
            if (d == null)
                return null;
            if (d.IsObject)
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                foreach (string key in d.Keys)
                    dic[key] = Plain(d[key]);
                return dic;
            }
            if (d.IsArray)
            {
                List<object> list = new List<object>();
                for (int i = 0; i < d.Count; ++i)
                    list.Add(Plain(d[i]));
                return list;
            }
            if (d.IsString) return (string)d;
            if (d.IsBoolean) return (bool)d;
            if (d.IsInt) return (int)d;
            if (d.IsLong) return (long)d;
            if (d.IsDouble) return (double)d;
            return null;
        }

        /// <summary>Reads "result": { "code", "detailCode", "message" } (or those keys at the top).</summary>
        public Result GetResult()
        {
            IDictionary r = GetDictionary("result") ?? data;
            int detail = r.Contains("detailCode") ? r.GetInt("detailCode") : -1;
            return new Result(r.GetString("domain") ?? Result.DOMAIN, r.GetInt("code"), detail, r.GetString("message"));
        }

        public IDictionary GetDictionary(string key)
        {
            return data[key] as IDictionary;
        }

        public IList GetList(string key)
        {
            return data[key] as IList;
        }

        public string GetString(string key)
        {
            return data.GetString(key);
        }

        public int GetInt(string key)
        {
            return data.GetInt(key);
        }

        public bool GetBool(string key)
        {
            return data.GetBool(key);
        }

        public override string ToString()
        {
            return json;
        }
    }
}
