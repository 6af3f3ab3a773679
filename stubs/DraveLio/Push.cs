// Publisher SDK stand-in: push settings and local notifications. The settings are kept for this
// run (notices and game pushes on, night pushes off at start); local notifications are logged
// and kept by id, since this machine has no notification service to hand them to.
// The callbacks take the SDK's AllowPushNotification, declared with the game's copy of the SDK
// wrappers, so they are given here as delegates and answered by the enum's names.
using System;
using System.Collections.Generic;
using DraveLio.Internal;

namespace DraveLio
{
    public class Push
    {
        private static string notice = "On", game = "On", night = "Off";
        private static readonly Dictionary<int, string> localNotifications = new Dictionary<int, string>();
        private static int lastLocalID;

        /// <summary>callback(Result, AllowPushNotification notice, game, night).</summary>
        public static void GetAllowPushNotification(Delegate callback)
        {
            CallbackManager.Post(callback, Result.Success(), notice, game, night);
        }

        /// <summary>callback(Result).</summary>
        public static void SetAllowPushNotification(Enum notice, Enum game, Enum night, Delegate callback)
        {
            Push.notice = notice.ToString();
            Push.game = game.ToString();
            Push.night = night.ToString();
            Log.Debug("[Push] SetAllowPushNotification notice(" + Push.notice + ") game(" + Push.game + ") night(" + Push.night + ")");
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
