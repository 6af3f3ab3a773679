/*
 * Keeps process-wide network state: whether the user is logged in and a count of loaded data. Each
 * change is logged under a [NET] prefix, and OnDefault resets both values.
 */
using UnityEngine;

namespace Net
{
    public static class GServer
    {
        public static bool isLogin { get; private set; }
        public static byte loadDataCount { get; private set; }

        public static void OnDefault()
        {
            isLogin = false;
            loadDataCount = 0;
        }

        public static void OnLogin(bool bLogin = true)
        {
            LOG("Login : {0} > {1}", isLogin, bLogin);
            isLogin = bLogin;
        }

        public static void OnLoadDataCount(int value)
        {
            LOG("LoadDataCount : {0} > {1}", loadDataCount, value);
            // The cast keeps only the low byte, so 255 plus 1 stores 0 and 300 stores 44.
            loadDataCount = (byte)value;
        }

        public static byte OnAddLoadDataCount(int value = 1)
        {
            OnLoadDataCount(loadDataCount + value);
            return loadDataCount;
        }

        static void LOG(string format, params object[] args)
        {
            // The caller's format is inserted as an argument, so its own placeholders survive for
            // Debug.LogFormat to fill.
            format = string.Format("[NET] {0}", format);
            Debug.LogFormat(format, args);
        }
    }
}
