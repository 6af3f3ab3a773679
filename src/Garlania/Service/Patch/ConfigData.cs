/*
 * Stores parsed config objects, keyed by the name of an E_CONFIG_JSON value. SetJson parses and
 * stores an entry, replacing any earlier one for the same key. GetConfigJson returns null when the
 * key is absent or when the stored object is not of the requested type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Garlania.Service.Patch {
    public class ConfigData {
        private Dictionary<string, ConfigJson> m_dicJson = new Dictionary<string, ConfigJson>();

        public void SetJson<T>(E_CONFIG_JSON type, string json) 
            where T : ConfigJson {
            try {
                // If parsing throws, the exception reaches the caller and nothing is stored.
                T jsonClass = JsonMapper.ToObject<T>(json);
                if (jsonClass == null) {
                    throw new Exception("[ConfigData] jsonClass is Null!");
                }

                m_dicJson[type.ToString()] = jsonClass;
            } catch (Exception e) {
                throw e;
            }
        }

        public T GetConfigJson<T>(E_CONFIG_JSON type) where T : ConfigJson {
            if(!m_dicJson.ContainsKey(type.ToString())) {
                return null;
            }

            // The "as" cast yields null when the entry was stored as a different ConfigJson
            // subclass.
            return m_dicJson[type.ToString()] as T;
        }
    }
}
