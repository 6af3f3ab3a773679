// Stands in for the Unity engine: AsyncOperation (scene loads, resource requests, web requests).
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;
        Action<AsyncOperation> m_Completed;

        public virtual bool isDone => m_IsDone;
        public virtual float progress => m_IsDone ? 1f : m_Progress;
        public int priority { get; set; }
        /// <summary>
        /// A plain flag here: nothing waits on it, while Unity holds a scene load at 0.9 progress
        /// until it is set true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }

        internal void Complete()
        {
            if (m_IsDone) return;
            m_IsDone = true;
            m_Progress = 1f;
            Action<AsyncOperation> c = m_Completed;
            m_Completed = null;
            c?.Invoke(this);
        }
    }
}
