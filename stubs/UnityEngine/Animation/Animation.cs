// Stands in for the Unity engine: the legacy Animation component. Nothing is animated: Play
// remembers the clip and reports playing until the clip's length of game time has passed. A clip
// played (by Play, or automatically when its object becomes active) calls its events' methods on
// the object's scripts at their times (as the clip's animation events do).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public string functionName { get; set; } = "";
        public float time { get; set; }
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
        public AnimationClip() { }
        public AnimationEvent[] events { get => m_Events.ToArray(); set { m_Events.Clear(); if (value != null) m_Events.AddRange(value); } }
        public void AddEvent(AnimationEvent evt) { if (evt != null) m_Events.Add(evt); }
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
        public bool empty => true;
        public Bounds localBounds { get; set; }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, where the clip's animated values are written
        /// onto the given object at that time.
        /// </summary>
        public void SampleAnimation(GameObject go, float time) { }
    }

    public sealed class AnimationState
    {
        internal float m_StartTime = -1f;
        internal Animation m_Owner;
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public float speed { get; set; } = 1f;
        public int layer { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length => clip != null ? clip.length : 0f;
        public float time
        {
            get => m_StartTime < 0f ? 0f : (Time.time - m_StartTime) * speed;
            set => m_StartTime = Time.time - (speed != 0f ? value / speed : 0f);
        }
        public float normalizedTime { get => length > 0f ? time / length : 0f; set => time = value * length; }
        internal bool Playing
        {
            get
            {
                if (!enabled || m_StartTime < 0f) return false;
                WrapMode w = wrapMode != WrapMode.Default ? wrapMode : m_Owner.wrapMode;
                if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
                return speed == 0f || Mathf.Abs(time) < length;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public Bounds localBounds { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in m_States) if (s.name == name) return s;
                return null;
            }
        }
        public bool isPlaying { get { foreach (AnimationState s in m_States) if (s.Playing) return true; return false; } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.Playing; }
        public int GetClipCount() => m_States.Count;
        public AnimationClip GetClip(string name) => this[name]?.clip;

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            AnimationState s = this[newName];
            if (s == null) m_States.Add(s = new AnimationState { name = newName, m_Owner = this });
            s.clip = clip;
        }
        /// <summary>
        /// firstFrame and lastFrame are ignored here, so the whole clip is added; Unity adds only
        /// the part between those frames.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) => AddClip(clip, newName);
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) => AddClip(clip, newName);
        public void RemoveClip(AnimationClip clip) => m_States.RemoveAll(s => s.clip == clip);
        public void RemoveClip(string clipName) => m_States.RemoveAll(s => s.name == clipName);

        AnimationState StateFor(string name)
        {
            if (name == null) { if (clip == null) return null; name = clip.name; }
            AnimationState s = this[name];
            if (s == null && clip != null && clip.name == name) { AddClip(clip, name); s = this[name]; }
            return s;
        }

        public bool Play() => Play(null, PlayMode.StopSameLayer);
        public bool Play(PlayMode mode) => Play(null, mode);
        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = StateFor(animation);
            if (s == null) return false;
            foreach (AnimationState o in m_States) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; Events(o.clip, false); }
            s.enabled = true;
            s.m_StartTime = Time.time;
            Events(s.clip, true);
            return true;
        }
        /// <summary>
        /// CrossFade starts the clip at once with no fade, unlike Unity, which fades it in over
        /// fadeLength.
        /// </summary>
        public void CrossFade(string animation) => Play(animation);
        public void CrossFade(string animation, float fadeLength) => Play(animation);
        public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation, mode);
        /// <summary>
        /// PlayQueued starts the clip at once instead of waiting for the other clips to finish, and
        /// returns the clip's own state rather than a queued copy as Unity does.
        /// </summary>
        public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
        public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return this[animation]; }
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode) { Play(animation, mode); return this[animation]; }
        public AnimationState CrossFadeQueued(string animation) => PlayQueued(animation);
        public AnimationState CrossFadeQueued(string animation, float fadeLength) => PlayQueued(animation);
        /// <summary>
        /// Blend does nothing in this stub; Unity moves the clip's weight toward targetWeight.
        /// </summary>
        public void Blend(string animation) { }
        public void Blend(string animation, float targetWeight) { }
        public void Blend(string animation, float targetWeight, float fadeLength) { }
        public void Stop() { foreach (AnimationState s in m_States) { s.enabled = false; s.m_StartTime = -1f; Events(s.clip, false); } }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.m_StartTime = -1f; Events(s.clip, false); } }
        public void Rewind() { foreach (AnimationState s in m_States) if (s.enabled) s.m_StartTime = Time.time; }
        public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.m_StartTime = Time.time; }
        /// <summary>
        /// Sample does nothing here, unlike Unity, which applies the current state of every clip to
        /// the object.
        /// </summary>
        public void Sample() { }

        public IEnumerator GetEnumerator() => new List<AnimationState>(m_States).GetEnumerator();

        /// <summary>A clip played: its events are due at their times from now (or no longer due).</summary>
        void Events(AnimationClip played, bool due)
        {
            foreach (AnimationEvent e in played != null ? played.events : new AnimationEvent[0])
                foreach (Component c in m_GameObject.m_Components.ToArray())
                    if (c is MonoBehaviour mb && Internal.Messages.Find(mb.GetType(), e.functionName, 0) != null)
                    {
                        Internal.Host.CancelInvoke(mb, e.functionName);
                        if (due) Internal.Host.AddInvoke(mb, e.functionName, e.time, -1f);
                    }
        }

        /// <summary>The object became active: the clip plays automatically; the object going inactive
        /// stops the events due.</summary>
        internal void OnLive(bool live)
        {
            if (live && playAutomatically && enabled && clip != null) Play();
            else if (!live) foreach (AnimationState s in m_States) Events(s.clip, false);
        }
    }
}
