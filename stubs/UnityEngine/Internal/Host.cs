// Stands in for the Unity engine: the runtime kept inside the stand-in. It holds the scene
// objects, runs the life cycle (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy),
// Invoke, the destroy queue, scene loads and the frame loop that the player drives.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine.Internal
{
    public static class Host
    {
        /// <summary>
        /// Unlike Unity, where Time.deltaTime follows the real time between frames, game time here
        /// grows by this fixed step (about 33 ms) on every Step, however long the frame really
        /// took.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<(Object obj, float time)> s_TimedDestroy = new List<(Object, float)>();
        static readonly ConcurrentQueue<Action> s_MainThreadQueue = new ConcurrentQueue<Action>();
        static bool s_ObjectsDirty, s_BehavioursDirty;
        static int s_MainThreadId = Thread.CurrentThread.ManagedThreadId;
        [ThreadStatic] internal static GameObject s_Constructing;
        static float s_FixedAccumulator;

        /// <summary>Wall-clock milliseconds each frame sleeps at least (0: run flat out). Game time
        /// always advances by FrameTime per frame whatever this is.</summary>
        public static int FrameSleepMs = 2;
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>Raised after each frame.</summary>
        public static event Action FrameEnded;

        // ---------------------------------------------------------------- main-thread queue
        /// <summary>Runs the action on the main thread at the start of the next frame (safe to call
        /// from any thread).</summary>
        public static void Post(Action action)
        {
            if (action == null) return;
            s_MainThreadQueue.Enqueue(action);
            s_Posted.Set();
        }
        public static bool IsMainThread => Thread.CurrentThread.ManagedThreadId == s_MainThreadId;

        static readonly List<Func<bool>> s_BusyChecks = new List<Func<bool>>();
        static readonly ManualResetEventSlim s_Posted = new ManualResetEventSlim(false);

        /// <summary>Most wall-clock milliseconds a frame waits while a busy check says a reply
        /// from this machine is awaited.</summary>
        public static int BusyWaitMs = 100;

        /// <summary>Registers a check (e.g. "a request is waiting for its reply"). While one says
        /// true, each frame first waits a little wall-clock time (up to BusyWaitMs, less if an
        /// action is posted), so game-time timeouts do not run out ahead of replies.</summary>
        public static void AddBusyCheck(Func<bool> busy) { lock (s_BusyChecks) s_BusyChecks.Add(busy); }

        static bool Busy()
        {
            Func<bool>[] checks;
            lock (s_BusyChecks) checks = s_BusyChecks.ToArray();
            foreach (Func<bool> c in checks)
            {
                try { if (c()) return true; } catch (Exception) { }
            }
            return false;
        }

        static void WaitWhileBusy()
        {
            if (BusyWaitMs <= 0 || !Busy()) return;
            DateTime end = DateTime.UtcNow.AddMilliseconds(BusyWaitMs);
            while (s_MainThreadQueue.IsEmpty && Busy())
            {
                int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
                if (left <= 0) break;
                s_Posted.Wait(Math.Min(left, 5));
                s_Posted.Reset();
            }
        }

        // ---------------------------------------------------------------- registry
        internal static void Register(GameObject g)
        {
            g.m_Scene = SceneManager.s_ActiveHandle;
            s_Objects.Add(g);
            s_Roots.Add(g);
        }
        internal static void AddRoot(GameObject g) { if (!g.m_IsAsset && !s_Roots.Contains(g)) s_Roots.Add(g); }
        internal static void RemoveRoot(GameObject g) { s_Roots.Remove(g); }
        internal static int RootIndex(GameObject g) => s_Roots.IndexOf(g);
        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject g in s_Objects.ToArray()) if (!g.m_Destroyed) yield return g;
        }
        internal static List<GameObject> Roots(int scene) => s_Roots.Where(g => !g.m_Destroyed && (scene == 0 || g.m_Scene == scene)).ToList();

        internal static List<Object> FindObjects(Type type, bool includeInactive)
        {
            List<Object> r = new List<Object>();
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                foreach (GameObject g in s_Objects) if (!g.m_Destroyed && (includeInactive || g.activeInHierarchy)) r.Add(g);
                if (type == typeof(GameObject)) return r;
            }
            foreach (GameObject g in s_Objects)
            {
                if (g.m_Destroyed || (!includeInactive && !g.activeInHierarchy)) continue;
                foreach (Component c in g.m_Components)
                {
                    if (c.m_Destroyed || !type.IsInstanceOfType(c)) continue;
                    r.Add(c);
                }
            }
            return r;
        }

        // ---------------------------------------------------------------- components
        internal static Component Construct(Type type, GameObject owner)
        {
            GameObject prev = s_Constructing;
            s_Constructing = owner;
            try
            {
                Component c = (Component)Activator.CreateInstance(type, true);
                c.m_GameObject = owner;
                return c;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
            catch (MissingMethodException)
            {
                Component c = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                c.m_GameObject = owner;
                return c;
            }
            finally { s_Constructing = prev; }
        }

        internal static bool CanAutoAdd(Type t) =>
            typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition &&
            t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform);

        /// <summary>The class a prefab named for its script holds: asked for a base class on a blank
        /// named "TeamSelectSceneUI_CPBL", the blank gets that subclass, as the prefab had it.</summary>
        static readonly ConcurrentDictionary<string, Type> s_ScriptByName = new ConcurrentDictionary<string, Type>();
        /// <summary>
        /// Unity never picks a component class from an object's name. Here "Foo(Clone)" is cut to
        /// "Foo", and the class found under that name replaces the asked type, but only when it
        /// derives from that type and could be added automatically.
        /// </summary>
        internal static Type PrefabScript(Type asked, string objectName)
        {
            if (string.IsNullOrEmpty(objectName)) return asked;
            int k = objectName.IndexOf("(Clone)", StringComparison.Ordinal);
            string n = (k >= 0 ? objectName.Substring(0, k) : objectName).Trim();
            Type t = s_ScriptByName.GetOrAdd(n, FindType);
            return t != null && t != asked && asked.IsAssignableFrom(t) && CanAutoAdd(t) ? t : asked;
        }

        internal static Component AddComponent(GameObject g, Type type)
        {
            if (g == null || g.m_Destroyed) return null;
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
            {
                Debug.LogError("AddComponent asking for invalid type " + (type == null ? "null" : type.Name));
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && req != typeof(Transform) && CanAutoAdd(req) && g.TryGetComponentOfType(req) == null) AddComponent(g, req);
            Component c = Construct(type, g);
            if (c == null) return null;
            g.m_Components.Add(c);
            Prefabs.Fill(c);
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Add(mb);
                if (g.LiveInScene) Prefabs.Apart(() => AwakeAndEnable(mb));
            }
            return c;
        }

        internal static void RegisterBehaviour(MonoBehaviour mb) => s_Behaviours.Add(mb);

        static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.LiveInScene && !mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb, bool stopCoroutines)
        {
            if (stopCoroutines) Coroutines.StopAll(mb);
            if (!mb.m_OnEnableCalled) return;
            mb.m_OnEnableCalled = false;
            Messages.Call(mb, "OnDisable");
        }

        internal static void OnEnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.m_GameObject == null || !mb.m_GameObject.LiveInScene) return;
            if (mb.m_Enabled) AwakeAndEnable(mb);
            else Disable(mb, false);
        }

        /// <summary>The object became live (or stopped being live) in the scene: Awake/OnEnable or
        /// OnDisable down the hierarchy, skipping children that are inactive themselves.</summary>
        internal static void PropagateActivation(GameObject g, bool active)
        {
            if (g.m_Destroyed) return;
            foreach (Component c in g.m_Components.ToArray())
            {
                if (!c.m_Destroyed && c is Animation an) an.OnLive(active && g.LiveInScene);
                if (c.m_Destroyed || !(c is MonoBehaviour mb)) continue;
                if (active) { if (g.LiveInScene) AwakeAndEnable(mb); }
                else Disable(mb, true);
            }
            foreach (Transform t in g.m_Transform.m_Children.ToArray())
            {
                GameObject c = t.m_GameObject;
                if (!c.m_ActiveSelf || c.m_Transform.m_Parent != g.m_Transform) continue;
                if (active && !c.LiveInScene) continue;
                PropagateActivation(c, active);
            }
        }

        internal static bool Send(GameObject g, string method, object value)
        {
            bool any = false;
            foreach (Component c in g.m_Components.ToArray())
                if (!c.m_Destroyed && c is MonoBehaviour && Messages.Send(c, method, value)) any = true;
            return any;
        }

        // ---------------------------------------------------------------- destroy
        internal static void QueueDestroy(Object obj, float t)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            if (t > 0f) { s_TimedDestroy.Add((obj, Time.time + t)); return; }
            if (obj.m_DestroyQueued) return;
            obj.m_DestroyQueued = true;
            s_DestroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            if (obj is GameObject g) DestroyGameObject(g);
            else if (obj is Transform tr) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject '" + tr.name + "' instead.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject g)
        {
            if (g.m_Destroyed) return;
            if (g.LiveInScene) PropagateActivation(g, false);
            // OnDestroy top-down while the whole hierarchy is still reachable, then mark it gone.
            List<GameObject> all = new List<GameObject>();
            Collect(g, all);
            foreach (GameObject o in all)
                foreach (Component c in o.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                    Coroutines.StopAll(mb);
                    CancelInvoke(mb, null);
                    if (mb.m_Awoken) Messages.Call(mb, "OnDestroy");
                }
            foreach (GameObject o in all)
            {
                foreach (Component c in o.m_Components) c.m_Destroyed = true;
                o.m_Destroyed = true;
            }
            if (g.m_Transform.m_Parent != null) g.m_Transform.m_Parent.m_Children.Remove(g.m_Transform);
            else s_Roots.Remove(g);
            s_ObjectsDirty = s_BehavioursDirty = true;
        }

        static void Collect(GameObject g, List<GameObject> all)
        {
            if (g.m_Destroyed) return;
            all.Add(g);
            foreach (Transform t in g.m_Transform.m_Children.ToArray()) Collect(t.m_GameObject, all);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Disable(mb, true);
                CancelInvoke(mb, null);
                if (mb.m_Awoken) Messages.Call(mb, "OnDestroy");
                s_BehavioursDirty = true;
            }
            c.m_Destroyed = true;
            c.m_GameObject?.m_Components.Remove(c);
        }

        static void ProcessDestroyQueue()
        {
            for (int i = s_TimedDestroy.Count - 1; i >= 0; i--)
                if (s_TimedDestroy[i].time <= Time.time)
                {
                    Object o = s_TimedDestroy[i].obj;
                    s_TimedDestroy.RemoveAt(i);
                    QueueDestroy(o, 0f);
                }
            while (s_DestroyQueue.Count > 0)
            {
                Object[] batch = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            if (s_ObjectsDirty) { s_Objects.RemoveAll(o => o.m_Destroyed); s_ObjectsDirty = false; }
            if (s_BehavioursDirty) { s_Behaviours.RemoveAll(b => b.m_Destroyed); s_BehavioursDirty = false; }
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.m_GameObject;
            if (g == null) return;
            GameObject root = g.m_Transform.root.m_GameObject;
            root.m_DontDestroy = true;
            SetScene(root, SceneManager.DontDestroyHandle);
        }
        internal static void SetScene(GameObject g, int scene)
        {
            g.m_Scene = scene;
            foreach (Transform t in g.m_Transform.m_Children) SetScene(t.m_GameObject, scene);
        }

        // ---------------------------------------------------------------- invoke
        sealed class InvokeEntry { public MonoBehaviour target; public string method; public float time, rate; public bool done; }
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float rate)
        {
            if (Messages.Find(mb.GetType(), method, 0) == null)
            {
                Debug.LogError(string.Format("Trying to Invoke method: {0}.{1} couldn't be called.", mb.GetType().Name, method));
                return;
            }
            s_Invokes.Add(new InvokeEntry { target = mb, method = method, time = Time.time + Math.Max(0f, delay), rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (e.target == (object)mb && (method == null || e.method == method)) e.done = true;
        }
        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (!e.done && e.target == (object)mb && (method == null || e.method == method)) return true;
            return false;
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.done) continue;
                if (e.target.m_Destroyed) { e.done = true; continue; }
                if (e.time > Time.time) continue;
                if (e.target.m_GameObject.m_IsAsset) continue;
                if (e.rate > 0f) e.time += e.rate; else if (e.rate == 0f) e.time = Time.time + FrameTime * 0.5f; else e.done = true;
                Messages.Call(e.target, e.method);
            }
            s_Invokes.RemoveAll(e => e.done);
        }

        // ---------------------------------------------------------------- frame loop
        static bool s_Stepping;

        /// <summary>Runs one frame: queued main-thread actions, pending scene load, FixedUpdate,
        /// Start, Update, coroutines and invokes, LateUpdate, the destroy queue, end-of-frame
        /// coroutines; then game time advances by one frame.</summary>
        public static void Step()
        {
            if (s_Stepping) return;
            s_Stepping = true;
            try
            {
                Time.Advance(FrameTime);
                WaitWhileBusy();
                while (s_MainThreadQueue.TryDequeue(out Action a))
                {
                    try { a(); } catch (Exception e) { Debug.LogException(e); }
                }
                Guard(SceneManager.ProcessPending);
                WebRequests.Poll();

                s_FixedAccumulator += Time.deltaTime;
                int fixedSteps = 0;
                while (s_FixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f && fixedSteps < 5)
                {
                    s_FixedAccumulator -= Time.fixedDeltaTime;
                    fixedSteps++;
                    Each("FixedUpdate", true);
                }
                // At most five FixedUpdate passes run in a frame, and any backlog left after the
                // fifth is dropped. Unity limits this catch-up through Time.maximumDeltaTime
                // instead.
                if (fixedSteps == 5) s_FixedAccumulator = 0f;

                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Started || mb.m_Destroyed || !mb.m_Awoken || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    object r = Messages.Call(mb, "Start");
                    if (r is System.Collections.IEnumerator e && mb.isActiveAndEnabled) mb.StartCoroutine(e);
                }
                Each("Update", true);
                Guard(Coroutines.Tick);
                Guard(RunInvokes);
                Each("LateUpdate", true);
                Guard(ProcessDestroyQueue);
                Guard(Coroutines.EndOfFrame);
                Guard(ProcessDestroyQueue);
            }
            finally { s_Stepping = false; }
            Guard(() => FrameEnded?.Invoke());
            if (FrameSleepMs > 0) Thread.Sleep(FrameSleepMs);
        }

        static void Guard(Action phase)
        {
            try { phase(); } catch (Exception e) { Debug.LogException(e); }
        }

        static void Each(string message, bool requireStarted)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || (requireStarted && !mb.m_Started) || !mb.isActiveAndEnabled) continue;
                MethodInfo m = Messages.Find(mb.GetType(), message, 0);
                if (m != null) Messages.Invoke(mb, m, null);
            }
        }

        /// <summary>Runs frames for the given seconds of game time (unscaled).</summary>
        public static void RunSeconds(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            RunFrames(frames);
        }
        public static void RunFrames(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>Loads the scene (class named like it) and runs one frame so it is in place.</summary>
        public static bool LoadFirstScene(string name)
        {
            if (FindType(name) == null) return false;
            SceneManager.LoadScene(name);
            Step();
            return true;
        }

        /// <summary>Calls OnApplicationQuit on live behaviours and saves PlayerPrefs.</summary>
        public static void Shutdown()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Awoken) Messages.Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>The live MonoBehaviours on active objects, in creation order.</summary>
        public static List<MonoBehaviour> ActiveBehaviours() =>
            s_Behaviours.Where(b => !b.m_Destroyed && b.m_Awoken && b.isActiveAndEnabled).ToList();

        /// <summary>The first active behaviour whose class has this simple (or full) name.</summary>
        public static MonoBehaviour FindActive(string typeName)
        {
            // "Type@Name": the one on the object named Name, or under it; "Type#N": the Nth one
            // (which of several buttons).
            int at = typeName.IndexOf('@'), hash = typeName.IndexOf('#'), nth = 1;
            if (hash > 0) { nth = int.Parse(typeName.Substring(hash + 1)); typeName = typeName.Substring(0, hash); }
            string under = at < 0 ? null : "/" + typeName.Substring(at + 1);
            if (at >= 0) typeName = typeName.Substring(0, at);
            MonoBehaviour fallback = null;
            foreach (MonoBehaviour mb in s_Behaviours)
            {
                if (mb.m_Destroyed || !mb.m_Awoken || !mb.isActiveAndEnabled) continue;   // not the prefab assets
                if (under != null && !("/" + PathOf(mb.gameObject) + "/").Contains(under + "/")) continue;
                Type t = mb.GetType();
                if ((t.Name == typeName || t.FullName == typeName) && --nth == 0) return mb;
                if (fallback == null)
                    for (Type b = t.BaseType; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
                        if (b.Name == typeName) { fallback = mb; break; }
            }
            return fallback;
        }

        /// <summary>Path of the object from its root, e.g. "LogoScene/UIRoot/Panel".</summary>
        public static string PathOf(GameObject g)
        {
            string p = g.name;
            for (Transform t = g.transform.m_Parent; t != null; t = t.m_Parent) p = t.m_GameObject.name + "/" + p;
            return p;
        }

        static readonly ConcurrentDictionary<string, Type> s_TypeCache = new ConcurrentDictionary<string, Type>();

        /// <summary>A class by simple or full name from the loaded assemblies (Game.dll first).</summary>
        public static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (s_TypeCache.TryGetValue(name, out Type hit)) return hit;
            try { Assembly.Load("Game"); } catch { }
            Type found = null;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic) continue;
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                {
                    if (t.FullName != name && t.Name != name) continue;
                    if (found == null || (t.Namespace == null && found.Namespace != null) ||
                        (typeof(MonoBehaviour).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(found)))
                        found = t;
                }
            }
            if (found != null) s_TypeCache[name] = found;
            return found;
        }

        internal static void UnloadScene(int scene, bool all)
        {
            foreach (GameObject g in s_Roots.ToArray())
                if (!g.m_Destroyed && !g.m_DontDestroy && (all || g.m_Scene == scene)) DestroyGameObject(g);
            ProcessDestroyQueue();
        }
    }
}
