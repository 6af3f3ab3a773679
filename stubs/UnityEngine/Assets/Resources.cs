// Stands in for the Unity engine: Resources. Text assets come from the Resources/ folder beside the
// player; a GameObject is a blank standing for the prefab; other asset types are blank instances.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Internal;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static readonly string[] s_TextExtensions = { "", ".txt", ".bytes", ".json", ".csv", ".xml", ".tsv", ".html", ".htm", ".yaml" };

        /// <summary>The folder the text assets are read from (Resources/ beside the player).</summary>
        internal static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static string FindFile(string folder, string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string baseName = Path.Combine(folder, path.Replace('\\', '/'));
            foreach (string ext in s_TextExtensions)
                if (File.Exists(baseName + ext)) return baseName + ext;
            string dir = Path.GetDirectoryName(baseName);
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir, Path.GetFileName(baseName) + ".*"))
                    return f;
            return null;
        }

        static string LastPart(string path)
        {
            int i = path.LastIndexOf('/');
            return i < 0 ? path : path.Substring(i + 1);
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type t = systemTypeInstance ?? typeof(Object);
            string file = FindFile(Folder, path);
            if (t == typeof(TextAsset) || (file != null && t == typeof(Object)))
                return file != null ? new TextAsset(LastPart(path), File.ReadAllBytes(file)) : null;
            // A path with no text file gives a blank Texture2D (when the path contains "Texture")
            // or a blank GameObject, where Unity would give null for a missing asset.
            if (t == typeof(Object))
                t = path.IndexOf("Texture", StringComparison.OrdinalIgnoreCase) >= 0 ? typeof(Texture2D) : typeof(GameObject);
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                if (!s_Prefabs.TryGetValue(path, out GameObject g) || !g)
                    s_Prefabs[path] = g = Prefabs.Blank(LastPart(path));
                return t == typeof(GameObject) ? g : g.GetComponent(t);
            }
            // Other types give a blank named instance rather than null.
            return Blank(t, LastPart(path));
        }

        internal static Object Blank(Type t, string name)
        {
            if (t.IsAbstract) return null;
            try
            {
                Object o = (Object)Activator.CreateInstance(t, true);
                o.m_Name = name;
                return o;
            }
            catch { return null; }
        }

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest r = new ResourceRequest { m_Asset = Load(path, type) };
            r.Complete();
            return r;
        }

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static T[] LoadAll<T>(string path) where T : Object => Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o);
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> r = new List<Object>();
            string dir = Path.Combine(Folder, path ?? "");
            // Only text files are loaded, so any other type gives an empty array.
            if ((systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object)) && Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir))
                    r.Add(new TextAsset(Path.GetFileNameWithoutExtension(f), File.ReadAllBytes(f)));
            return r.ToArray();
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which frees the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset => m_Asset;
    }
}
