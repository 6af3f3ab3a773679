namespace NativeDialogModes {
    /// <summary>
    /// Values are fixed by hand, 0 and 1.
    /// </summary>
    public enum eModes {
        WEBVIEW_DIALOG_MODE             = 0, // 일반적인 케이스, 다이얼로그 페이지
        FAST_APP_SWITCH_SHARE_DIALOG    = 1, // 6.0에서 바로 공유 지원 (6.0 껍데기 다이얼로그 표시가 아닌, FAST_INTERACTION 플래그 보내는 케이스) 공유 (SNS log 포함)
    }
}
