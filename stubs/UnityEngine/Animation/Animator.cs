// Stands in for the Unity engine: Animator. Nothing is animated: it remembers the state it was
// told to play and the parameters it was given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal int m_Hash;
        internal float m_NormalizedTime, m_Length;
        internal bool m_Loop;

        public int fullPathHash => m_Hash;
        public int shortNameHash => m_Hash;
        [System.Obsolete] public int nameHash => m_Hash;
        public float normalizedTime => m_NormalizedTime;
        public float length => m_Length;
        public float speed => 1f;
        public float speedMultiplier => 1f;
        public int tagHash => 0;
        public bool loop => m_Loop;
        public bool IsName(string name) => Animator.StringToHash(name) == m_Hash || Animator.StringToHash(name.Substring(name.LastIndexOf('.') + 1)) == m_Hash;
        /// <summary>
        /// Always false in this stub, since states have no tags; Unity compares the tag against the
        /// current state's tag.
        /// </summary>
        public bool IsTag(string tag) => false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
        readonly Dictionary<int, (int hash, float start)> m_Layers = new Dictionary<int, (int, float)>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public Vector3 rootPosition { get => transform.position; set => transform.position = value; }
        public Quaternion rootRotation { get => transform.rotation; set => transform.rotation = value; }
        public Vector3 bodyPosition { get => transform.position; set { } }
        public Quaternion bodyRotation { get => transform.rotation; set { } }
        /// <summary>
        /// Always zero or identity here; Unity gives the root motion of the last evaluated frame.
        /// </summary>
        public Vector3 deltaPosition => Vector3.zero;
        public Quaternion deltaRotation => Quaternion.identity;
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public bool isInitialized => true;
        public int layerCount => 1;
        public bool hasBoundPlayables => false;

        /// <summary>The state last played on layer 0 (the state's name as given).</summary>
        internal string currentStateName { get; private set; } = "";

        public static int StringToHash(string name)
        {
            // Stable hash of the name (Unity uses CRC32; any stable function serves callers that
            // only compare hashes).
            uint h = 0xFFFFFFFF;
            foreach (char ch in name ?? "")
            {
                h ^= ch;
                for (int k = 0; k < 8; k++) h = (h >> 1) ^ (0xEDB88320u & (uint)-(int)(h & 1));
            }
            return (int)~h;
        }

        public void Play(string stateName) => Play(StringToHash(stateName), -1, 0f, stateName);
        public void Play(string stateName, int layer) => Play(StringToHash(stateName), layer, 0f, stateName);
        public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime, stateName);
        public void Play(int stateNameHash) => Play(stateNameHash, -1, 0f, null);
        public void Play(int stateNameHash, int layer) => Play(stateNameHash, layer, 0f, null);
        public void Play(int stateNameHash, int layer, float normalizedTime) => Play(stateNameHash, layer, normalizedTime, null);
        void Play(int hash, int layer, float normalizedTime, string name)
        {
            if (layer < 0) layer = 0;
            m_Layers[layer] = (hash, Time.time - (float.IsInfinity(normalizedTime) ? 0f : normalizedTime));
            if (layer == 0 && name != null) currentStateName = name;
        }
        public void PlayInFixedTime(string stateName) => Play(stateName);
        public void PlayInFixedTime(string stateName, int layer) => Play(stateName, layer);
        /// <summary>
        /// fixedTime is ignored, so the state starts from its beginning; Unity starts it that many
        /// seconds in.
        /// </summary>
        public void PlayInFixedTime(string stateName, int layer, float fixedTime) => Play(stateName, layer);
        /// <summary>
        /// CrossFade switches to the state at once with no transition.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) => Play(stateName, layer);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) => Play(stateName, layer, normalizedTimeOffset);
        public void CrossFade(int stateHashName, float normalizedTransitionDuration) => Play(stateHashName);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) => Play(stateName);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer) => Play(stateName, layer);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (!m_Layers.TryGetValue(layerIndex, out var l)) return new AnimatorStateInfo { m_Length = 1f };
            // Every state counts as one second long, so normalizedTime grows with seconds since
            // Play times speed and never wraps; Unity divides by the state's own length.
            return new AnimatorStateInfo { m_Hash = l.hash, m_Length = 1f, m_NormalizedTime = (Time.time - l.start) * speed };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
        public bool IsInTransition(int layerIndex) => false;
        /// <summary>
        /// Always true here, unlike Unity, which reports whether the controller has that state.
        /// </summary>
        public bool HasState(int layerIndex, int stateID) => true;
        public int GetLayerIndex(string layerName) => 0;
        public string GetLayerName(int layerIndex) => "Base Layer";
        public float GetLayerWeight(int layerIndex) => 1f;
        public void SetLayerWeight(int layerIndex, float weight) { }

        T Get<T>(int id) => m_Params.TryGetValue(id, out object v) && v is T t ? t : default;
        public void SetBool(string name, bool value) => m_Params[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => m_Params[id] = value;
        public bool GetBool(string name) => Get<bool>(StringToHash(name));
        public bool GetBool(int id) => Get<bool>(id);
        public void SetFloat(string name, float value) => m_Params[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => m_Params[id] = value;
        /// <summary>
        /// dampTime and deltaTime are ignored and the value is set at once; Unity moves toward it
        /// over dampTime.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
        public float GetFloat(string name) => Get<float>(StringToHash(name));
        public float GetFloat(int id) => Get<float>(id);
        public void SetInteger(string name, int value) => m_Params[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => m_Params[id] = value;
        public int GetInteger(string name) => Get<int>(StringToHash(name));
        public int GetInteger(int id) => Get<int>(id);
        /// <summary>
        /// A trigger stays set until ResetTrigger or Rebind, unlike Unity, where a transition that
        /// uses it consumes it.
        /// </summary>
        public void SetTrigger(string name) => m_Params[StringToHash(name)] = true;
        public void SetTrigger(int id) => m_Params[id] = true;
        public void ResetTrigger(string name) => m_Params.Remove(StringToHash(name));
        public void ResetTrigger(int id) => m_Params.Remove(id);
        public void Rebind() { m_Layers.Clear(); m_Params.Clear(); }
        public void Update(float deltaTime) { }
        public void StopPlayback() { }
        public void StartPlayback() { }
    }
}
