using UnityEngine;

namespace DraveLio {
    public enum GameCenterAuthStatus {
        /// <summary>
        /// Signed is 0 and therefore the default.
        /// </summary>
        Signed, // 로그인된 상태
        Changed, // 라이브에서 다른 계정으로 로그인됨
        Logout // 라이브에서 로그아웃됨
    }

    public enum AllowPushNotification {
        /// <summary>
        /// None is 0, which keeps "not set" apart from On and Off.
        /// </summary>
        None,
        On,
        Off
    }
}
