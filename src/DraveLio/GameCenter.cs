using System.Collections.Generic;
using DraveLio.Internal;

namespace DraveLio {
    /// <summary>
    /// GameCenter
    /// </summary>
    ///
    public class GameCenter {
        /// <summary>
        /// Cached implementation, filled only by GameCenterImpl on first use and kept for the life
        /// of the process.
        /// </summary>
        private static IGameCenter gameCenter;

        public static int CHANNEL_CODE = 6;
        private static readonly string VERSION = "1.1.0.4000";

        /// <summary>
        /// GameCenter - 사용자 프로파일 정보 요청
        /// </summary>
        public static void RequestMyProfile(RequestMyProfileDelegate callback) {
            Log.Debug("[GameCenter] RequestMyProfile");

            GameCenterImpl.RequestMyProfile(callback);
        }

        /// <summary>
        /// GameCenter - 인증된 유저의 친구 요청
        /// </summary>
        public static void RequestFriends(RequestFriendsDelegate callback) {
            Log.Debug("[GameCenter] RequestFriends");

            GameCenterImpl.RequestFriends(callback);
        }

        /// <summary>
        /// GameCenter - 인증 요청
        /// </summary>
        public static void Authenticate(AuthenticateDelegate callback) {
            Log.Debug("[GameCenter] Authenticate");

            GameCenterImpl.Authenticate(callback);
        }

        /// <summary>
        /// GameCenter - 인증 상태 반환
        /// </summary>
        public static bool IsAuthenticated() {
            Log.Debug("[GameCenter] IsAuthenticated");

            return GameCenterImpl.IsAuthenticated();
        }

        /// <summary>
        /// GameCenter - 게임센터 식별자 반환
        /// </summary>
        public static string PlayerID() {
            Log.Debug("[GameCenter] PlayerID");
            return GameCenterImpl.PlayerId();
        }

        /// <summary>
        /// GameCenter - 게임 센터 앱 실행
        /// </summary>
        public static void OpenGameCenterApp() {
            Log.Debug("[GameCenter] OpenGameCenterApp");
            GameCenterImpl.OpenGameCenterApp();
        }

        /// <summary>
        /// GameCenter - 인증 상태 변화를 감지
        /// </summary>
        public static void ObserveAuthStatus(ObserveAuthStatusDelegate callback) {
            Log.Debug("[GameCenter] ObserveAuthStatus");
            GameCenterImpl.ObserveAuthStatus(callback);
        }

        /// <summary>
        /// GameCenter - 인증 화면을 보여줌
        /// </summary>
        public static void ShowAuthenticationTryAlertView() {
            Log.Debug("[GameCenter] ShowAuthenticationTryAlertView");
            GameCenterImpl.ShowAuthenticationTryAlertView();
        }

        /// <summary>
        /// GameCenter - 인증 시도 알러트의 간격을 설정
        /// </summary>
        public static void SetIntervalTryAlertView(float interval) {
            Log.Debug("[GameCenter] SetIntervalTryAlertView" + interval);
            GameCenterImpl.SetIntervalTryAlertView(interval);
        }

        /// <summary>
        /// GameCenter - 인증 화면을 보여줌
        /// </summary>
        public static void SetEnableAuthenticationView(bool enable) {
            Log.Debug("[GameCenter] SetEnableAuthenticationView");
            GameCenterImpl.SetEnableAuthenticationView(enable);
        }

        /// <summary>
        /// 인증 완료 Callback Delegate
        /// </summary>
        /// <param name="result">The data result.</param>
        public delegate void AuthenticateDelegate(Result result);

        /// <summary>
        /// 인증 상태 변화 감지 Callback Delegate
        /// </summary>
        /// <param name="authStatus">인증 상태</param>
        public delegate void ObserveAuthStatusDelegate(GameCenterAuthStatus authStatus);

        /// <summary>
        /// 유저 친구목록 요청 Callback Delegate
        /// </summary>
        /// <param name="result"></param>
        /// <param name="appFriendProfileList"></param>
        /// <param name="nonAppFriendProfileList"></param>
        public delegate void RequestFriendsDelegate(Result result, List<GameCenterProfile> appFriendProfileList, List<GameCenterProfile> nonAppFriendProfileList);

        /// <summary>
        /// 프로파일 정보 요청 Callback Delegate
        /// </summary>
        public delegate void RequestMyProfileDelegate(Result result, GameCenterProfile gameCenterProfile);

        /// <summary>
        /// Resolved lazily and cached, so every static call after the first reuses one
        /// implementation and the version line below is logged only once.
        /// </summary>
        public static IGameCenter GameCenterImpl {
            get {
                if (gameCenter == null) {
                    // Looked up by the key "GameCenter", so the loader must map that key to an
                    // IGameCenter for the running platform.
                    gameCenter = ClassLoader.GetTargetClass("GameCenter") as IGameCenter;
                    // Logs this wrapper's version beside the implementation's, e.g.
                    // "1.1.0.4000(-)" with GameCenterAndroid or "1.1.0.4000(0.0.0.0000)" with
                    // GameCenterPlatform.
                    Log.Debug("[GameCenter] NMGUnity Version : " + VERSION + "(" + gameCenter.VERSION + ")");
                }
                return gameCenter;
            }
        }

    }
}
