// Publisher SDK stand-in: the SDK's build settings (game code, name of the app's main activity class).
namespace DraveLio
{
    public class CoreKitSetting
    {
        private static CoreKitSetting instance;

        public string GameCode = "local";
        /// <summary>Java class name of the Android main activity; no such class exists on this machine.</summary>
        public string MainActivity = string.Empty;

        public static CoreKitSetting getInstance()
        {
            if (instance == null)
                instance = new CoreKitSetting();
            return instance;
        }
    }
}
