/*
 * Reports device name, model and unique ID from SystemInfo, giving "unknown" for an empty value.
 * It also keeps a client IP that a coroutine fetches. GetClientIP has to be run as a coroutine,
 * for example with StartCoroutine, before ClientIP holds anything. Until then, and whenever the
 * request fails or gets no reply in time, ClientIP is an empty string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace Garlania {
	public class Analytics {
		/// <summary>
		/// GetClientIP writes this and ClientIP reads it. Empty means no lookup has succeeded since
		/// the last reset.
		/// </summary>
		private static string mClientIP = string.Empty;
		
		#region property
		public static string DeviceName {
			get {
				return (string.IsNullOrEmpty(SystemInfo.deviceName)) ? "unknown" : SystemInfo.deviceName;
			}
		}

		public static string DeviceModel {
			get {
				return (string.IsNullOrEmpty(SystemInfo.deviceModel)) ? "unknown" : SystemInfo.deviceModel;
			}
		}

		public static string DeviceID {
			get {																			
				return (string.IsNullOrEmpty(SystemInfo.deviceUniqueIdentifier)) ? "unknown" : SystemInfo.deviceUniqueIdentifier;
			}
		}

		public static string ClientIP {
			get {
				return Analytics.mClientIP;
			}
		}
		#endregion

		#region public method
		/// <summary>
		/// Clears the cached IP first. ClientIP is set only on CYVERA builds that get a reply within
		/// about 3 seconds of game time.
		/// </summary>
		public static IEnumerator GetClientIP() {
			Analytics.mClientIP = string.Empty;
			if( Config.isCYVERA ) {
                WWW w = new WWW("https://geo-lookup.example/api/ip_country.php");

				// The start time of the polling loop. The loop checks the request once per frame
				// and ends on an error, on a finished reply, or when the time window runs out.
				float timeout = Time.time;
				string retJson = string.Empty;
				while (Time.time <= timeout + 3f) {
					if (!string.IsNullOrEmpty(w.error)) {
						break;
					} else if (w.isDone) {
						retJson = w.text;
						break;
					}
					yield return 0;
				}

				// The loop can end on the timeout while the request is still running. The isDone
				// check leaves the IP empty in that case. An error also leaves retJson empty, so
				// nothing is parsed.
				if (w.isDone && !string.IsNullOrEmpty(retJson)) {
					JsonData jsonData = JsonMapper.ToObject(retJson);
					// The reply has to be a JSON object with a string "ip" field.
					Analytics.mClientIP = (string)jsonData["ip"];
					Debug.LogWarningFormat("[HiveManager - Analytics] Client IP : {0}", ClientIP);
				}
				w.Dispose();
			}
		}
		#endregion
	}
}
