// Publisher SDK stand-in: the SDK's callback pump. The native SDK answers on the Unity main
// thread on a later frame; this keeps a queue that a hidden kept GameObject drains each Update.
// DispatchPending() drains it by hand where no frame loop runs (tests).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace DraveLio.Internal
{
    public class CallbackManager : MonoBehaviour
    {
        public delegate void OnResponse(CallbackMessage message);

        private static readonly Dictionary<int, OnResponse> handlers = new Dictionary<int, OnResponse>();
        private static readonly Queue<Action> pending = new Queue<Action>();
        private static int lastID;
        private static CallbackManager pump;

        /// <summary>Keeps a handler for messages sent to the returned id.</summary>
        public static int AddHandler(OnResponse handler)
        {
            handlers[++lastID] = handler;
            return lastID;
        }

        /// <summary>Delivers a JSON message to the handler of callbackID on a later frame.</summary>
        public static void Send(int callbackID, string json)
        {
            Enqueue(() =>
            {
                OnResponse handler;
                if (handlers.TryGetValue(callbackID, out handler) && handler != null)
                    handler(new CallbackMessage(json));
            });
        }

        /// <summary>
        /// Calls callback with args on a later frame. Each arg is fitted to the callback's parameter
        /// type: an enum name or value becomes that parameter's enum, and a DraveLio.Result becomes
        /// the parameter's result type when that is built from (code, detailCode, message).
        /// </summary>
        public static void Post(Delegate callback, params object[] args)
        {
            if (callback == null)
                return;
            Enqueue(() => callback.DynamicInvoke(Fit(callback.GetType().GetMethod("Invoke").GetParameters(), args)));
        }

        public static object[] Fit(ParameterInfo[] parameters, object[] args)
        {
            object[] fitted = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; ++i)
            {
                object arg = (args != null && i < args.Length) ? args[i] : null;
                Type type = parameters[i].ParameterType;
                if (arg == null || type.IsInstanceOfType(arg))
                    fitted[i] = arg;
                else if (type.IsEnum && arg is string)
                    fitted[i] = Enum.Parse(type, (string)arg);
                else if (type.IsEnum)
                    fitted[i] = Enum.ToObject(type, Convert.ToInt64(arg));
                else if (arg is Result)
                {
                    Result r = (Result)arg;
                    fitted[i] = Activator.CreateInstance(type, r.Code, r.DetailCode, r.Message);
                }
                else
                    fitted[i] = arg;
            }
            return fitted;
        }

        private static void Enqueue(Action action)
        {
            pending.Enqueue(action);
            if (pump == null)
            {
                try
                {
                    GameObject go = new GameObject("DraveLioCallbackManager");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    pump = go.AddComponent<CallbackManager>();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogWarning("[DraveLio] callback pump not started: " + e.Message);
                }
            }
        }

        /// <summary>Runs the answers queued so far (those they queue wait for the next call); returns how many ran.</summary>
        public static int DispatchPending()
        {
            int count = pending.Count;
            for (int i = 0; i < count; ++i)
            {
                Action action = pending.Dequeue();
                try
                {
                    action();
                }
                catch (TargetInvocationException e)
                {
                    UnityEngine.Debug.LogError("[DraveLio] callback failed: " + (e.InnerException ?? e));
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError("[DraveLio] callback failed: " + e);
                }
            }
            return count;
        }

        private void Update()
        {
            DispatchPending();
        }

        private void OnDestroy()
        {
            if (pump == this)
                pump = null;
        }
    }
}
