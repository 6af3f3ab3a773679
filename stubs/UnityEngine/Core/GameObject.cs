// Stands in for the Unity engine: GameObject (name, tag, layer, active flags, components).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Internal;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;          // stands for a prefab/asset: not in the scene, no life cycle
        internal bool m_AutoComponents;   // made from a prefab blank: GetComponent adds what is missing
        internal bool m_DontDestroy;
        internal int m_Scene;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            m_Name = name ?? "";
            m_IsAsset = asset;
            m_Transform = (Transform)Host.Construct(typeof(Transform), this);
            m_Components.Add(m_Transform);
            if (!asset) Host.Register(this);
        }

        public GameObject gameObject => this;
        public Transform transform => m_Transform;
        /// <summary>
        /// Any int is stored; Unity only accepts layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }
        /// <summary>
        /// Any string is accepted and null becomes "Untagged", unlike Unity, which throws when the
        /// tag is not defined in the tag manager.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
        public Scene scene => new Scene(m_Scene);
        public bool activeSelf => m_ActiveSelf;
        [Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }
        /// <summary>Active in a scene: the life cycle runs (prefab assets never run it).</summary>
        internal bool LiveInScene => !m_IsAsset && !m_Destroyed && activeInHierarchy;

        public bool CompareTag(string tag) => m_Tag == tag;

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = LiveInScene;
            m_ActiveSelf = value;
            bool now = LiveInScene;
            if (was != now) Host.PropagateActivation(this, now);
        }
        [Obsolete] public void SetActiveRecursively(bool state)
        {
            foreach (Transform c in m_Transform.m_Children.ToArray()) c.m_GameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        // ---- components ----
        public Component AddComponent(Type componentType) => Host.AddComponent(this, componentType);
        public T AddComponent<T>() where T : Component => (T)Host.AddComponent(this, typeof(T));
        [Obsolete] public Component AddComponent(string className) => Host.AddComponent(this, Host.FindType(className));

        Component Find(Type type)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        internal Component TryGetComponentOfType(Type type) => Find(type);
        internal Component FindOrAdd(Type type)
        {
            Component c = Find(type);
            if (c == null && m_AutoComponents && Host.CanAutoAdd(type)) c = AddComponent(Host.PrefabScript(type, name));
            return c;
        }

        /// <summary>
        /// Unlike Unity, whose GetComponent returns null when nothing matches, FindOrAdd adds the
        /// missing component when the object has m_AutoComponents set and Host.CanAutoAdd accepts
        /// the type. TryGetComponent goes through Find alone and never adds.
        /// </summary>
        public Component GetComponent(Type type) => FindOrAdd(type);
        public T GetComponent<T>() => (T)(object)FindOrAdd(typeof(T));
        /// <summary>
        /// Matches an existing component by short or full type name. On an auto-adding object it
        /// then resolves the name with Host.FindType and may add the component, whereas Unity only
        /// looks among existing components.
        /// </summary>
        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            Type t = m_AutoComponents ? Host.FindType(type) : null;
            return t != null ? FindOrAdd(t) : null;
        }
        public bool TryGetComponent<T>(out T component)
        {
            component = (T)(object)Find(typeof(T));
            return component != null;
        }
        public Component[] GetComponents(Type type) => Collect(type, false, false, false).ToArray();
        public T[] GetComponents<T>() => Cast<T>(Collect(typeof(T), false, false, false));
        public void GetComponents<T>(List<T> results) { results.Clear(); foreach (Component c in Collect(typeof(T), false, false, false)) results.Add((T)(object)c); }

        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> l = Collect(type, true, false, includeInactive, true);
            if (l.Count > 0) return l[0];
            // The prefab holds it on a child that is hidden now: Unity finds none.
            if (!includeInactive && Collect(type, true, false, true, true).Count > 0) return null;
            // When no child holds the type even counting inactive ones, an auto-adding object adds
            // it here; Unity would return null.
            return m_AutoComponents && Host.CanAutoAdd(type) ? AddComponent(Host.PrefabScript(type, name)) : null;
        }
        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T), false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component[] GetComponentsInChildren(Type type) => Collect(type, true, false, false).ToArray();
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) => Collect(type, true, false, includeInactive).ToArray();
        public T[] GetComponentsInChildren<T>() => Cast<T>(Collect(typeof(T), true, false, false));
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Cast<T>(Collect(typeof(T), true, false, includeInactive));
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            foreach (Component c in Collect(typeof(T), true, false, includeInactive)) results.Add((T)(object)c);
        }
        public Component GetComponentInParent(Type type)
        {
            List<Component> l = Collect(type, false, true, false, true);
            return l.Count > 0 ? l[0] : null;
        }
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
        public T GetComponentInParent<T>(bool includeInactive)
        {
            List<Component> l = Collect(typeof(T), false, true, includeInactive, true);
            return l.Count > 0 ? (T)(object)l[0] : default;
        }
        public Component[] GetComponentsInParent(Type type) => Collect(type, false, true, false).ToArray();
        public Component[] GetComponentsInParent(Type type, bool includeInactive) => Collect(type, false, true, includeInactive).ToArray();
        public T[] GetComponentsInParent<T>() => Cast<T>(Collect(typeof(T), false, true, false));
        public T[] GetComponentsInParent<T>(bool includeInactive) => Cast<T>(Collect(typeof(T), false, true, includeInactive));

        static T[] Cast<T>(List<Component> l)
        {
            T[] r = new T[l.Count];
            for (int i = 0; i < r.Length; i++) r[i] = (T)(object)l[i];
            return r;
        }

        List<Component> Collect(Type type, bool children, bool parents, bool includeInactive, bool firstOnly = false)
        {
            List<Component> result = new List<Component>();
            if (children) CollectDown(this, type, includeInactive, firstOnly, result);
            else if (parents)
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    GameObject g = t.m_GameObject;
                    if (!includeInactive && !g.activeInHierarchy) continue;
                    g.CollectOwn(type, result, firstOnly);
                    if (firstOnly && result.Count > 0) break;
                }
            }
            else CollectOwn(type, result, firstOnly);
            return result;
        }
        void CollectOwn(Type type, List<Component> result, bool firstOnly)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    result.Add(c);
                    if (firstOnly) return;
                }
        }
        static void CollectDown(GameObject g, Type type, bool includeInactive, bool firstOnly, List<Component> result)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            g.CollectOwn(type, result, firstOnly);
            if (firstOnly && result.Count > 0) return;
            foreach (Transform c in g.m_Transform.m_Children)
            {
                CollectDown(c.m_GameObject, type, includeInactive, firstOnly, result);
                if (firstOnly && result.Count > 0) return;
            }
        }

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Host.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName) => SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessageUpwards(string methodName, object value) => SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            for (Transform t = m_Transform; t != null; t = t.m_Parent) any |= Host.Send(t.m_GameObject, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool any = Broadcast(this, methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        static bool Broadcast(GameObject g, string methodName, object parameter)
        {
            if (!g.activeInHierarchy) return false;
            bool any = Host.Send(g, methodName, parameter);
            foreach (Transform c in g.m_Transform.m_Children.ToArray()) any |= Broadcast(c.m_GameObject, methodName, parameter);
            return any;
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject g in Host.SceneObjects())
            {
                if (g.m_Name != first || !g.activeInHierarchy) continue;
                if (slash < 0) return g;
                if (g.m_Transform.m_Parent != null && name.StartsWith("/")) continue;
                Transform t = g.m_Transform.Find(path.Substring(slash + 1));
                if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// An undefined tag simply gives null here, and an empty array from FindGameObjectsWithTag,
        /// whereas Unity throws for a tag not defined in the tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in Host.SceneObjects())
                if (g.m_Tag == tag && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> r = new List<GameObject>();
            foreach (GameObject g in Host.SceneObjects())
                if (g.m_Tag == tag && g.activeInHierarchy) r.Add(g);
            return r.ToArray();
        }
    }
}
