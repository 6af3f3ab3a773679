namespace DraveLio {
    public interface IUtil {
        /// <summary>
        /// The time zone is returned as a string.
        /// </summary>
        string GetTimeZone();

        /// <summary>
        /// 기기의 고유 식별 번호(Device ID).
        /// </summary>
        /// <returns></returns>
        string GetNMDeviceKey();

        // Android 앱별 이벤트 관련
        // 
        // @return googleADID (Android Only)
        string GetPlatformADID();
    }
}
