// Publisher SDK stand-in: the SDK's log output, printed through the engine console.
namespace DraveLio
{
    public class Log
    {
        /// <summary>Debug lines print only while Configuration.SetUseLog(true) is in force.</summary>
        public static void Debug(string message)
        {
            if (Configuration.GetUseLog())
                UnityEngine.Debug.Log("[DraveLio] " + message);
        }

        public static void Warning(string message)
        {
            UnityEngine.Debug.LogWarning("[DraveLio] " + message);
        }

        public static void Error(string message)
        {
            UnityEngine.Debug.LogError("[DraveLio] " + message);
        }
    }
}
