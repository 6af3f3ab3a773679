// Stands in for the Unity engine: Time, advanced by the frame loop in fixed steps of game time
// (1/30 s a frame whatever the wall clock does, so runs repeat).
namespace UnityEngine
{
    public static class Time
    {
        static float s_TimeScale = 1f;
        static float s_LevelLoadTime;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// This follows the stepped unscaled game time, not the wall clock as in Unity, so it grows
        /// by exactly the frame step each frame.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float fixedTime => time;
        public static float fixedUnscaledTime => unscaledTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float maximumDeltaTime { get; set; } = 0.333333343f;
        /// <summary>
        /// This is the raw deltaTime with no smoothing, unlike Unity, which averages it over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float timeSinceLevelLoad => time - s_LevelLoadTime;
        public static int frameCount { get; private set; }
        public static int renderedFrameCount => frameCount;
        public static float captureFramerate { get; set; }
        public static bool inFixedTimeStep => false;
        public static float timeScale
        {
            get => s_TimeScale;
            set => s_TimeScale = value < 0f ? 0f : value;
        }

        internal static void Advance(float frameSeconds)
        {
            frameCount++;
            unscaledDeltaTime = frameSeconds;
            unscaledTime += frameSeconds;
            deltaTime = frameSeconds * s_TimeScale;
            time += deltaTime;
        }

        internal static void LevelLoaded() { s_LevelLoadTime = time; }
    }
}
