using System;

namespace DraveLio {
    public interface IGameCenter {
        string VERSION { get; }

        // 내 프로필 정보 조회
        void RequestMyProfile( GameCenter.RequestMyProfileDelegate callback );

        // 게임 친구 조회
        void RequestFriends( GameCenter.RequestFriendsDelegate callback );

        /// <summary>
        /// The result is passed to the callback.
        /// </summary>
        void Authenticate( GameCenter.AuthenticateDelegate callback );

        /// <summary>
        /// PlayerId depends on this check.
        /// </summary>
        bool IsAuthenticated();

        // (내부 Authenticate 이후 반환되는 값 0), isAuthenticated false인 경우는 nil 값
        string PlayerId();

        // 게임센터 시스템 App으로 전환
        void OpenGameCenterApp();

        // Game Center 시스템 App에서 Game Center 인증 상태가 전환되면 이를 노티할 Delegate 등록
        void ObserveAuthStatus( GameCenter.ObserveAuthStatusDelegate callback );

        // Authenticate 시도를 했는데 인증이 아직 되지 않았다면 Alert View 노출한다.
        void ShowAuthenticationTryAlertView();

        // Authentication 대화 상자 표시 간격 설정 (sec), 기본 설정은 5초, 모든 GameCenter.Authicate 호출 전에 위치
        void SetIntervalTryAlertView( float interval );

        /// <summary>
        /// Turns the authentication view on or off.
        /// </summary>
        void SetEnableAuthenticationView( bool enable );

        /// <summary>
        /// Both image loads take a game center id and return the result through the callback.
        /// </summary>
        void LoadProfileImage( string gameCenterId, GameCenterProfile.LoadProfileImageDelegate callback );
        /// <summary>
        /// This loads the thumbnail, while LoadProfileImage loads the full image.
        /// </summary>
        void LoadProfileThumbnailImage( string gameCenterId, GameCenterProfile.LoadProfileThumbnailImageDelegate callback );
    }
}
