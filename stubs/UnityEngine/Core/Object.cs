// Stands in for the Unity engine: UnityEngine.Object, base of every engine object
// (null-equality after Destroy, Instantiate, Destroy, DontDestroyOnLoad, FindObjectOfType).
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine.Internal;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal int m_InstanceID = Interlocked.Increment(ref s_NextId);
        internal string m_Name = "";
        internal bool m_Destroyed;
        internal bool m_DestroyQueued;

        public HideFlags hideFlags { get; set; }

        public string name
        {
            get { return this is Component c && c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
            set { if (this is Component c && c.m_GameObject != null) c.m_GameObject.m_Name = value ?? ""; else m_Name = value ?? ""; }
        }

        public int GetInstanceID() => m_InstanceID;
        public override int GetHashCode() => m_InstanceID;
        public override bool Equals(object other) => other is Object o ? this == o : (other == null && !IsAlive(this));
        public override string ToString() => string.Format("{0} ({1})", name, GetType().FullName);

        internal static bool IsAlive(Object o) => (object)o != null && !o.m_Destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xa = IsAlive(x), ya = IsAlive(y);
            if (!xa || !ya) return xa == ya;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => IsAlive(exists);

        // ---- Instantiate ----
        public static Object Instantiate(Object original) => Prefabs.Instantiate(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent) => Prefabs.Instantiate(original, parent, false, null, null);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Prefabs.Instantiate(original, parent, instantiateInWorldSpace, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Prefabs.Instantiate(original, null, true, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Prefabs.Instantiate(original, parent, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Prefabs.Instantiate(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Prefabs.Instantiate(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Prefabs.Instantiate(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Prefabs.Instantiate(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Prefabs.Instantiate(original, parent, true, position, rotation);

        // ---- Destroy ----
        public static void Destroy(Object obj) => Host.QueueDestroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Host.QueueDestroy(obj, t);
        [Obsolete("use Object.Destroy instead.")] public static void DestroyObject(Object obj) => Host.QueueDestroy(obj, 0f);
        [Obsolete("use Object.Destroy instead.")] public static void DestroyObject(Object obj, float t) => Host.QueueDestroy(obj, t);
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);
        /// <summary>
        /// allowDestroyingAssets is ignored and the object is destroyed either way, unlike Unity,
        /// which refuses to destroy an asset unless this flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Host.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target) => Host.DontDestroyOnLoad(target);

        // ---- Find ----
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Host.FindObjects(type, false)) return o;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object[] FindObjectsOfType(Type type) => Host.FindObjects(type, false).ToArray();
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<Object> found = Host.FindObjects(typeof(T), false);
            T[] r = new T[found.Count];
            for (int i = 0; i < r.Length; i++) r[i] = (T)found[i];
            return r;
        }

        internal Object ShallowClone()
        {
            Object o = (Object)MemberwiseClone();
            o.m_InstanceID = Interlocked.Increment(ref s_NextId);
            o.m_Destroyed = false;
            o.m_DestroyQueued = false;
            return o;
        }
    }
}
