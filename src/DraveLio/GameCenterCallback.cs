/*
 * Turns reply messages into typed arguments for the GameCenter and GameCenterProfile delegates.
 * Each Set...Callback method wraps the caller's delegate in a handler registered with
 * CallbackManager.AddHandler and returns that handler's id, or returns 0 without registering
 * anything when the delegate is null. When a message reaches a handler, it reads the Result and
 * named fields from the message. It then builds GameCenterProfile objects, an enum value or a
 * Texture2D read from a file under Application.temporaryCachePath, and passes them to the
 * delegate. Fields absent from the message become null arguments rather than errors.
 */
using System.Collections;
using System.Collections.Generic;
using DraveLio.Internal;
using UnityEngine;
using System.IO;

namespace DraveLio {

    /// <summary>
    /// GameCenterCallback
    /// </summary>
    ///
    public class GameCenterCallback {

        /// <summary>
        /// 프로파일 정보 요청 Callback 설정
        /// </summary>
        public int SetRequestMyProfileCallback (GameCenter.RequestMyProfileDelegate callback) {

            // A null delegate registers nothing and returns 0, so there is no handler for a reply
            // to reach.
            if (callback == null) {
                return 0;
            }

            // The lambda captures callback; the delegate runs when CallbackManager invokes this
            // handler with a message, not during this call.
            int callbackID = CallbackManager.AddHandler ((CallbackMessage message) => {
                Log.Debug ("[GameCenterCallback] RequestMyProfileCallback: " + message);
                Result result = message.GetResult ();
                // The profile arrives as a nested dictionary under the key "gameCeterProfile"; the
                // key must match the sender's spelling exactly or profile stays null.
                IDictionary gameCeterProfileDictionary = message.GetDictionary ("gameCeterProfile");
                GameCenterProfile profile = null;
                // Without the dictionary the delegate still fires, with the Result and a null
                // profile.
                if (gameCeterProfileDictionary != null) {
                    string playerId = gameCeterProfileDictionary.GetString ("playerId");
                    string gameCenterId = gameCeterProfileDictionary.GetString ("gameCenterId");
                    string nickname = gameCeterProfileDictionary.GetString ("nickname");
                    profile = new GameCenterProfile (playerId, gameCenterId, nickname);
                }

                if (callback != null) {
                    callback (result, profile);
                }
            });
            return callbackID;
        }

        /// <summary>
        /// GameCenter - 유저의 친구 요청 Callback 설정
        /// </summary>
        public int SetRequestFriendsCallback (GameCenter.RequestFriendsDelegate callback) {

            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler ((CallbackMessage message) => {
                Log.Debug ("[GameCenterCallback] RequestFriendsCallback: " + message);
                Result result = message.GetResult ();
                // Each list element is cast to IDictionary by the foreach and read for playerId,
                // gameCenterId and nickname; an element of any other type throws
                // InvalidCastException.
                IList appFriendProfileList = message.GetList ("appFriendProfileList");
                // A missing list yields null, while an empty list yields an empty List, so callers
                // can tell the two cases apart.
                List<GameCenterProfile> appFriends = null;
                if (appFriendProfileList != null) {
                    appFriends = new List<GameCenterProfile>();
                    foreach (IDictionary item in appFriendProfileList) {
                        string playerId = item.GetString ("playerId");
                        string gameCenterId = item.GetString ("gameCenterId");
                        string nickname = item.GetString ("nickname");
                        appFriends.Add (new GameCenterProfile(playerId, gameCenterId, nickname));
                    }
                }

                // The same parsing is applied to the second list; the two lists are read
                // independently, so either can be null while the other is filled.
                IList nonAppFriendProfileList = message.GetList ("nonAppFriendProfileList");
                List<GameCenterProfile> nonAppFriends = null;
                if (nonAppFriendProfileList != null) {
                    nonAppFriends = new List<GameCenterProfile>();
                    foreach (IDictionary item in nonAppFriendProfileList) {
                        string playerId = item.GetString ("playerId");
                        string gameCenterId = item.GetString ("gameCenterId");
                        string nickname = item.GetString ("nickname");
                        nonAppFriends.Add (new GameCenterProfile(playerId, gameCenterId, nickname));
                    }

                }

                if (callback != null) {
                    callback (result, appFriends, nonAppFriends);
                }
            });
            return callbackID;
        }

