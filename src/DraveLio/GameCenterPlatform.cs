namespace DraveLio {

	/// <summary>
	/// GameCenterPlatform
	/// </summary>
	///
	public class GameCenterPlatform : IGameCenter {

		/// <summary>
		/// Reports "0.0.0.0000". Every method in this class does nothing and never invokes its
		/// callback, unlike GameCenterAndroid, which answers each callback with a not-supported
		/// result.
		/// </summary>
		public string VERSION {
			get {
				return "0.0.0.0000";
			}
		}

		/// <summary>
		/// Channelation - 사용자 프로파일 정보 요청
		/// </summary>
		public void RequestMyProfile (GameCenter.RequestMyProfileDelegate callback) {
		}

		/// <summary>
		/// GameCenter - 인증된 유저의 친구 요청
		/// </summary>
		public void RequestFriends (GameCenter.RequestFriendsDelegate callback) {
		}

		/// <summary>
		/// GameCenter - 인증 요청
		/// </summary>
		public void Authenticate (GameCenter.AuthenticateDelegate callback) {
		}

		/// <summary>
		/// GameCenter - 인증 상태 반환
		/// </summary>
		public bool IsAuthenticated () {
			// Always false, matching GameCenterAndroid.
			return false;
		}

		/// <summary>
		/// GameCenter - 게임센터 식별자 반환
		/// </summary>
		public string PlayerId () {
			// Always null.
			return null;
		}

		/// <summary>
		/// GameCenter - 게임 센터 앱 실행
		/// </summary>
		public void OpenGameCenterApp () {
		}

		/// <summary>
		/// GameCenter - 인증 상태 변화를 감지
		/// </summary>
		public void ObserveAuthStatus (GameCenter.ObserveAuthStatusDelegate callback) {
		}

		/// <summary>
		/// GameCenter - 인증 화면을 보여줌
		/// </summary>
		public void ShowAuthenticationTryAlertView() {
		}

		/// <summary>
		/// GameCenter - 인증 시도 알러트의 간격을 설정
		/// </summary>
		public void SetIntervalTryAlertView(float interval) {
		}

		/// <summary>
		/// GameCenter - 인증 화면을 보여줌
		/// </summary>
		public void SetEnableAuthenticationView(bool enable) {
		}

		/// <summary>
		/// GameCenter - Profile 이미지 다운로드
		/// </summary>
		public void LoadProfileImage(string gameCenterId, GameCenterProfile.LoadProfileImageDelegate callback) { }

		/// <summary>
		/// GameCenter - Profile 쎔네일 다운로드
		/// </summary>
		public void LoadProfileThumbnailImage(string gameCenterId, GameCenterProfile.LoadProfileThumbnailImageDelegate callback) { }
	}
}
