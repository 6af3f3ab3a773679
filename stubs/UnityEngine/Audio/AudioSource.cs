// Stands in for the Unity engine: AudioSource, AudioClip, AudioListener. No sound is made:
// a played clip counts as playing for its length of game time (looping clips until stopped).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
        public int samples => (int)(length * frequency);
        public int channels => 2;
        public int frequency => 44100;
        public bool preloadAudioData => true;
        public bool LoadAudioData() => true;
        public bool UnloadAudioData() => true;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    public class AudioSource : Behaviour
    {
        float m_StartTime = -1f;
        bool m_Paused;
        float m_PausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        public float panStereo { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool bypassEffects { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        public bool isPlaying
        {
            get
            {
                if (m_StartTime < 0f || m_Paused || clip == null) return false;
                return loop || (Time.unscaledTime - m_StartTime) * Mathf.Abs(pitch) < clip.length;
            }
        }
        public float time
        {
            get => m_StartTime < 0f ? 0f : (m_Paused ? m_PausedAt : Time.unscaledTime - m_StartTime);
            set { if (m_StartTime >= 0f) m_StartTime = Time.unscaledTime - value; }
        }

        public void Play() { m_StartTime = Time.unscaledTime; m_Paused = false; }
        /// <summary>
        /// The delay is ignored and the clip counts as playing at once; Unity starts it after the
        /// delay.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayScheduled(double time) => Play();
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { m_StartTime = -1f; m_Paused = false; }
        public void Pause() { if (m_StartTime >= 0f && !m_Paused) { m_PausedAt = time; m_Paused = true; } }
        public void UnPause() { if (m_Paused) { m_StartTime = Time.unscaledTime - m_PausedAt; m_Paused = false; } }
        /// <summary>
        /// Nothing is created here; Unity makes a temporary object with an AudioSource that plays
        /// the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }
}