        /// <summary>
        /// GameCenter - 인증 완료 Callback 설정
        /// </summary>
        public int SetAuthenticateCallback (GameCenter.AuthenticateDelegate callback) {

            if (callback == null) {
                return 0;
            }

            // Authentication replies carry only a Result, so nothing else is read from the
            // message.
            int callbackID = CallbackManager.AddHandler ((CallbackMessage message) => {
                Log.Debug ("[GameCenterCallback] AuthenticateCallback: " + message);
                Result result = message.GetResult ();
                if (callback != null) {
                    callback (result);
                }
            });
            return callbackID;
        }

        /// <summary>
        /// GameCenter - 인증 상태 변화 감지 Callback 설정
        /// </summary>
        public int SetObserveAuthStatusCallback (GameCenter.ObserveAuthStatusDelegate callback) {

            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler ((CallbackMessage message) => {
                Log.Debug ("[GameCenterCallback] ObserveAuthStatusCallback: " + message);
                // The status arrives as an int and is cast straight to the enum; the cast does no
                // range check, so the number must match a GameCenterAuthStatus value.
                GameCenterAuthStatus authStatus = (GameCenterAuthStatus)message.GetInt ("authStatus");
                if (callback != null) {
                    callback (authStatus);
                }
            });
            return callbackID;
        }

        /// <summary>
        /// GameCenter - Profile 이미지 다운로드 Callback
        /// </summary>
        public int SetLoadProfileImageCallback(GameCenterProfile.LoadProfileImageDelegate callback) {
            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler((CallbackMessage message) => {
                Log.Debug ("[GameCenterCallback] LoadProfileImageCallback: " + message);
                Result result = message.GetResult();
                // The image itself is not in the message; the message carries only a file name and
                // the size to allocate.
                string imageFileName = message.GetString("imageFileName");
                int imageWidth = message.GetInt("imageWidth");
                int imageHeight = message.GetInt("imageHeight");

                Texture2D lastLoadTexture = null;
                if (imageFileName != null) {
                    // The file name is joined under Application.temporaryCachePath, so
                    // imageFileName is treated as relative to that folder.
                    string imagePath = Application.temporaryCachePath + "/" + imageFileName;

                    // If the file is missing, the texture stays null and the delegate gets the
                    // Result with no image.
                    if(File.Exists(imagePath) == true) {
                        byte[] imageBytes = File.ReadAllBytes(imagePath);
                        // Width and height only set the starting size; Texture2D.LoadImage resizes
                        // the texture to the decoded image.
                        lastLoadTexture = new Texture2D(imageWidth, imageHeight);
                        // LoadImage returns false for bytes it cannot decode, but the texture is
                        // still passed to the delegate, so a non-null texture alone does not mean
                        // the image loaded.
                        bool isSuccessLoadImage = lastLoadTexture.LoadImage(imageBytes);
                        if(isSuccessLoadImage == true) {  // 실제로 이미지가 정상적으로 로드되었는지 여부
                            Log.Debug("Texture load success!");
                        }
                    }
                }

                if(callback != null) {
                    callback(result, lastLoadTexture);
                }
            });

            return callbackID;
        }

        /// <summary>
        /// GameCenter - Profile 섬네일 다운로드 Callback
        /// </summary>
        public int SetLoadProfileThumbnailImageCallback(GameCenterProfile.LoadProfileThumbnailImageDelegate callback) {
            if (callback == null) {
                return 0;
            }

            // Same flow as SetLoadProfileImageCallback: the thumbnail's file name and size are
            // read from the message and the file is loaded from the same cache folder.
            int callbackID = CallbackManager.AddHandler((CallbackMessage message) => {
                Log.Debug ("[GameCenterCallback] LoadProfileThumbnailImageCallback: " + message);
                Result result = message.GetResult();
                string imageFileName = message.GetString("imageFileName");
                int imageWidth = message.GetInt("imageWidth");
                int imageHeight = message.GetInt("imageHeight");

                Texture2D lastLoadTexture = null;
                if (imageFileName != null) {
                    string imagePath = Application.temporaryCachePath + "/" + imageFileName;

                    if(File.Exists(imagePath) == true) {
                        byte[] imageBytes = File.ReadAllBytes(imagePath);
                        lastLoadTexture = new Texture2D(imageWidth, imageHeight);
                        bool isSuccessLoadImage = lastLoadTexture.LoadImage(imageBytes);
                        if(isSuccessLoadImage == true) {  // 실제로 이미지가 정상적으로 로드되었는지 여부
                            Log.Debug("Texture load success!");
                        }
                    }
                }

                if(callback != null) {
                    callback(result, lastLoadTexture);
                }
            });

            return callbackID;
        }
    }
}
