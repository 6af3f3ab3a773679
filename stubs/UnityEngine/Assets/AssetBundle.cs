// Stands in for the Unity engine: AssetBundle. A bundle file that exists gives a bundle whose
// assets are read as Resources.Load reads them (text files under Resources/); a missing file gives
// null, as Unity does.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();

        internal AssetBundle(string name) { m_Name = name; s_Loaded.Add(this); }

        public bool isStreamedSceneAssetBundle => false;

        public static AssetBundle LoadFromFile(string path) => LoadFromFile(path, 0u, 0ul);
        public static AssetBundle LoadFromFile(string path, uint crc) => LoadFromFile(path, crc, 0ul);
        /// <summary>
        /// Any existing file gives a bundle: crc and offset are ignored, and the file is never
        /// read.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return new AssetBundle(Path.GetFileNameWithoutExtension(path));
        }
        /// <summary>
        /// The request is already done when returned, unlike Unity, which completes it over later
        /// frames.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => Done(LoadFromFile(path));
        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc) => Done(LoadFromFile(path, crc));
        public static AssetBundle LoadFromMemory(byte[] binary) => LoadFromMemory(binary, 0u);
        public static AssetBundle LoadFromMemory(byte[] binary, uint crc) => binary == null || binary.Length == 0 ? null : new AssetBundle("memory");
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) => Done(LoadFromMemory(binary));
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc) => Done(LoadFromMemory(binary, crc));
        static AssetBundleCreateRequest Done(AssetBundle b) { AssetBundleCreateRequest r = new AssetBundleCreateRequest { m_Bundle = b }; r.Complete(); return r; }

        public static AssetBundle[] GetAllLoadedAssetBundles() => s_Loaded.ToArray();
        public static void UnloadAllAssetBundles(bool unloadAllObjects) { foreach (AssetBundle b in s_Loaded.ToArray()) b.Unload(unloadAllObjects); }

        public bool Contains(string name) => Resources.FindFile(Resources.Folder, name) != null || Resources.FindFile(Path.Combine(Resources.Folder, m_Name), name) != null;
        /// <summary>
        /// Always empty in this stub, unlike Unity, which lists the bundle's assets.
        /// </summary>
        public string[] GetAllAssetNames() => new string[0];
        public string[] GetAllScenePaths() => new string[0];

        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
        public Object LoadAsset(string name, Type type)
        {
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = Resources.FindFile(Path.Combine(Resources.Folder, m_Name), name) ?? Resources.FindFile(Resources.Folder, name);
                if (file != null) return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
                if (type == typeof(TextAsset)) return null;
            }
            return Resources.Load(name, type);
        }
        public AssetBundleRequest LoadAssetAsync(string name) => LoadAssetAsync(name, typeof(Object));
        public AssetBundleRequest LoadAssetAsync<T>(string name) => LoadAssetAsync(name, typeof(T));
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            AssetBundleRequest r = new AssetBundleRequest { m_Asset = LoadAsset(name, type) };
            r.Complete();
            return r;
        }
        public Object[] LoadAllAssets() => new Object[0];
        public T[] LoadAllAssets<T>() where T : Object => new T[0];
        public Object[] LoadAllAssets(Type type) => new Object[0];

        /// <summary>
        /// The argument is ignored here; with true, Unity also destroys the objects loaded from the
        /// bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            s_Loaded.Remove(this);
            m_Destroyed = true;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_Bundle;
        public AssetBundle assetBundle => m_Bundle;
    }

    public class AssetBundleRequest : ResourceRequest
    {
        public Object[] allAssets => m_Asset != null ? new[] { m_Asset } : new Object[0];
    }
}
