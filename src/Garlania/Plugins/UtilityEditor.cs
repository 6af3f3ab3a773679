/*
 * A do-nothing IUtil: disk size is 0, the phone number is empty, and the toast and log calls have
 * no effect.
 */
using UnityEngine;

namespace Garlania.Plugins {
    public class UtilityEditor : MonoBehaviour, IUtil {

        public long _GetFreeDiskSize() {
            return 0L;
        }

        public void _ShowToastMsg(string msg) { }

        public string _GetPhoneNumber() {
            return string.Empty;
        }

        public void _Log(string msg) { }
        public void _LogWarning(string msg) { }
        public void _LogError(string msg) { }
    }
}
