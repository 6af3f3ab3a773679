/*
 * Builds the patch and config URLs from a root URL. SetRootURL must be called first, because
 * rootURL throws until a non-empty value is set. The paths contain the app version with its dots
 * removed and the market name in lower case. The whitelist and resources JSON URLs add a random
 * query value to avoid cached copies. The resource URLs prefer the server config's patchRootURL.
 */
using System.Text;
using UnityEngine;

namespace Garlania.Service.Patch {
	public class URL {
		private static string mRootURL;

		/// <summary>
		/// Throws for both null and empty, so SetRootURL("") leaves every URL getter throwing.
		/// </summary>
		public static string rootURL {
			get {
				if (string.IsNullOrEmpty(mRootURL)) {
					throw new System.Exception("[PATCH] Must need to set Root URL!");
				}
				return mRootURL;
			}
		}
		public static void SetRootURL (string url) {
			mRootURL = url;
		}

		/// <summary>
		/// Returns 17 characters drawn from the 62-character alphabet with UnityEngine.Random. It
		/// is only used as a cache-busting query value.
		/// </summary>
		public static string getRandValue () {
			string rand = string.Empty;

			string allChar = "abcdefghijklmnopqrstuvwxyz0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			StringBuilder emp = new StringBuilder(17);
				for (int i = 0; i < 17; i++) {
					emp.AppendFormat("{0}", allChar[Random.Range(0, allChar.Length)]);
				}
			return emp.ToString();
		}

		public static string market {
			get {
				// For example, GooglePlay gives "googleplay" and None gives "none".
				return BuildConfig.buildMarket.ToString().ToLower();
			}
		}

		public static string whiteListURL {
			get {
                return string.Format("{0}/whitelist.json?v={1}", rootURL, getRandValue());
			}
		}

		public static string marketConfigURL {
			get {				
				return string.Format("{0}/config/market_config.json", rootURL);
			}
		}

		public static string serverConfigURL {
			get {
				// Example: version "1.2.3" on Android gives
				// "{root}/config/config_123/googleplay/server_config.json".
				return string.Format("{0}/config/config_{1}/{2}/server_config.json", rootURL, BuildConfig.VersionName.Replace(".", string.Empty), market);
			}
		}
		public static string appConfigURL {
			get {
				return string.Format("{0}/config/config_{1}/{2}/app_config.json", rootURL, BuildConfig.VersionName.Replace(".", string.Empty), market);
			}
		}
		/// <summary>
		/// 리소스가 있는 resources json 경로 반환
		/// </summary>
		/// <value>The resources json UR.</value>
		public static string resourcesJsonURL {
			get {
				// LoginStateCDNCheck.serverConfig must already be loaded, because its patchRootURL
				// is read directly.
				string patchRootURL = (string.IsNullOrEmpty(LoginStateCDNCheck.serverConfig.patchRootURL)) ? URL.rootURL : LoginStateCDNCheck.serverConfig.patchRootURL;
                return string.Format("{0}/resource/resource_{1}/{2}/resources.json?v={3}", patchRootURL, BuildConfig.VersionName.Replace(".", string.Empty), market, getRandValue());
			}
		}

		/// <summary>
		/// 리소스가 있는 Directory 반환
		/// </summary>
		/// <value>The resources dir UR.</value>
		public static string resourcesDirURL {
			get {
				string patchRootURL = (string.IsNullOrEmpty(LoginStateCDNCheck.serverConfig.patchRootURL)) ? URL.rootURL : LoginStateCDNCheck.serverConfig.patchRootURL;
				// Unlike resourcesJsonURL, this adds no random query, so file names can be
				// appended to it.
				return string.Format("{0}/resource/resource_{1}/{2}", patchRootURL, BuildConfig.VersionName.Replace(".", string.Empty), market);
			}
		}
	}
}
