// Stands in for the Unity engine: Screen (fixed 1280x720) and SystemInfo of this desktop player.
using System;

namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width => 1280;
        public static int height => 720;
        public static float dpi => 96f;
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static Rect safeArea => new Rect(0f, 0f, width, height);
        /// <summary>
        /// Arguments are ignored: width and height stay 1280 and 720, where Unity would switch
        /// resolution.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { }
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { }
    }

    public class Handheld
    {
        /// <summary>No motor here: nothing happens.</summary>
        public static void Vibrate() { }
        public static void SetActivityIndicatorStyle(int style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }

    public sealed class SystemInfo
    {
        public static string deviceUniqueIdentifier => "desktop-" + Environment.MachineName.ToLowerInvariant();
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => "PC";
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem => Environment.OSVersion.VersionString;
        /// <summary>
        /// Fixed numbers, not read from the machine as Unity does.
        /// </summary>
        public static int systemMemorySize => 8192;
        public static int graphicsMemorySize => 1024;
        public static string graphicsDeviceName => "Null Device";
        public static int processorCount => Environment.ProcessorCount;
        public static string processorType => "CPU";
        public static bool supportsGyroscope => false;
        public static bool supportsVibration => false;
        public static int maxTextureSize => 8192;
    }
}
