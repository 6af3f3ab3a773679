// Publisher SDK stand-in: push settings and local notifications. The settings are kept on the
// device (PlayerPrefs; notices and game pushes on, night pushes off until set); local
// notifications are logged and kept by id, since this machine has no notification service to
// hand them to.
// The callbacks take the SDK's AllowPushNotification, declared with the game's copy of the SDK
// wrappers, so they are given here as delegates and answered by the enum's names.
using System;
using System.Collections.Generic;
using DraveLio.Internal;

namespace DraveLio
{
    public class Push
    {
        private const string KEY = "DraveLio.Push.";
        private static readonly Dictionary<int, string> localNotifications = new Dictionary<int, string>();
        private static int lastLocalID;

        /// <summary>callback(Result, AllowPushNotification notice, game, night).</summary>
        public static void GetAllowPushNotification(Delegate callback)
        {
            CallbackManager.Post(callback, Result.Success(), Get("notice", "On"), Get("game", "On"), Get("night", "Off"));
        }

        static string Get(string name, string start)
        {
            return UnityEngine.PlayerPrefs.GetString(KEY + name, start);
        }

        /// <summary>callback(Result).</summary>
        public static void SetAllowPushNotification(Enum notice, Enum game, Enum night, Delegate callback)
        {
            UnityEngine.PlayerPrefs.SetString(KEY + "notice", notice.ToString());
            UnityEngine.PlayerPrefs.SetString(KEY + "game", game.ToString());
            UnityEngine.PlayerPrefs.SetString(KEY + "night", night.ToString());
            Log.Debug("[Push] SetAllowPushNotification notice(" + notice + ") game(" + game + ") night(" + night + ")");
            CallbackManager.Post(callback, Result.Success());
        }

        /// <summary>Returns the id that CancelLocalNotification takes.</summary>
        public static int SetLocalNotification(int seconds, string message, int gameID, string sound, Dictionary<string, object> data)
        {
            int id = ++lastLocalID;
            localNotifications[id] = message;
            UnityEngine.Debug.Log("[DraveLio] local notification " + id + " in " + seconds + "s : " + message);
            return id;
        }

        public static bool CancelLocalNotification(int localID)
        {
            return localNotifications.Remove(localID);
        }
    }
}
