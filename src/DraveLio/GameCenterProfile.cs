using UnityEngine;
using System;


/**
 * This is GameCenterProfile class for SDK Social
 */
namespace DraveLio
{
	/// <summary>
	/// Holds identifiers fixed at construction; there are no setters, so a changed profile needs a
	/// new instance.
	/// </summary>
	public class GameCenterProfile
	{
        /*
         * Delegate method called when the result is available for LoadProfileImage
         * @param [in] result Request result(Success, Error, Exception, Unavailable)
         * @param [in] profileImage profile image
         */
        public delegate void LoadProfileImageDelegate (Result result, Texture2D profileImage);

        /*
         * Delegate method called when the result is available for LoadProfileThumbnailImage
         * @param [in] result Request result(Success, Error, Exception, Unavailable)
         * @param [in] profileThumbnailImage profile thumbnail image
         */
        public delegate void LoadProfileThumbnailImageDelegate (Result result, Texture2D profileThumbnailImage);

        private string playerId;
        private string gameCenterId;
        private string nickname;
        private Texture2D profileImage;
        private Texture2D profileThumbnailImage;
        
        /// <summary>
        /// Values are stored as given, with no null or empty checks.
        /// </summary>
        public GameCenterProfile (string playerId, string gameCenterId, string nickname)
        {
            this.playerId = playerId;
            this.gameCenterId = gameCenterId;
            this.nickname = nickname;
        }

        public override string ToString ()
        {
            // A null field prints as empty text, because string concatenation treats null as
            // empty.
            return "[GameCenterProfile] PlayerId(" + playerId + "), GameCenterId(" + gameCenterId + "), nickname(" + nickname + ")";
        }

        /**
         * @brief This is the method for LoadProfileImage
         * @param [in] callback callback function
         */
        public void LoadProfileImage (LoadProfileImageDelegate callback)
        {
            Log.Debug ("[GameCenterProfile] LoadProfileImage");
            // The request is keyed by gameCenterId, not playerId. The image is delivered only
            // through the callback, together with the result.
            GameCenter.GameCenterImpl.LoadProfileImage (gameCenterId, callback);
        }

        /**
         * @brief This is the method for LoadProfileThumbnailImage
         * @param [in] callback callback function
         */
        public void LoadProfileThumbnailImage (LoadProfileThumbnailImageDelegate callback)
        {
            Log.Debug ("[GameCenterProfile] LoadProfileThumbnailImage");
            // Also keyed by gameCenterId. The thumbnail arrives only through the callback.
            GameCenter.GameCenterImpl.LoadProfileThumbnailImage (gameCenterId, callback);
        }

		/**

		* @brief PlayerID getter.

		* @return player ID

		*/   

        public string PlayerID {
            get {
                return playerId;
            }
        }

		/**

		* @brief GameCenterID getter.

		* @return gameCenter ID

		*/  

		public string GameCenterID {
            get {
                return gameCenterId;
            }
        }

		/**

		* @brief Nickname getter.

		* @return nickname

		*/  

		public string Nickname {
            get {
                return nickname;
            }
        }
	}
}
