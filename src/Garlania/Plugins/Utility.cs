/*
 * Utility is a singleton facade that forwards plugin utility calls to one IUtil instance.
 * InitPlugins must run first. Until it does, every wrapper skips the call and returns a neutral
 * default: 0, an empty string, or nothing.
 */
using UnityEngine;

namespace Garlania.Plugins {
    public class Utility : Singleton<Utility> {

        private IUtil mUtil;
        public IUtil util { get { return mUtil; } }

        /// <summary>
        /// Repeat calls keep the first instance. UtilityAOS is attached whatever the platform, and
        /// DontDestroyOnLoad keeps its GameObject alive across scene loads.
        /// </summary>
        public void InitPlugins() {
            if (mUtil == null) {
                mUtil = (new GameObject("[PluginsUtility]")).AddComponent<UtilityAOS>();
                MonoBehaviour.DontDestroyOnLoad(mUtil as MonoBehaviour);
            }
        }

        /// <summary>
        /// Returns 0 both when no plugin is set and when the plugin itself reports 0.
        /// </summary>
        public long _GetFreeDiskSize() {
            if (util == null) {
                return 0;
            }
            return util._GetFreeDiskSize();
        }

        public void _ShowToastMsg(string msg) {
            if (util == null) {
                return;
            }
            util._ShowToastMsg(msg);
        }

        public string _GetPhoneNumber() {
            if (util == null) {
                return string.Empty;
            }
            return util._GetPhoneNumber();
        }

        public void _Log(string msg) {
            if (util == null) {
                return;
            }
            util._Log(msg);
        }

        public void _LogWarning(string msg) {
            if (util == null) {
                return;
            }
            util._LogWarning(msg);
        }

        public void _LogError(string msg) {
            if (util == null) {
                return;
            }
            util._LogError(msg);
        }
    }
}
