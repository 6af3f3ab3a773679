// Stands in for the Unity engine: scene loading. Scenes are not written: a scene is a root
// GameObject named like the scene holding the MonoBehaviour class that has the scene's name.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.Internal;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }

        public int handle => m_Handle;
        public string name => SceneManager.NameOf(m_Handle);
        /// <summary>
        /// The path is always built under Assets/Scenes in this stub, unlike Unity, which gives the
        /// scene asset's own project path.
        /// </summary>
        public string path => name.Length == 0 ? "" : "Assets/Scenes/" + name + ".unity";
        /// <summary>
        /// The build index is the load handle here, counting up from one with each load, unlike
        /// Unity, which takes it from the build settings list.
        /// </summary>
        public int buildIndex => m_Handle > 0 ? m_Handle : -1;
        public bool isLoaded => SceneManager.IsLoaded(m_Handle);
        public bool IsValid() => SceneManager.IsLoaded(m_Handle) || m_Handle == SceneManager.DontDestroyHandle;
        public int rootCount => Host.Roots(m_Handle).Count;
        public GameObject[] GetRootGameObjects() => Host.Roots(m_Handle).ToArray();
        public void GetRootGameObjects(List<GameObject> rootGameObjects) { rootGameObjects.Clear(); rootGameObjects.AddRange(Host.Roots(m_Handle)); }

        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
        public override bool Equals(object other) => other is Scene s && s.m_Handle == m_Handle;
        public override int GetHashCode() => m_Handle;
    }

    public static class SceneManager
    {
        internal const int DontDestroyHandle = -1;
        internal static int s_ActiveHandle;
        static int s_NextHandle;
        static readonly Dictionary<int, string> s_Names = new Dictionary<int, string> { { DontDestroyHandle, "DontDestroyOnLoad" } };
        static readonly List<int> s_Loaded = new List<int>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> s_Pending = new List<(string, LoadSceneMode, AsyncOperation)>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static int sceneCount => s_Loaded.Count;
        /// <summary>
        /// Gives the number of loaded scenes in this stub, unlike Unity, which counts the scenes
        /// listed in the build settings.
        /// </summary>
        public static int sceneCountInBuildSettings => s_Loaded.Count;

        internal static string NameOf(int handle) => s_Names.TryGetValue(handle, out string n) ? n : "";
        internal static bool IsLoaded(int handle) => s_Loaded.Contains(handle);

        public static Scene GetActiveScene() => new Scene(s_ActiveHandle);
        public static bool SetActiveScene(Scene scene)
        {
            if (!IsLoaded(scene.m_Handle)) return false;
            Scene old = GetActiveScene();
            s_ActiveHandle = scene.m_Handle;
            activeSceneChanged?.Invoke(old, scene);
            return true;
        }
        public static Scene GetSceneAt(int index) => new Scene(s_Loaded[index]);
        public static Scene GetSceneByName(string name)
        {
            foreach (int h in s_Loaded) if (s_Names[h] == name) return new Scene(h);
            return new Scene(0);
        }

        /// <summary>Like Unity, the load happens at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => s_Pending.Add((sceneName, mode, null));
        public static void LoadScene(int sceneBuildIndex) => LoadScene(NameOf(sceneBuildIndex));
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            // Progress is 0.9 from the start in this stub, unlike Unity, where it climbs while the
            // scene loads; as in Unity, activation still waits for allowSceneActivation.
            AsyncOperation op = new AsyncOperation { m_Progress = 0.9f };
            s_Pending.Add((sceneName, mode, op));
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            AsyncOperation op = new AsyncOperation();
            if (IsLoaded(scene.m_Handle)) Unload(scene.m_Handle);
            // Unloading finishes at once and the operation is complete on return, unlike Unity,
            // where it finishes over later frames.
            op.Complete();
            return op;
        }

        static void Unload(int handle)
        {
            Host.UnloadScene(handle, false);
            s_Loaded.Remove(handle);
            sceneUnloaded?.Invoke(new Scene(handle));
        }

        internal static void ProcessPending()
        {
            while (s_Pending.Count > 0)
            {
                var p = s_Pending[0];
                if (p.op != null && !p.op.allowSceneActivation) return;
                s_Pending.RemoveAt(0);
                Load(p.name, p.mode);
                p.op?.Complete();
            }
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            Type type = Host.FindType(sceneName);
            if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings (no MonoBehaviour class named like it is loaded).");
                return;
            }
            Scene old = GetActiveScene();
            if (mode == LoadSceneMode.Single)
            {
                Host.UnloadScene(0, true);
                foreach (int h in s_Loaded.ToArray()) { s_Loaded.Remove(h); sceneUnloaded?.Invoke(new Scene(h)); }
            }
            int handle = ++s_NextHandle;
            s_Names[handle] = sceneName;
            s_Loaded.Add(handle);
            int prevActive = s_ActiveHandle;
            s_ActiveHandle = handle;
            Time.LevelLoaded();
            // The objects the scene file holds beside its script (lights, cameras, the ball) are listed in
            // Resources/Scenes/<scene>.txt, one a line: name, then its component types, tab-separated.
            string list = System.IO.Path.Combine(Resources.Folder, "Scenes", sceneName + ".txt");
            if (System.IO.File.Exists(list))
                foreach (string line in System.IO.File.ReadAllLines(list))
                {
                    string[] cells = line.Split('\t');
                    if (cells[0].Length == 0 || cells[0][0] == '#') continue;
                    GameObject go = new GameObject(cells[0]);
                    for (int i = 1; i < cells.Length; i++) { Type c = Host.FindType(cells[i]); if (c != null) go.AddComponent(c); }
                }
            GameObject root = new GameObject(sceneName) { m_AutoComponents = true };
            root.AddComponent(type);
            if (mode == LoadSceneMode.Additive) s_ActiveHandle = prevActive == 0 ? handle : prevActive;
            Scene scene = new Scene(handle);
            sceneLoaded?.Invoke(scene, mode);
            if (mode == LoadSceneMode.Single) activeSceneChanged?.Invoke(old, scene);
        }
    }
}
