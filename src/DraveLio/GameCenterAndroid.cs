using DraveLio.Internal;
using UnityEngine;

namespace DraveLio {
	/// <summary>
	/// GameCenterAndroid
	/// </summary>
	///
	public class GameCenterAndroid : IGameCenter {

		/// <summary>
		/// Reports "-" instead of a version number; this is what appears in brackets in the
		/// GameCenter version log line.
		/// </summary>
		public string VERSION {
			get {
				return "-";
			}
		}

		/// <summary>
		/// Channelation - 사용자 프로파일 정보 요청
		/// </summary>
		public void RequestMyProfile(GameCenter.RequestMyProfileDelegate callback) {
			Log.Debug("[GameCenterAndroid] not supported API");
            // Every unsupported call that has a callback invokes it synchronously, before this
            // method returns, with the same domain, code 196611 and message, so callers can test
            // one code across APIs.
            if (callback != null) {
                Result result = new Result("DRAVELIO_DOMAIN", 196611, "Not supported channel");
                callback.Invoke(result, null);
            }
		}

		/// <summary>
		/// Channeling - 인증된 유저의 친구 요청
		/// </summary>
		public void RequestFriends(GameCenter.RequestFriendsDelegate callback) {
			Log.Debug("[GameCenterAndroid] not supported API");
            if (callback != null) {
                Result result = new Result("DRAVELIO_DOMAIN", 196611, "Not supported channel");
                // Both friend lists are null, not empty.
                callback.Invoke(result, null, null);
            }
		}

		/// <summary>
		/// Channeling - 인증 요청
		/// </summary>
		public void Authenticate(GameCenter.AuthenticateDelegate callback) {
			Log.Debug("[GameCenterAndroid] not supported API");
            if (callback != null) {
                Result result = new Result("DRAVELIO_DOMAIN", 196611, "Not supported channel");
                callback.Invoke(result);
            }
		}

		/// <summary>
		/// Channeling - 인증 상태 반환
		/// </summary>
		public bool IsAuthenticated() {
			Log.Debug("[GameCenterAndroid] not supported API");
			// Always false, so callers treat the player as never signed in.
			return false;
		}

		/// <summary>
		/// Channeling - 게임센터 식별자 반환
		/// </summary>
		public string PlayerId() {
			Log.Debug("[GameCenterAndroid] not supported API");
			// Always null; callers must not assume an identifier exists.
			return null;
		}

		/// <summary>
		/// Channeling - 게임 센터 앱 실행
		/// </summary>
		public void OpenGameCenterApp () {
			Log.Debug("[GameCenterAndroid] not supported API");
		}

		/// <summary>
		/// GameCenter - 인증 상태 변화를 감지
		/// </summary>
		public void ObserveAuthStatus(GameCenter.ObserveAuthStatusDelegate callback) {
			Log.Debug ("[GameCenterAndroid] not supported API");
            if (callback != null) {
                // Reports Logout instead of an error result, so observers see a signed-out state
                // exactly once.
                callback (GameCenterAuthStatus.Logout);
            }
		}

		/// <summary>
		/// GameCenter - 인증 화면을 보여줌
		/// </summary>
		public void ShowAuthenticationTryAlertView() {
			Log.Debug ("[GameCenterAndroid] not supported API");
		}

		/// <summary>
		/// GameCenter - 인증 시도 알러트의 간격을 설정
		/// </summary>
		public void SetIntervalTryAlertView(float interval) {
			Log.Debug ("[GameCenterAndroid] not supported API");
		}

		/// <summary>
		/// GameCenter - 인증 화면을 보여줌
		/// </summary>
		public void SetEnableAuthenticationView(bool enable) {
			Log.Debug ("[GameCenterAndroid] not supported API");
		}

		/// <summary>
		/// GameCenter - Profile 이미지 다운로드
		/// </summary>
		public void LoadProfileImage(string gameCenterId, GameCenterProfile.LoadProfileImageDelegate callback) {
			Log.Debug ("[GameCenterAndroid] not supported API");
            if (callback != null) {
                Result result = new Result("DRAVELIO_DOMAIN", 196611, "Not supported channel");
                callback.Invoke(result, null);
            }
		}

		/// <summary>
		/// GameCenter - Profile 쎔네일 다운로드
		/// </summary>
		public void LoadProfileThumbnailImage(string gameCenterId, GameCenterProfile.LoadProfileThumbnailImageDelegate callback) {
			Log.Debug ("[GameCenterAndroid] not supported API");
            if (callback != null) {
                Result result = new Result("DRAVELIO_DOMAIN", 196611, "Not supported channel");
                callback.Invoke(result, null);
            }
		}
	}
}
