namespace DraveLio {

    /// <summary>
    /// GoogleCenterPlatform
    /// </summary>
    ///
    public class GooglePlatform : IGoogle {

        /// <summary>
        /// Every member of this IGoogle implementation is empty: the setter stores nothing and
        /// callbacks are never invoked.
        /// </summary>
        public string VERSION {
            get {
                return "0.0.0.0000";
            }
        }

        /// <summary>
        /// Google - 인증 정보에 plus.scope 추가 여부 Setter
        /// </summary>
        public void SetAddPlusScope(bool add) {
        }

        /// <summary>
        /// Google - 인증 정보에 plus.scope 추가 여부 Getter
        /// </summary>
        public bool GetAddPlusScope() {
            // Always false, whatever SetAddPlusScope was given, because the setter keeps no state.
            return false;
        }

        /// <summary>
        /// Google - 인증 요청
        /// </summary>
        public void Authenticate(Google.AuthenticateDelegate callback) {
        }

        /// <summary>
        /// Google - 인증된 유저의 정보 요청
        /// </summary>
        public void RequestMyProfile(Google.RequestMyProfileDelegate callback) {

		}

		/// <summary>
		/// Google - 인증된 유저의 친구 요청
		/// </summary>
		public void RequestFriends(Google.RequestFriendsDelegate callback) {

		}
    }
}
