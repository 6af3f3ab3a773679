// Stands in for the Unity engine: Application, as the editor's play mode runs the game on this
// desktop: no device plugins, and the back key is the keyboard's Escape, as the game reads it there.
using System;
using System.IO;
using UnityEngine.Internal;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;
        public static event Action<bool> focusChanged;

        static string Beside(string folder)
        {
            string p = Path.Combine(AppContext.BaseDirectory, folder);
            try { Directory.CreateDirectory(p); } catch { }
            return p;
        }

        public static RuntimePlatform platform => RuntimePlatform.WindowsEditor;
        public static bool isEditor => true;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => false;
        public static bool isConsolePlatform => false;
        public static bool isFocused => true;
        /// <summary>
        /// True here, whereas the real editor reports false unless it was started in batch mode.
        /// </summary>
        public static bool isBatchMode => true;

        /// <summary>A folder "PlayerData" beside the player, or UNITY_PERSISTENT_PATH.</summary>
        public static string persistentDataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_PATH");
                if (string.IsNullOrEmpty(env)) return Beside("PlayerData");
                try { Directory.CreateDirectory(env); } catch { }
                return env;
            }
        }
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string temporaryCachePath => Beside("Cache");
        public static string consoleLogPath => "";
        public static string absoluteURL => "";

        public static string version { get; } = "1.0.0";
        public static string identifier { get; } = "com.player.desktop";
        [Obsolete] public static string bundleIdentifier => identifier;
        public static string productName { get; } = "Player";
        public static string companyName { get; } = "";
        public static string unityVersion => "2018.4.0f1";
        public static string buildGUID => "";
        public static bool genuine => true;
        public static bool genuineCheckAvailable => false;
        /// <summary>
        /// Always English, unlike Unity, which reads the system's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        /// <summary>
        /// Always reported as reachable, whatever the actual network state.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; } = true;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

        public static void Quit()
        {
            // Unlike the real editor, which ignores Quit, this raises quitting and asks the host
            // to stop.
            quitting?.Invoke();
            Host.QuitRequested = true;
        }
        /// <summary>
        /// The exit code is ignored.
        /// </summary>
        public static void Quit(int exitCode) => Quit();

        /// <summary>No browser here: the URL is only logged.</summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }
        internal static void RaiseFocus(bool focus) => focusChanged?.Invoke(focus);
    }
}
