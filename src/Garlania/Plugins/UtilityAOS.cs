/*
 * Android IUtil implementation that calls static methods of a Java utility class through Unity's
 * JNI bridge. When Unity runs Start on this component, it looks up that class and the current
 * UnityPlayer activity, then passes the activity to the Java side as its context. Every method
 * checks the Java class handle first. Before Start has run, calls return 0 or an empty string, or
 * do nothing.
 */
using UnityEngine;

namespace Garlania.Plugins {
    public class UtilityAOS : MonoBehaviour, IUtil {
        /// <summary>
        /// The handle to the Java utility class. It stays null until Start has run, and every
        /// method uses that null as its guard.
        /// </summary>
        private AndroidJavaClass util;
        /// <summary>
        /// The current Android activity. It is sent as context in Start and is used to reach the UI
        /// thread for toasts.
        /// </summary>
        private AndroidJavaObject activity;

        private void Start() {
            if (util == null) {
                util = new AndroidJavaClass("plugins.garlania.com.utility.Utility");
                AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                activity = ajc.GetStatic<AndroidJavaObject>("currentActivity");

                // The context is sent only when an activity was found.
                if (activity != null) {
                    util.CallStatic("_SetContext", activity);
                }
            }
            // Logs whether the Java class handle was created.
            Debug.LogFormat("UtilityAOS Init : {0}", (util == null) ? false : true);
        }

        public long _GetFreeDiskSize() {
            if (util != null) {
                return util.CallStatic<long>("_GetFreeSDCardMemorySizeByByte");
            }
            return 0L;
        }

        public void _ShowToastMsg(string msg) {
            if (util != null) {
                // Android toasts have to be shown from the UI thread. The call is therefore
                // wrapped in a runnable and posted through the activity's runOnUiThread.
                activity.Call("runOnUiThread", new AndroidJavaRunnable(
                    () => {
                        util.CallStatic("_ShowToastMsg", msg);
                    })
                );
            }
        }

        public string _GetPhoneNumber() {
            if (util != null) {
                return util.CallStatic<string>("_GetPhoneNumber");
            }
            return string.Empty;
        }

        public void _Log(string msg) {
            if (util != null) {
                util.CallStatic("_Log", msg);
            }
        }

        public void _LogWarning(string msg) {
            if (util != null) {
                util.CallStatic("_LogWarning", msg);
            }
        }

        public void _LogError(string msg) {
            if (util != null) {
                util.CallStatic("_LogError", msg);
            }
        }
    }
}
