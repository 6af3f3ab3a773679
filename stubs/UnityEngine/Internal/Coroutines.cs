// Stands in for the Unity engine: the coroutine scheduler (steps IEnumerators on the frame loop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Internal
{
    internal enum WaitKind { None, NextFrame, Seconds, EndOfFrame, Custom, Coroutine, Async }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_All = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.m_Destroyed || owner.m_GameObject == null || !owner.m_GameObject.LiveInScene)
            {
                Debug.LogError(string.Format("Coroutine couldn't be started because the the game object '{0}' is inactive!", owner.name));
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            s_All.Add(co);
            Step(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine, Coroutine handle, string methodName)
        {
            foreach (Coroutine co in s_All)
            {
                if (co.m_Owner != (object)owner || co.m_Done) continue;
                if ((routine != null && co.m_Routine == routine) || (handle != null && co == handle) ||
                    (methodName != null && co.m_MethodName == methodName))
                    co.m_Done = true;
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_All)
                if (co.m_Owner == (object)owner) co.m_Done = true;
        }

        /// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
        static void Step(Coroutine co)
        {
            co.m_Wait = WaitKind.None;
            co.m_WaitOn = null;
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0) { co.m_Done = true; break; }
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    break;
                }
                if (co.m_Done) break;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                int frame = Time.frameCount;
                switch (y)
                {
                    case null:
                        Wait(co, WaitKind.NextFrame, null, frame); return;
                    case WaitForSeconds w:
                        Wait(co, WaitKind.Seconds, null, frame);
                        co.m_WaitUntil = Time.time + w.m_Seconds;
                        return;
                    case WaitForEndOfFrame _:
                        Wait(co, WaitKind.EndOfFrame, null, frame); return;
                    case CustomYieldInstruction c:
                        if (!KeepWaiting(co, c)) continue;
                        Wait(co, WaitKind.Custom, c, frame); return;
                    case Coroutine other:
                        if (other.m_Done) continue;
                        Wait(co, WaitKind.Coroutine, other, frame); return;
                    case AsyncOperation op:
                        if (op.isDone) continue;
                        Wait(co, WaitKind.Async, op, frame); return;
                    case IEnumerator nested:
                        co.m_Stack.Push(nested);
                        continue;
                    default:
                        // Any other yielded value resumes in the next frame, WaitForFixedUpdate
                        // included, whereas Unity resumes a coroutine that yields
                        // WaitForFixedUpdate after the next physics step.
                        Wait(co, WaitKind.NextFrame, null, frame); return;
                }
            }
        }

        static bool KeepWaiting(Coroutine co, CustomYieldInstruction c)
        {
            try { return c.keepWaiting; }
            catch (Exception e) { Debug.LogException(e); co.m_Done = true; return false; }
        }

        static void Wait(Coroutine co, WaitKind kind, object on, int frame)
        {
            co.m_Wait = kind;
            co.m_WaitOn = on;
            co.m_WaitFrame = frame;
        }

        static bool Ready(Coroutine co)
        {
            if (Time.frameCount <= co.m_WaitFrame && co.m_Wait != WaitKind.Coroutine) return false;
            switch (co.m_Wait)
            {
                case WaitKind.NextFrame: return true;
                case WaitKind.Seconds: return Time.time >= co.m_WaitUntil;
                case WaitKind.Custom: return !((CustomYieldInstruction)co.m_WaitOn).keepWaiting;
                case WaitKind.Coroutine: return ((Coroutine)co.m_WaitOn).m_Done;
                case WaitKind.Async: return ((AsyncOperation)co.m_WaitOn).isDone;
                default: return false;
            }
        }

        static bool OwnerLive(Coroutine co)
        {
            MonoBehaviour o = co.m_Owner;
            if (o.m_Destroyed || o.m_GameObject == null || !o.m_GameObject.LiveInScene) { co.m_Done = true; return false; }
            return true;
        }

        /// <summary>Resumes the coroutines whose wait is over (after Update).</summary>
        internal static void Tick()
        {
            // Several passes so a coroutine waiting on another that just ended resumes this frame.
            for (int pass = 0; pass < 4; pass++)
            {
                bool any = false;
                Coroutine[] snap = s_All.ToArray();
                foreach (Coroutine co in snap)
                {
                    if (co.m_Done || co.m_Wait == WaitKind.EndOfFrame || co.m_Wait == WaitKind.None) continue;
                    if (!OwnerLive(co)) continue;
                    try { if (!Ready(co)) continue; }
                    catch (Exception e) { Debug.LogException(e); co.m_Done = true; continue; }
                    if (pass > 0 && co.m_Wait != WaitKind.Coroutine) continue;
                    Step(co);
                    any = true;
                }
                if (!any) break;
            }
            Compact();
        }

        internal static void EndOfFrame()
        {
            foreach (Coroutine co in s_All.ToArray())
                if (!co.m_Done && co.m_Wait == WaitKind.EndOfFrame && OwnerLive(co)) Step(co);
            Compact();
        }

        static void Compact()
        {
            s_All.RemoveAll(c => c.m_Done);
        }
    }
}
