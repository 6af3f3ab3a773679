// Publisher SDK stand-in: the SDK configuration (zone, log switch, game code, plugin versions).
namespace DraveLio
{
    public class Configuration
    {
        private static string zone = "real";
        private static bool useLog;

        public static void SetZone(string value)
        {
            zone = value;
        }

        public static string GetZone()
        {
            return zone;
        }

        public static void SetUseLog(bool value)
        {
            useLog = value;
        }

        public static bool GetUseLog()
        {
            return useLog;
        }

        public static string GetGameCode()
        {
            return CoreKitSetting.getInstance().GameCode;
        }

        public static string GetUnityPluginVersion()
        {
            return "0.0.0.0000";
        }

        /// <summary>No native plugin runs on this machine.</summary>
        public static string GetNativePluginVersion()
        {
            return "-";
        }
    }
}
