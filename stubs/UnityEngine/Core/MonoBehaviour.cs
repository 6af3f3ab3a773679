// Stands in for the Unity engine: MonoBehaviour (messages found by reflection, Invoke, coroutines).
using System;
using System.Collections;
using UnityEngine.Internal;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started, m_OnEnableCalled;

        public bool useGUILayout { get; set; } = true;
        public bool runInEditMode { get; set; }

        public static void print(object message) => Debug.Log(message);

        // ---- Invoke ----
        public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Host.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Host.CancelInvoke(this, methodName);
        public bool IsInvoking() => Host.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Host.IsInvoking(this, methodName);

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            return Coroutines.Start(this, routine, null);
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator e = Messages.CallForEnumerator(this, methodName, value);
            if (e == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutines.Start(this, e, methodName);
        }
        [Obsolete] public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, routine, null, null);
        public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, null, routine, null);
        public void StopCoroutine(string methodName) => Coroutines.Stop(this, null, null, methodName);
        public void StopAllCoroutines() => Coroutines.StopAll(this);
    }
}
